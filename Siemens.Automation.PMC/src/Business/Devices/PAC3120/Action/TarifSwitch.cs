/*
 * Opens a TariffSwitchDialog bound to the "CostManagement/actual tariff" channel and the energy
 * tariff register, with no confirmation step. Once the dialog closes, the status is reset, so the
 * action ends without an error status.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class TarifSwitch : PAC3120DeviceAction
    {
        private const ushort EnergyTariffRegNumber = 60007;

        public TarifSwitch(Device device, string actionText) : base(device, actionText) 
        {
            DisableProgressBar = true;
        }

        protected override bool Confirmation()
        {
            return true;
        }

        public override void Execute()
        {
            var tariffSwitch = new TariffSwitchDialog(this,
                Device.ParameterSetChannels.Get<IAddress>("CostManagement/actual tariff"),
                new Address(EnergyTariffRegNumber), true, 2000);
            tariffSwitch.ShowDialog();
            Status.Reset();
        }
    }
}
