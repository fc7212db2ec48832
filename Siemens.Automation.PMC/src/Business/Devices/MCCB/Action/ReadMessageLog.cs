/*
 * Reads an MCCB message log from three sources: the trip log and the switch log as system files,
 * and the device event log as a data log. It merges them into one MessageLogEntries collection,
 * exposed through explicit Devices.IReadMessageLog members. Execute runs the reads in a fixed
 * order (trip, switch, then event log) and advances m_CurrentStep out of five steps. Each read's
 * progress callback maps its own progress into that step's part of the overall bar. A read that
 * fails sets the status and returns null, which ends Execute without replacing the stored
 * messages. The trip and switch reads can be switched off; the event log is always read.
 */
namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    using Siemens.Automation.PMC.Business.Communication;
    using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
    using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Modbus;
    using Siemens.Automation.PMC.Protocols.Parameter;
    using Siemens.Automation.PMC.Runtime;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public interface IReadMessageLog
    {
        /// <summary>
        /// Returns all Messages that were read from device.
        /// </summary>
        IMessageLogEntries Messages { get; }

        /// <summary>
        /// Returns last Message that was read from device.
        /// </summary>
        IMessageLogEntry LastEntry { get; }

        /// <summary>
        /// Returns all Messages that were read from device.
        /// </summary>
        IMessageLogEntries OldMessages { get; set; }

        /// <summary>
        /// Start OID at which to read messages.
        /// </summary>
        uint StartOID { get; set; }

        /// <summary>
        /// Just read new entries.
        /// </summary>
        bool Update { get; set; }
    }

    /// <summary>
    /// PMCRT_IMPLEMENTED CMD_READMESSAGELOG
    /// This class is used to read the Messagelog.
    /// </summary>
	public class ReadMessageLog : MCCBDeviceAction, Devices.IReadMessageLog
	{
	    /// <summary>
	    /// Passed through to the merge as its update flag; this class never sets it itself.
	    /// </summary>
	    bool Devices.IReadMessageLog.Update { get; set; }

        /// <summary>
        /// Starts empty so that Messages is never null, and is replaced as a whole at the end of a
        /// successful Execute.
        /// </summary>
        private Siemens.Automation.PMC.Controls.Cockpits.MessageLog.MessageLogEntries m_Messages;

        /// <summary>
        /// Last entry of the event log; it stays null until a read succeeds, and is null when the
        /// log is empty.
        /// </summary>
        private Siemens.Automation.PMC.Controls.Cockpits.MessageLog.IMessageLogEntry m_LastEntry;

        public bool IsReadTripLog { get; set; }

        public bool IsReadSwitchLog { get; set; }

        /// <summary>
        /// Progress callback for the event-log read; ReadDataLog assigns its own lambda here before
        /// each read, replacing any earlier value.
        /// </summary>
        public Func<byte[], double, bool> OnReadMessageLogEntry { get; set; }

        public ReadMessageLog(Device device, string actionText) : base(device, actionText)
        {
            // Both optional logs are read by default; callers can switch either off after
            // construction.
            this.m_Messages = new MessageLogEntries();
            this.IsReadSwitchLog = true;
            this.IsReadTripLog = true;
        }

        IMessageLogEntries Devices.IReadMessageLog.Messages { get { return this.m_Messages; } }

        IMessageLogEntry Devices.IReadMessageLog.LastEntry { get { return this.m_LastEntry; } }

        /// <summary>
        /// First OID passed to the event-log read; 0 unless a caller sets it.
        /// </summary>
        uint Devices.IReadMessageLog.StartOID { get; set; }

        IMessageLogEntries Devices.IReadMessageLog.OldMessages { get; set; }

        /// <summary>
        /// Progress state shared with the read callbacks: the total number of steps and the step
        /// now running. They are floats so the percentage divisions keep their fractions.
        /// </summary>
        float m_NumberOfSteps;
        float m_CurrentStep;

        public override void Execute()
        {
            m_NumberOfSteps = 5;
            // Reset so that a repeated Execute starts again from the first step.
            m_CurrentStep = default(int);

            // Report progress at 20 %
            m_CurrentStep++;
            // 100 * 1 / 5 = 20 %.
            ProgressBarDialog.SetCurrentProgress(100 * m_CurrentStep / m_NumberOfSteps);

            Dictionary<uint, IMessageLogEntry> tripLogEntries = new Dictionary<uint, IMessageLogEntry>();
            // When the trip log is off, the empty dictionary stands in, so the merge still gets a
            // non-null argument.
            if (this.IsReadTripLog)
            {
                tripLogEntries = this.ReadTripLog();
                // Null means the read or the parse failed and the status already holds the error.
                if (tripLogEntries == null)
                    return;
            }

            // Report progress at 40 %
            m_CurrentStep++;
            ProgressBarDialog.SetCurrentProgress(100 * m_CurrentStep / m_NumberOfSteps);

            Dictionary<uint, IMessageLogEntry> switchLogEntries = new Dictionary<uint, IMessageLogEntry>();
            if (this.IsReadSwitchLog)
            {
                switchLogEntries = this.ReadSwitchLog();
                if (switchLogEntries == null)
                    return;
            }

            // Report progress at 60 %
            m_CurrentStep++;
            ProgressBarDialog.SetCurrentProgress(100 * m_CurrentStep / m_NumberOfSteps);

            // The event log is read on every run, whatever the two flags say.
            var dataLogEntries = this.ReadDataLog();
            if (dataLogEntries == null)
                return;

            // Taken before merging, so it comes from the event log only.
            this.m_LastEntry = dataLogEntries.LastOrDefault();

            // The three sources are combined by MergeMessageLogEntries, with the Update flag
            // passed through.
            this.m_Messages = MessageLogEntries.MergeMessageLogEntries(dataLogEntries, tripLogEntries, switchLogEntries, ((Devices.IReadMessageLog)this).Update);

            // Report progress at 100 %
            m_CurrentStep = m_NumberOfSteps;
            // 100 * 5 / 5 = 100 %.
            ProgressBarDialog.SetCurrentProgress(100 * m_CurrentStep / m_NumberOfSteps);

            // Reset to ready state after completing everything
            Status.Reset();
        }

        private IEnumerable<IMessageLogEntry> ReadDataLog()
        {
            // Connects without a second progress bar, since this action already shows one.
            bool connected = this.Device.CommunicationChannel.Connect(Resource.OnlineValueMonitorActionText,
                x =>
                {
                    x.DisableProgressBar = true;
                }
                ).IsConnected();

            if (!connected)
            {
                Status.SetError<TimeoutError>();

                return null;
            }

            // The finally block disconnects on every path after a successful connect, including
            // the early returns and exceptions.
            try
            {
                var lastEvenLogOid = this.Device.ParameterSetChannels.Get<IRuntimeInfo>("LAST_EVENT_LOG_OID_Link");
                var channelValueEventArgs = lastEvenLogOid.GetChannelValue();

                // Anything other than valid data for the last-OID channel is reported as a Modbus
                // exception.
                if (channelValueEventArgs.DataTransfer != DataTransfer.ValidData)
                {
                    Status.SetError<ModbusExceptionError>();

                    return null;
                }

                // A last OID below 1 means there are no entries, so an empty collection is
                // returned without reading.
                if (channelValueEventArgs.Value < 1)
                    return new MessageLogEntries();

                // -1 is passed as the slot when the device has no TpfDeviceSlot property.
                var deviceSlot = -1;

                var tpfDeviceSlot = this.Device.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("TpfDeviceSlot");

                if (tpfDeviceSlot != null)
                    deviceSlot = (int)tpfDeviceSlot.Value.ToInt();

                this.OnReadMessageLogEntry = new Func<byte[], double, bool>((arg, percentage) =>
                {
                    // Maps the read's percentage into the current step. For example, at step 3 of
                    // 5 with 50 % read: 50 / 5 + 3 / 5 * 100 = 10 + 60 = 70 %.
                    ProgressBarDialog.SetCurrentProgress((percentage / m_NumberOfSteps) + ((m_CurrentStep / m_NumberOfSteps) * 100));
                    return true;
                });

                // Reads the device event log from StartOID, passing the last OID value the device
                // reported, with the progress callback above.
                var readResult = Master.ReadDataLog(DataLogId.DeviceEventLog, ((Devices.IReadMessageLog)this).StartOID,
                                            (uint)channelValueEventArgs.Value, deviceSlot, this.OnReadMessageLogEntry);

                if (readResult.CallState != CallStateEnum.Finished)
                {
                    logger.ErrorFormat("Could not read messages log file: {0}", readResult.CallState);
                    Status.SetFromCallStateEnum(readResult.CallState);

                    return null;
                }

                // With the LoadSaveLogs feature toggle on, the raw event-log bytes are also handed
                // to SaveToFile.
                if (Siemens.Automation.PMC.Utils.FeatureToggle.LoadSaveLogs.IsActive)
                    SaveToFile("Save Event Log File", "EventLog.bin", readResult.Result.ToByteArray());

                if (readResult.Result == null)
                    return new MessageLogEntries();

                // Each raw record becomes an entry through the factory.
                return new MessageLogEntries(readResult.Result.Select(x => MessageLogEntryFactory.CreateMessageLogEntry(x, true)));
            }
            finally
            {
                this.Device.CommunicationChannel.Disconnect();
            }
        }

        /// <summary>
        /// Reads the trip-log system file and keys each entry by its OID; ToDictionary throws
        /// ArgumentException on duplicate OIDs, and this method does not catch it.
        /// </summary>
        private Dictionary<uint, IMessageLogEntry> ReadTripLog()
        {
            var readResult = this.ReadLog(SystemFileFileIds.MCCB_TRIP_LOG, "TripLog");

            if (readResult == null)
                return null;

            try
            {
                // An InvalidDataException from parsing is turned into CorruptedDataReceivedError
                // and a null result.
                return new TripLogEntries(readResult.Result).ToDictionary(x => x.OID.Value, x => (IMessageLogEntry)x);
            }
            catch (InvalidDataException ex)
            {
                logger.ErrorFormat("Corrupt trip log data received: {0}", ex);
                Status.SetError<CorruptedDataReceivedError>();

                return null;
            }
        }

        /// <summary>
        /// Same steps as ReadTripLog, for the switching-log file.
        /// </summary>
        private Dictionary<uint, IMessageLogEntry> ReadSwitchLog()
        {
            var readResult = this.ReadLog(SystemFileFileIds.COM800_SWITCHING_LOG, "SwitchLog");

            if (readResult == null)
                return null;

            try
            {
                return new SwitchLogEntries(readResult.Result).ToDictionary(x => x.OID.Value, x => (IMessageLogEntry)x);
            }
            catch (InvalidDataException ex)
            {
                logger.ErrorFormat("Corrupt switch log data received: {0}", ex);
                Status.SetError<CorruptedDataReceivedError>();

                return null;
            }
        }

        private IModbusResponseWithData<byte[]> ReadLog(SystemFileFileId fileId, string logName)
        {
            // Maps currentStep/stepsCount onto 95 % of one step. For example, at step 1 of 5 with
            // half the file read: 95 * 0.5 / 5 = 9.5, plus 1 / 5 * 100 = 20, gives 29.5 %.
            var readResult = this.Master.ReadFile(fileId, (currentStep, stepsCount) =>
            {
                // readFileProgressPercentage will be in Range 0 to 95 percent of one step
                var readFileProgressPercentage = (95 * currentStep / (float)stepsCount) / m_NumberOfSteps;
                // for readFileProgressPercentage 0->95 will be translate to m_CurrentStep:m_NumberOfSteps->(m_CurrentStep+1):m_NumberOfSteps
                var totalProgress = readFileProgressPercentage + ((m_CurrentStep / m_NumberOfSteps) * 100);
                ProgressBarDialog.SetCurrentProgress(totalProgress, this.Text);
                return true;

            });

            // A call state other than Finished is logged and copied into the action status; the
            // null return tells the caller to stop.
            if (readResult.CallState != CallStateEnum.Finished)
            {
                logger.ErrorFormat("Could not read {0} file: {1}", logName, readResult.CallState);
                Status.SetFromCallStateEnum(readResult.CallState);

                return null;
            }

            if (Siemens.Automation.PMC.Utils.FeatureToggle.LoadSaveLogs.IsActive)
                this.SaveToFile("Save " + logName + " File", logName + ".bin", readResult.Result);

            return readResult;
        }
    }
}
