using log4net;
using Siemens.Automation.PMC.Protocols.Parameter;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Downloads device parameters to the device
    /// </summary>
    public class DownloadConfiguration : ATC6300DeviceAction
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

        /// <summary>
        /// Initializes a new instance of the DownloadConfiguration class.
        /// </summary>
        /// <param name="device">device object</param>
        /// <param name="actionText">action text</param>
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // Parameters are sent as single writes.
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            // The user must confirm the switch of the operative mode before the download.
            return OperativeModeChangeConfirmation();
        }
        override public void Execute()
        {
            // The device is switched to Off first, and if that fails nothing is downloaded.
            if (!SetOperativeMode(OperativeModeType.Off)) return;

            m_DownloadConfigurationStrategy.Execute();

            // A problematic download skips the save and reboot, so the device is left in Off mode.
            if (Status.IsProblematic) return;

            SaveAndRebootDevice(true);
        }

    }
}
