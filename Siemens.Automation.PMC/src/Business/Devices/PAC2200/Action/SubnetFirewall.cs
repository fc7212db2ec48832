/*
 * Switches the device's subnet firewall protection in the same two ways as the write-protection
 * action. Silently, it sends a zero word plus SetProtection to c_CommandAddress. Interactively, it
 * opens a dialog that is given this action, the current SubnetFirewallProtection property and that
 * same address.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    internal class SubnetFirewall : PAC2200DeviceAction, IProtectionCommand
    {
        /// <summary>
        /// Shared with the dialog, so the silent and interactive paths both write to this one
        /// address.
        /// </summary>
        internal const ushort c_CommandAddress = 62998;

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
                var dlg = new SubnetFirewallDialog(this,
                                                   Device.ParameterSetProperties.Get<Properties.IDeviceProperty>("SubnetFirewallProtection"),
                                                   SubnetFirewall.c_CommandAddress);
                dlg.ShowDialog();
                // Status is reset only on the interactive path; the silent path keeps whatever
                // status the send produced.
                Status.Reset();

            }
            else
            {
                ushort setProtection = SetProtection;
                SendToDevice(new Address(SubnetFirewall.c_CommandAddress), new ActionCommand(new[] { (ushort)0, setProtection }));
            }
        }
    }
}
