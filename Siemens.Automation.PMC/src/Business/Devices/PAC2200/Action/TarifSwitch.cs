/*
 * Opens a tariff-switch dialog with the current tariff channel, a fixed command address, a true
 * flag and the value 2000, and resets the action status once the dialog closes.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    public class TarifSwitch : PAC2200DeviceAction
    {
        public TarifSwitch(Device device, string actionText)
            : base(device, actionText)
        {
            DisableProgressBar = true;
        }


        /// <summary>
        /// Always returns true, so no confirmation step comes before the dialog.
        /// </summary>
        protected override bool Confirmation()
        {
            return true;
        }


        public override void Execute()
        {

            var dlg = new TariffSwitchDialog(this,
                                    Device.ParameterSetChannels.Get<IAddress>("CostManagement/actual tariff"),
                                    new Address(60007),
                                    true,
                                    2000);
            dlg.ShowDialog();
            Status.Reset();
        }
    }
}
