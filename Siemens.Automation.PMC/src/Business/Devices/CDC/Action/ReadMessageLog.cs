/*
 * Reads a CDC device's message log and exposes it through IReadMessageLog. Execute moves a
 * five-step progress bar and, depending on IsReadTripLog, reads the MCCB trip log file into a
 * dictionary keyed by OID. It then opens the communication channel, takes the last OID from a
 * runtime channel and asks the master for the data log records from StartOID up to that OID. The
 * events and trip entries are merged into m_Messages. Any failed read sets Status and returns
 * early, so m_Messages keeps its previous contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    public class ReadMessageLog : CDCDeviceAction, IReadMessageLog
    {
        #region Fields

        /// <summary>
        /// Replaced as a whole by the merge in Execute; it starts as an empty collection, so
        /// Messages and LastEntry can be used before any read.
        /// </summary>
        MessageLogEntries m_Messages;
        /// <summary>
        /// Progress is m_CurrentStep over m_NumberOfSteps as a percentage; Execute sets five steps,
        /// so steps 1, 2 and 3 show 20, 40 and 60 percent.
        /// </summary>
        private float m_NumberOfSteps;
        private float m_CurrentStep;
        private IMessageLogEntry m_LastEntry;

        /// <summary>
        /// Passed as the slot argument of the master's data log read.
        /// </summary>
        private const int CDCSlotNumber = 1; // This is a message log thing...

        #endregion

        #region IReadMessageLog

        IMessageLogEntries IReadMessageLog.Messages
        {
            get
            {
                return m_Messages;
            }
        }

        public bool IsReadTripLog { get; set; }

        /// <summary>
        /// First OID requested from the device; the end OID comes from the LAST_OID_MESSAGE_LOG
        /// channel.
        /// </summary>
        uint IReadMessageLog.StartOID { get; set; }

        /// <summary>
        /// Handed to MergeMessageLogEntries when the read entries are merged.
        /// </summary>
        bool IReadMessageLog.Update { get; set; }

        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }

        IMessageLogEntry IReadMessageLog.LastEntry 
        { 
            get
            {
                // Null while m_Messages is empty.
                return m_Messages.LastOrDefault();
            }  
        }

        #endregion
        /// <summary>
        /// Handlers to be called when a new record is read.
        /// Arguments to callback are record bytes and percentage of read records.
        /// Callbacks return true if the process should be aborted.
        /// </summary>
        public Func<byte[], double, bool> OnReadMessageLogEntry { get; set; }
        
        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
            m_Messages = new MessageLogEntries();

            //---- Non standard things for message log action like user select trip logs or event logs.
            IsReadTripLog = true;//---- to be false inside CAT when CDC gets all messages from instead of only noteworthy ones
        }

        public override void Execute()
        {
            m_NumberOfSteps = 5;
            m_CurrentStep = 0;

            m_CurrentStep += 1;

            ProgressBarDialog.SetCurrentProgress((100 * m_CurrentStep / m_NumberOfSteps));

            //-- MCCB Trip logs are represented separately and not in the event log.
            //-- Thus read separate log.
            Dictionary<uint, IMessageLogEntry> tripEventDict = new Dictionary<uint, IMessageLogEntry>();

            if (!IsReadTripLog)
            {
                var tripEntries = ReadTripLog();
                if (tripEntries == null)
                {
                    return;
                }
                tripEventDict = tripEntries;
            }

            m_CurrentStep += 1;
            ProgressBarDialog.SetCurrentProgress((100 * m_CurrentStep / m_NumberOfSteps));

            Dictionary<uint, IMessageLogEntry> alarmEventDict = new Dictionary<uint, IMessageLogEntry>();
            m_CurrentStep += 1;
            ProgressBarDialog.SetCurrentProgress((100 * m_CurrentStep / m_NumberOfSteps));
            // Returns null on any failure, after Status has been set, so Execute stops without
            // touching m_Messages.
            IEnumerable<IMessageLogEntry> events = ReadDataLog();
            if (events == null)
            {
                return;
            }

            m_LastEntry = events.LastOrDefault();

            // The merge combines the data log events with the trip and alarm dictionaries, passing
            // the Update flag through.
            m_Messages = MessageLogEntries.MergeMessageLogEntries(events, tripEventDict, alarmEventDict, ((IReadMessageLog)this).Update);

            // Jumps straight to the last step, so the bar ends at 100 percent whatever the record
            // callbacks last showed.
            m_CurrentStep = m_NumberOfSteps;
            ProgressBarDialog.SetCurrentProgress((100 * m_CurrentStep / m_NumberOfSteps));

            Status.Reset();
        }

        /// <summary>
        /// Callback handed to the master through OnReadMessageLogEntry; the record bytes are
        /// ignored and the master's percentage is shown directly.
        /// </summary>
        private bool NotifyNewRecordRead(byte[] arg, double percentage)
        {
            ProgressBarDialog.SetCurrentProgress(percentage);
            // The master treats true as abort, so a stopped progress dialog returns true here.
            return ProgressBarDialog.IsStopped;
        }

        private Dictionary<uint, IMessageLogEntry> ReadTripLog()
        {
            // A null from ReadLog means Status has already been set.
            IModbusResponseWithData<byte[]> data = ReadLog(SystemFileFileIds.MCCB_TRIP_LOG, "TripLog");

            if (data == null)
            {
                return null;
            }

            try
            {
                // ToDictionary keys the entries by OID value; a repeated OID makes it throw
                // ArgumentException, which the catch below does not handle.
                return (from x in new TripLogEntries(data.Result, null) select x).ToDictionary(x => x.OID.Value, x => x);
            }
            catch (System.IO.InvalidDataException exc)
            {
                logger.ErrorFormat("Corrupt trip log data received: {0}", exc);
                // Corrupt data is reported as an error, and the null return makes Execute stop.
                Status.SetError<DeviceActionError.CorruptedDataReceivedError>();
                return null;
            }
        }

        private IModbusResponseWithData<byte[]> ReadLog(SystemFileFileId fileId, string logName)
        {
            IModbusResponseWithData<byte[]> data = Master.ReadFile(fileId, (currentStep, stepsCount) =>
            {
                // Maps file progress into the current step's slice: with five steps, m_CurrentStep
                // 1 and block 5 of 10, 95*5/10/5 + 20 = 29.5 percent. The factor 95 keeps the file
                // read below the next step's 40 percent.
                double percentage = ((95.0 * currentStep) / stepsCount) / m_NumberOfSteps + ((m_CurrentStep / m_NumberOfSteps) * 100);
                ProgressBarDialog.SetCurrentProgress(percentage, Text);
                return true;
            });

            // Any call state other than Finished is copied into Status and turns into a null
            // result.
            if (data.CallState != CallStateEnum.Finished)
            {
                logger.ErrorFormat("Could not read {0} file: {1}", logName, data.CallState);
                Status.SetFromCallStateEnum(data.CallState);
                return null;
            }

            if (FeatureToggle.LoadSaveLogs.IsActive)
            {
                // The raw file is offered for saving only when the LoadSaveLogs toggle is active.
                SaveToFile("Save " + logName + " File", logName + ".bin", data.Result);
            }

            return data;
        }

        /// <summary>
        /// Read the CDC Tripping Log from the device
        /// </summary>
        /// <returns>Every modbus file readonly field is read here so keep all slot files from device tripping log
        /// </returns>
        private IEnumerable<IMessageLogEntry> ReadDataLog()
        {
            // The connect runs with its own progress bar disabled. A failed connect is reported as
            // a timeout and returns before the try, so no Disconnect follows.
            var result = Device.CommunicationChannel.Connect(Resource.OnlineValueMonitorActionText, (x) => x.DisableProgressBar = true);

            if (!result.IsConnected())
            {
                Status.SetError<DeviceActionError.TimeoutError>();
                return null;
            }

            try
            {
                // The value of this runtime channel is used as the last OID to read; anything
                // other than valid data ends the read with a Modbus exception error.
                var lastOidChannel = Device.ParameterSetChannels.Get<IRuntimeInfo>("LAST_OID_MESSAGE_LOG");
                ChannelValueEventArgs args = lastOidChannel.GetChannelValue();
                if (args.DataTransfer != DataTransfer.ValidData)
                {
                    Status.SetError<DeviceActionError.ModbusExceptionError>();
                    return null;
                }
                
                // Stored in the public property and passed to the master, so each record read
                // moves the progress bar and a stopped dialog aborts the read.
                OnReadMessageLogEntry = NotifyNewRecordRead;

                var response = Master.ReadDataLog(DataLogId.DeviceTrippingLog, ((IReadMessageLog)this).StartOID, (uint)args.Value, CDCSlotNumber, OnReadMessageLogEntry);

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
                // A null result gives an empty collection; otherwise each raw record becomes an
                // entry through MessageLogEntryFactory.
                return response.Result == null ? new MessageLogEntries() : new MessageLogEntries(response.Result.Select(x => MessageLogEntryFactory.CreateMessageLogEntry(x, false)));
            }
            finally
            {
                // Runs on every exit after a successful connect, including the early returns and
                // exceptions inside the try.
                Device.CommunicationChannel.Disconnect();
            }
        }

    }
}
