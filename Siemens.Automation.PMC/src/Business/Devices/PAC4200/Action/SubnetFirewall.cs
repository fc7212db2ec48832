/*
 * Switches the PAC4200 subnet firewall either through a dialog or, when Silent is set, by writing
 * the value in SetProtection straight to command register 50268.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    class SubnetFirewall : PAC4200DeviceAction, IProtectionCommand
    {
        internal const ushort c_CommandAddress = 50268;

        #region IProtectionCommand Members

        public Boolean Silent { get; set; }

        public UInt16 SetProtection { get; set; }

        #endregion

        public SubnetFirewall(Device device, string text)
            : base(device, text)
        {
            DisableProgressBar = true;
        }

        public override void Execute()
        {
            if (!Silent)
            {
                SubnetFirewallDialog dlg = new SubnetFirewallDialog(this, Device.ParameterSetProperties.Get<Properties.IDeviceProperty>("SubnetFirewallProtection"), c_CommandAddress);

                dlg.ShowDialog();
                dlg.Dispose();
                // Resetting Status once the dialog closes clears whatever state the dialog's use
                // of this action left behind.
                this.Status.Reset();
            }
            else
            {
                ushort cmd = this.SetProtection;
                // The command goes out as two words: 0 followed by the protection value.
                SendToDevice(new Address(c_CommandAddress), new ActionCommand(new ushort[] { 0, cmd }));
            }
        }
    }
}
