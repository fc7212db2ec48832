/*
 * Download-configuration action for TD400 devices. It sets the factory-passkey check on, so
 * validation stops on a device that still uses its factory passkey. Execution and finalization
 * both go to a strategy built for single-write requests.
 */
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.TD400.Action
{
    public class DownloadConfiguration : TD400DeviceAction
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceActionStrategy downloadConfigurationStrategy;

        public DownloadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            IsDefaultPasskeyChangeRequired = true;
            downloadConfigurationStrategy = new DownloadConfigurationStrategy(this, s_Logger, RequestTypeEnum.SingleWrite);
        }

        public override void Execute()
        {
            downloadConfigurationStrategy.Execute();
        }

        protected override void FinalizeAction()
        {
            // The strategy finalizes before the base class does.
            downloadConfigurationStrategy.FinalizeAction();
            base.FinalizeAction();
        }
    }
}
