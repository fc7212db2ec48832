/*
 * Reads the breaker trip log as a system file through Master.ReadFile and parses it into
 * TripLogEntries tagged with the gateway parent name. Progress advances a third at the start, is
 * set to at most 95 during the transfer, advances a third after it, and reaches 100 at the end. A
 * read that does not finish sets Status from its call state and keeps the earlier entries. Corrupt
 * data sets a corrupted-data error instead.
 */
using System;
using System.IO;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    public class ReadTripLog : MCCBDeviceAction, Devices.IReadMessageLog
    {
        #region ReadTripLogProperties

        // ReSharper disable once InconsistentNaming
        UInt32 Devices.IReadMessageLog.StartOID { get; set; }
        
        // ReSharper disable once InconsistentNaming
        Boolean Devices.IReadMessageLog.Update { get; set; }

        private TripLogEntries m_Messages;
        public IMessageLogEntries Messages
        {
            get { return m_Messages; }
        }

        private readonly string m_GateWayDeviceName;

        // ReSharper disable once InconsistentNaming
        IMessageLogEntries Devices.IReadMessageLog.OldMessages { get; set; }
        
        // ReSharper disable once InconsistentNaming
        IMessageLogEntry Devices.IReadMessageLog.LastEntry
        {
            // Returns null while no entries are present, as with the empty list made in the
            // constructor.
            get { return m_Messages.LastOrDefault(); }
        }

        #endregion

        #region Constructors & Destructor

        public ReadTripLog(Device device, string actionText) : base(device, actionText)
        {
            m_GateWayDeviceName = device.Handle.GatewayParent;
            m_Messages = new TripLogEntries();
        }

        #endregion

        #region Methods

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(100.0 / 3);

            var result = Master.ReadFile(SystemFileFileIds.MCCB_TRIP_LOG, (currentStep, stepsCount) =>
            {
                // Maps transfer steps onto 0 to 95, so step 3 of 6 gives 47.5.
                var progress = 95d * currentStep / stepsCount;
                ProgressBarDialog.SetCurrentProgress(progress, Text);
                return true;
            });
            
            if (result.CallState != Protocols.Modbus.CallStateEnum.Finished)
            {
                DeviceAction.logger.ErrorFormat("Could not read trip log file: {0}", result.CallState);
                Status.SetFromCallStateEnum(result.CallState);
                return;
            }

            ProgressBarDialog.PerformStep(100.0 / 3);

            if (FeatureToggle.LoadSaveLogs.IsActive)
            {
                // The raw bytes are saved before parsing, so a file that later fails to parse is
                // still kept when the LoadSaveLogs toggle is on.
                SaveToFile("Save Trip Log File", "TripLog.bin", result.Result);
            }

            try
            {
                // m_Messages is replaced only after a successful parse; on InvalidDataException
                // the earlier entries remain.
                m_Messages = new TripLogEntries(result.Result, m_GateWayDeviceName);
            }
            catch (InvalidDataException ex)
            {
                logger.ErrorFormat("Corrupt data received: {0}", ex);
                Status.SetError<DeviceActionError.CorruptedDataReceivedError>();
                return;
            }
            Status.SetFromCallStateEnum(result.CallState);
            ProgressBarDialog.SetCurrentProgress(100);
        }

        #endregion
    }
}
