/*
 * Lets the user switch the active tariff through TariffSwitchDialog. The dialog gets the
 * "CostManagement/actual tariff" channel, address 60007, a flag and the value 2000. Confirmation
 * always returns true, so no separate prompt appears before the dialog. The action status is reset
 * after the dialog closes.
 */
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    using Siemens.Automation.PMC.Properties;

	public class TarifSwitch : PAC3220DeviceAction
    {
        public TarifSwitch(Device device, string actionText) : base(device, actionText)
        {
            DisableProgressBar = true;
        }

        protected override bool Confirmation()
        {
            // Always accepts, so the dialog is the only place where the user can back out.
            return true;
        }

        public override void Execute()
        {
            var dialog = new TariffSwitchDialog(this, Device.ParameterSetChannels.Get<IAddress>("CostManagement/actual tariff"), new Address(60007), true, 2000);
            dialog.ShowDialog();
            // Clears whatever status the dialog left, so the action ends in its reset state.
            Status.Reset();
        }
    }
}
