/*
 * Writes the configuration held in the program to the device. After the operative mode change is
 * confirmed, Execute switches the device off, runs the download strategy with single-register
 * writes, then saves and reboots; each step ends the sequence if it fails.
 */
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class DownloadConfiguration : ATC6500DeviceAction
    {
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;

        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            return OperativeModeChangeConfirmation();
        }

        public override void Execute()
        {
            // If the device cannot be switched off, nothing is written.
            if (!SetOperativeMode(OperativeModeType.Off)) return;
            m_DownloadConfigurationStrategy.Execute();
            // A failed download skips saving and rebooting.
            if (Status.IsProblematic) return;
            SaveAndRebootDevice(true);
        }

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
