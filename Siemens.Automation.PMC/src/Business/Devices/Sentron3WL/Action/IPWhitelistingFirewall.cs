/*
 * Device action that, unless Silent is set, opens a modal whitelisting dialog bound to the
 * device's SubnetFirewallWhitelisting property and the command address, then resets the action
 * status.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    internal class IPWhitelistingFirewall : Sentron3WLDeviceAction, IProtectionCommand
    {
        /// <summary>
        /// Register address passed to the whitelisting dialog in Execute.
        /// </summary>
        internal const UInt16 c_CommandAddress = 0xA667;
        #region IProtectionCommand implementation
        public bool Silent { get; set; }

        public UInt16 SetProtection { get; set; }
        #endregion

        public IPWhitelistingFirewall(Device device, string text) : base(device, text) {
            // No progress bar is shown, since Execute only opens a modal dialog.
            DisableProgressBar = true;
        }

        public override void Execute() {
			// With Silent set, Execute neither shows the dialog nor touches the status.
			if (!Silent) {
				// The dialog takes over the interaction; the status is reset afterwards so closing
				// it leaves no error from this action.
				IPwhitelistingDialog dialog = new IPwhitelistingDialog(this, this.Device.ParameterSetProperties.Get<Properties.IDeviceProperty>("SubnetFirewallWhitelisting"), IPWhitelistingFirewall.c_CommandAddress);
                dialog.ShowDialog();
                this.Status.Reset();
            }
        }
    }
}
