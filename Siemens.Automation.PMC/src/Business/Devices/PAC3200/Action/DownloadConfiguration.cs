using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    /// <summary>
    /// Writes the edited parameter set to the online device.
    /// </summary>
    public class DownloadConfiguration : PAC3200DeviceAction
    {
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            new DownloadConfigurationStrategy(this, logger, RequestTypeEnum.Write).Execute();
        }
    }
}
