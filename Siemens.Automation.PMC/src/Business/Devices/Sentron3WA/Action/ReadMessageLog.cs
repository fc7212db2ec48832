/*
 * Reads the device event log over the communication channel and exposes the result through the
 * IReadMessageLog interface. Execute drives a five-step progress bar, calls ReadBreakerTripLog,
 * and stores the last read entry and the merged collection in the two fields that the interface
 * getters return. ReadBreakerTripLog connects, reads the log size from a runtime parameter, then
 * pulls that many records starting at StartOID while NotifyNewRecordRead reports progress and lets
 * the user stop the read. A null result signals failure with Status already set, whereas an empty
 * collection means the log holds no entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class ReadMessageLog : Sentron3WADeviceAction, IReadMessageLog
    {
        IMessageLogEntries IReadMessageLog.Messages
        {
            get { return m_Messages; }
        }

        IMessageLogEntry IReadMessageLog.LastEntry
        {
            get { return m_LastEntry; }
        }

        uint IReadMessageLog.StartOID { get; set; }

        bool IReadMessageLog.Update { get; set; }

        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }

        public Func<byte[], double, bool> OnReadMessageLogEntry { get; set; }


        public ReadMessageLog(Device device, string actionText) : base(device, actionText)
        {
            m_Messages = new MessageLogEntries();
        }

        /// <summary>
        /// Performs the reading of the breaker trip log and merges the read entries.
        /// </summary>
        public override void Execute()
        {
            // Progress is the current step over five, times 100, so the three early increments
            // show 20, 40 and 60 percent before the read, and the last step is forced to 100.
            m_NumberOfSteps = 5;
            m_CurrentStep = 0;

            // Calculate Current Progress
            m_CurrentStep++;
            ProgressBarDialog.SetCurrentProgress(100.0 * m_CurrentStep / m_NumberOfSteps);

            // This dictionary and the one below are handed to the merge still empty.
            var historyLogs = new Dictionary<uint, IMessageLogEntry>();

            // Calculate Current Progress
            m_CurrentStep++;
            ProgressBarDialog.SetCurrentProgress(100.0 * m_CurrentStep / m_NumberOfSteps);
            var oldLogs = new Dictionary<uint, IMessageLogEntry>();

            // Calculate Current Progress
            m_CurrentStep++;
            ProgressBarDialog.SetCurrentProgress(100.0 * m_CurrentStep / m_NumberOfSteps);
            var messages = ReadBreakerTripLog();
            // On failure the earlier m_Messages and m_LastEntry are kept and Status is not reset,
            // so the error set inside ReadBreakerTripLog stays visible.
            if (messages == null) // Read failed
            {
                return;
            }
           
            // An empty log yields a null last entry.
            m_LastEntry = messages.LastOrDefault();
            m_Messages = MessageLogEntries.MergeMessageLogEntries(messages, historyLogs, oldLogs, ((IReadMessageLog)this).Update);

            // Calculate Current Progress
            m_CurrentStep = m_NumberOfSteps;
            ProgressBarDialog.SetCurrentProgress(100.0 * m_CurrentStep / m_NumberOfSteps);
            Status.Reset();
            return;
        }

        private IEnumerable<IMessageLogEntry> ReadBreakerTripLog()
        {
            // The connection's own progress bar is turned off, so the action's progress dialog
            // stays the only one shown.
            var connectedState = Device.CommunicationChannel.Connect(
                Resource.OnlineValueMonitorActionText,
                x => { x.DisableProgressBar = true; });
            if (!connectedState.IsConnected())
            {

                Status.SetError<TimeoutError>();
                return null;
            }

            try
            {
                var logSize = Device.ParameterSetChannels.Get<IRuntimeInfo>("Etu_BREAKER_TRIP_LOG_OID")
                    .GetChannelValue();
                if (logSize.DataTransfer != DataTransfer.ValidData)
                {
                    Status.SetError<ModbusExceptionError>();
                    return null;
                }
                // The log size doubles as the record count passed to the read below.
                if (logSize.Value < 1)
                {
                    // empty log
                    return new MessageLogEntries();
                }
                // The callback gets each record's bytes and a percentage; returning false once the
                // dialog is stopped is how a user cancel reaches the read.
                OnReadMessageLogEntry = NotifyNewRecordRead;
                var response = Master.ReadDataLog(
                  DataLogId.DeviceEventLog,
                  ((IReadMessageLog)this).StartOID,
                  (uint)logSize.Value,
                  -1,
                  OnReadMessageLogEntry);
                // Any call state other than Finished, including one caused by a user stop, is
                // logged and mapped onto Status.
                if (response.CallState != CallStateEnum.Finished)
                {
                    logger.ErrorFormat("Could not read messages log file: {0}", response.CallState);
                    Status.SetFromCallStateEnum(response.CallState);
                    return null;
                }
                if (FeatureToggle.LoadSaveLogs.IsActive)
                {
                    SaveToFile("Save Event Log File", "EventLog.bin", response.Result.ToByteArray());
                }
                if (response.Result == null)
                {
                    // log is empty
                    return new MessageLogEntries();
                }
                // Each raw record becomes an entry through the factory, with false as its second
                // argument.
                return new MessageLogEntries(response.Result.Select(
                  x => MessageLogEntryFactory.CreateMessageLogEntry(x, false)));
            }
            finally
            {
                // Runs on every path after a connect, including exceptions, so the channel is
                // released.
                Device.CommunicationChannel.Disconnect();
            }
        }

        private bool NotifyNewRecordRead(byte[] arg, double percentage)
        {
            // The percentage comes from the read itself and overrides the 60 percent set by
            // Execute.
            ProgressBarDialog.SetCurrentProgress(percentage);
            return !ProgressBarDialog.IsStopped;
        }

        private MessageLogEntries m_Messages;
        private IMessageLogEntry m_LastEntry = null;

        private float m_NumberOfSteps;
        private float m_CurrentStep;
    }
}
