/*
 * Decides whether a security-settings device action may go ahead, then sends the subnet firewall
 * setting to the device. Confirmation first reads the device's whitelisting and firewall status
 * parameters into private flags. It shows a warning dialog when firewall protection is on;
 * otherwise it leaves the decision to the action's standard confirmation. Execute reads the
 * SubnetFirewallProtection value and issues the SubnetFirewall command with it.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class AcbSecuritySettingsStrategy
    {
        public AcbSecuritySettingsStrategy(DeviceAction deviceAction)
        {
            DeviceAction = deviceAction;
        }

        /// <summary>
        /// The action whose device is read and commanded, and whose status is marked cancelled when
        /// the warning is cancelled.
        /// </summary>
        private DeviceAction DeviceAction { get; set; }

        private ProtectionCommandType SubnetProtectionCommand { get; set; }

        private ProtectionCommandType IPwhitelistProtectionCommand { get; set; }

        private bool SubnetProtectionIsEnabledOnDevice { get; set; }

        private bool IPwhitelistingIsEnabledOnDevice { get; set; }

        private enum ProtectionCommandType
        {
            TurnOff,
            TurnIn
        }

        /// <summary>
        /// Returns true when the action may continue. CheckProtectionsOnDevice must run first,
        /// because the flags tested below are only set there. Only an enabled firewall status leads
        /// to the custom warning; any other status falls through to StandardConfirmation.
        /// </summary>
        public bool Confirmation()
        {
            bool cancel = false;

            CheckProtectionsOnDevice();

            if (SubnetProtectionCommand == ProtectionCommandType.TurnIn && SubnetProtectionIsEnabledOnDevice)
            {
                if (IPwhitelistingIsEnabledOnDevice)
                {
                    cancel = FeedbackHandler.Show(PMC.Properties.Resource.IPfiltering_Validation_msg, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK) == DialogResult.Cancel;
                    cancel = true;
                }
                else
                {
                    cancel = FeedbackHandler.Show(PMC.Properties.Resource.SubnetFirewallWarningDialog_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK) == DialogResult.Cancel;                    
                }

                // A cancelled outcome is recorded on the action's status as well as in the false
                // return value.
                if (cancel)
                {
                    DeviceAction.Status.IsCancelled = true;
                }
                return !cancel;
            }
            return DeviceAction.StandardConfirmation();
        }

        private void CheckProtectionsOnDevice()
        {
            // Only a status value of 1 counts as enabled; any other value, 0 included, sets the
            // flag to false and the command to TurnOff.
            if (((IProperty)DeviceAction.Device.ParameterSetProperties.Get("statusWhitelisting")).Value.ToInt() == 1)
            {
                IPwhitelistingIsEnabledOnDevice = true;
                IPwhitelistProtectionCommand = ProtectionCommandType.TurnIn;
            }
            else
            {
                IPwhitelistingIsEnabledOnDevice = false;
                IPwhitelistProtectionCommand = ProtectionCommandType.TurnOff;
            }

            // Same rule as for whitelisting: the firewall counts as on only when
            // statusFirewallProtection reads 1.
            if (((IProperty)DeviceAction.Device.ParameterSetProperties.Get("statusFirewallProtection")).Value.ToInt() == 1)
            {
                SubnetProtectionIsEnabledOnDevice = true;
                SubnetProtectionCommand = ProtectionCommandType.TurnIn;
            }
            else
            {
                SubnetProtectionIsEnabledOnDevice = false;
                SubnetProtectionCommand = ProtectionCommandType.TurnOff;
            }
        }

        /// <summary>
        /// The success flag returned by SetSubnetFirewall is discarded here.
        /// </summary>
        public void Execute()
        {
            SetSubnetFirewall();
        }
        
        private bool SetSubnetFirewall()
        {
            // The transport value is converted to a 16-bit signed integer and then cast to ushort,
            // so a value of -1 becomes 65535.
            var subnetFirewallProtection = (ushort)TransportValueConverter.TransportValueToInt16(DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection").TransportValue);
            // The delegate configures the command action before it runs. It makes the action
            // silent and passes in the protection value read above.
            DeviceAction.Device.CmdDeviceAction((Command)DeviceAction.Device.GetParameterSet().DictionaryCommands["SubnetFirewall"], delegate (DeviceAction x)
            {
                IProtectionCommand command3 = (IProtectionCommand)x;
                command3.Silent = true;
                command3.SetProtection = subnetFirewallProtection;
            });

            // The result comes from the device's CmdDeviceActionSucceed flag, read after the
            // command call returns.
            return DeviceAction.Device.CmdDeviceActionSucceed;
        }

        private bool SetIPwhitelistingFirewall()
        {
            var subnetFirewallProtection = (ushort)TransportValueConverter.TransportValueToInt16(DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallWhitelisting").TransportValue);
            DeviceAction.Device.CmdDeviceAction((Command)DeviceAction.Device.GetParameterSet().DictionaryCommands["IPWhitelistingFirewall"], delegate (DeviceAction x)
            {
                IProtectionCommand command3 = (IProtectionCommand)x;
                command3.Silent = true;
                command3.SetProtection = subnetFirewallProtection;
            });

            return DeviceAction.Device.CmdDeviceActionSucceed;
        }

    }
}
