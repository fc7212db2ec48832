/*
 * Sets the device's subnet firewall protection, either through SubnetFirewallDialog or silently.
 * Both paths use the same command address. The dialog gets it as a parameter together with the
 * "SubnetFirewallProtection" property. The silent path writes the two-word command {0,
 * SetProtection} to it directly. After the dialog closes the action status is reset.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    internal class SubnetFirewall : PAC3220DeviceAction, IProtectionCommand
    {
        /// <summary>
        /// Shared between the dialog and the silent path so both write to the same address; as a
        /// decimal value it is 62998.
        /// </summary>
        internal const ushort c_CommandAddress = 0xF616;

        public bool Silent { get; set; }
        public ushort SetProtection { get; set; }

        public SubnetFirewall(Device device, string text)
            : base(device, text)
        {
            DisableProgressBar = true;
        }

        public override void Execute()
        {
            if (!Silent)
            {
                var dialog = new SubnetFirewallDialog(this,
                    Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection"),
                    c_CommandAddress);
                dialog.ShowDialog();
                // Clears any status left by the dialog, so the action itself finishes without that
                // outcome.
                Status.Reset();
            }
            else
            {
                // SetProtection must be set before Execute on this path, since it is the only
                // source of the level.
                ushort protectLevel = SetProtection;
                var address = new Address(c_CommandAddress);
                var command = new ActionCommand(new ushort[] { 0, protectLevel });
                SendToDevice(address, command);
            }
        }
    }
}
