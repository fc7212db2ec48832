/*
 * Opens the tariff switch dialog for the device, giving it the "CostManagement/actual tariff"
 * channel, write address 0xEA67, true and 2000. Confirmation always succeeds, and there is no
 * progress bar.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using System.ServiceModel.Channels;
using NodaTime;
using Siemens.Automation.PMC.Business.Devices.PAC3200.Action;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    public class TarifSwitch : PAC3200DeviceAction
    {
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
            var dialog = new TariffSwitchDialog(this, Device.ParameterSetChannels.Get<IAddress>("CostManagement/actual tariff"),
                                            new Address(0xEA67), true, 2000);
            dialog.ShowDialog();
            // Resetting after the dialog closes keeps any status set during the dialog from
            // becoming the action's result.
            Status.Reset();
        }
    }
}
