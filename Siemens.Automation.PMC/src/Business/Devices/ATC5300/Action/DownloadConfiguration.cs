/*
 * Downloads a configuration to an ATC5300 device after a yes/no confirmation, then saves it and
 * reboots the device. The confirmation shows a question box on the main thread and marks the
 * action cancelled unless the user answers Yes. Execution sends a mode-change command, hands the
 * parameter writes to a strategy that uses single-write requests, and sends the save command and
 * then the reboot command only if Status is not problematic afterward. Each failed device command
 * is recorded on Status as a Modbus exception error.
 */
using log4net;
using System;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    /// <summary>
    /// Action Class for download configuration
    /// </summary>
    public class DownloadConfiguration : ATC5300DeviceAction
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

        /// <summary>
        /// DownloadConfiguration Constructor
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="actionText">action description</param>
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // The strategy gets this action and the class logger, so its writes run as part of
            // this action.
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        /// <summary>
        /// confirmation dialog
        /// </summary>
        /// <returns>true if the user confirmed</returns>
        protected override bool Confirmation()
        {
            // Invoke into main thread because of UI operations
            DialogResult dlgResult = DialogResult.Cancel;
            // dlgResult starts as Cancel, so any answer other than Yes counts as declined.
            DoInMainThread(() => dlgResult = FeedbackHandler.Show(string.Format(Resource.ActATC5300Download_CAT_MESSAGE, Text),
                                                                  string.Empty,
                                                                  PmcFeedbackBoxButton.YesNo,
                                                                  PmcFeedbackBoxIcon.Question,
                                                                  PmcFeedbackBoxAcceptButton.OK));

            if (dlgResult != DialogResult.Yes)
            {
                // A declined download is marked cancelled, not given an error.
                Status.IsCancelled = true;
            }

            return dlgResult == DialogResult.Yes;
        }

        /// <summary>
        /// execute
        /// </summary>
        public override void Execute()
        {
            var command = DeviceCommandFactory.CreateCommandTuple(Device, "OperativeModeChangeCmd", 0);
            if (!SendToDevice(command))
            {
                // There is no return here, so the parameter download still runs after a failed
                // mode change.
                Status.SetError<ModbusExceptionError>();
            }

            m_DownloadConfigurationStrategy.Execute();

            // No problem means that download of parameters was successful
            if (Status.IsProblematic)
            {
                // Returning here means a failed download is neither saved nor followed by a
                // reboot.
                return;
            }

            command = DeviceCommandFactory.CreateCommandTuple(Device, "SaveToEEPROMCmd", 0xAA);
            if (!SendToDevice(command))
            {
                Status.SetError<ModbusExceptionError>();
                // If the save fails, the reboot is never sent.
                return;
            }

            var rebootCommand = DeviceCommandFactory.CreateCommandTuple(Device, "RebootCmd", 1);
            // The reboot is sent without waiting for a response from the device.
            if (!SendToDeviceNoResponse(rebootCommand))
            {
                Status.SetError<ModbusExceptionError>();
            }
        }
    }
}
