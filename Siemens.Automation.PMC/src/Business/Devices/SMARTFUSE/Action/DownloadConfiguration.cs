/*
 * Writes a configuration to the device: Execute hands the whole job to a
 * DownloadConfigurationStrategy built from this action, the class logger and single-write
 * requests, while Confirmation shows only the standard confirmation.
 */
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE.Action
{
    public class DownloadConfiguration : SMARTFUSEDeviceAction
    {
        private readonly DeviceActionStrategy m_DownloadConfigurationStrategy;
        static readonly ILog SLogger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
            // The strategy is created once per action and reused by every Execute call on it.
            m_DownloadConfigurationStrategy = new DownloadConfigurationStrategy(this, SLogger, RequestTypeEnum.SingleWrite);
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            m_DownloadConfigurationStrategy.Execute();
        }
    }
}
