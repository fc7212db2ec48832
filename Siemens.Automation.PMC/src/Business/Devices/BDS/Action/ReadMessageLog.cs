/*
 * Reads the event log from a BDS device over its Modbus channel and turns each raw record into a
 * message log entry. Execute connects, then reads the last event-log object id from the
 * "LAST_EVENT_LOG_OID" channel. It asks the master for the records from StartOID up to that id on
 * slot 1, reporting progress through a callback that also lets the user stop the read. Once the
 * try block is entered, the channel is disconnected whatever the outcome. m_Messages is replaced
 * only when the read finished.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class ReadMessageLog : BDSDeviceAction, IReadMessageLog
    {
        /// <summary>
        /// Starts empty, so Messages and LastEntry give an empty list or null instead of throwing
        /// before a successful read.
        /// </summary>
        private MessageLogEntries m_Messages;
        private const int BdsSlotNumber = 1;

        IMessageLogEntries IReadMessageLog.Messages
        {
            get { return m_Messages; }
        }

        uint IReadMessageLog.StartOID { get; set; }

        bool IReadMessageLog.Update { get; set; }

        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }

        IMessageLogEntry IReadMessageLog.LastEntry
        {
            // Null when no entries have been read.
            get { return m_Messages.LastOrDefault(); }
        }

        public Func<byte[], double, bool> OnReadMessageLogEntry { get; set; }

        public ReadMessageLog(Device device, string actionText) : base(device, actionText)
        {
            m_Messages = new MessageLogEntries();
            ((IReadMessageLog)this).StartOID = 0;
        }

        public override void Execute()
        {
            var modbusChannel = Device.CommunicationChannel.Connect(Resource.OnlineValueMonitorActionText);
            // A failed connect is reported as a timeout, and nothing is read.
            if (!modbusChannel.IsConnected())
            {
                Status.SetError<TimeoutError>();
                return;
            }
            try
            {
                var channelValueEventArgs = Device.ParameterSetChannels.Get<IRuntimeInfo>("LAST_EVENT_LOG_OID").GetChannelValue();
                // Without a valid last id there is no end for the read, so the action stops with a
                // Modbus exception error.
                if (channelValueEventArgs.DataTransfer != DataTransfer.ValidData)
                {
                    Status.SetError<ModbusExceptionError>();
                    return;
                }
                OnReadMessageLogEntry = NotifyNewRecordRead;
                // The channel value is cast to uint to serve as the end id. StartOID is set to 0
                // in the constructor, so by default the log is requested from its first id.
                IModbusResponseWithData<IEnumerable<byte[]>> result = Master.ReadDataLog(DataLogId.DeviceEventLog, ((IReadMessageLog)this).StartOID, (uint)channelValueEventArgs.Value, BdsSlotNumber, OnReadMessageLogEntry);
                // Any call state other than Finished is logged and copied to the status, and the
                // previous m_Messages is kept.
                if (result.CallState != CallStateEnum.Finished)
                {
                    logger.ErrorFormat("Could not read messages log file: {0}", result.CallState);
                    Status.SetFromCallStateEnum(result.CallState);
                    return;
                }
                // Saving the raw records to EventLog.bin happens only when the LoadSaveLogs
                // feature toggle is active.
                if (FeatureToggle.LoadSaveLogs.IsActive)
                {
                    SaveToFile("Save Event Log File", "EventLog.bin", result.Result.ToByteArray()); 
                }
                // Each byte array becomes one entry, and the factory gets false for every record.
                m_Messages = new MessageLogEntries(result.Result.Select(x => MessageLogEntryFactory.CreateMessageLogEntry(x, false)));
            }
            finally
            {
                Device.CommunicationChannel.Disconnect();
            }
        }

        private bool NotifyNewRecordRead(byte[] arg, double percentage)
        {
            ProgressBarDialog.SetCurrentProgress(percentage);
            // Becomes false once the progress dialog is stopped; this is the value handed back to
            // ReadDataLog through OnReadMessageLogEntry.
            return !ProgressBarDialog.IsStopped;
        }
    }
}
