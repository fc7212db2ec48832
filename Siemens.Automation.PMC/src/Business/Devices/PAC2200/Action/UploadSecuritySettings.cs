/*
 * Reads a fixed list of security-related properties from the device into the logic layer, one at a
 * time, and adjusts each stored property after a successful read. When a read fails for another
 * reason the loop moves on to the next name. A broken network stops the loop and suppresses the
 * security-settings-updated notification. Otherwise the notification fires even if some reads
 * failed.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    /// <summary>
    /// This action is useful for updating all the security related properties from hardware to
    /// logic layer.
    /// </summary>
    public class UploadSecuritySettings : PAC2200DeviceAction
    {
        public UploadSecuritySettings(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// Read in this order and looked up exactly as written, including the spelling
        /// "HarwareWriteProtection".
        /// </summary>
        private readonly string[] m_SecurityPropertiesToBeRead = new[] 
        {
            "CommunicationPassword", 
            "DisplayProtection", 
            "HarwareWriteProtection", 
            "SubnetFirewallProtection", 
            "PasswordProtection",
            "DHCP",
            "Port"
        };

        public override void Execute()
        {
            foreach (var propName in m_SecurityPropertiesToBeRead)
            {
                var prop = Device.ParameterSetProperties.Get<IDeviceProperty>(propName);
                ushort[] newValue;
                if (ReceiveFromDevice(prop, out newValue))
                {
                    prop.TransportValue = newValue;
                    // AdjustProperty runs only after the new transport value is stored, so it
                    // works on the value just read from the device.
                    Device.AdjustProperty(prop);
                    continue;
                }
                if (Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                {
                    break;
                }
            }
            // Checked again after the loop because the break leaves the network error in Status,
            // which is what suppresses the notification.
            if (!Status.Error.Is<DeviceActionError.NetworkBrokenError>())
            {
                Device.InvokeSecuritySettingsUpdated();
            }
        }
    }
}
