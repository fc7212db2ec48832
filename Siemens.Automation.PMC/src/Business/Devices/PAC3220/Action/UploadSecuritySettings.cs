/*
 * Reads a fixed list of security-related parameters from the device, one request each, and stores
 * each received register block as that property's transport value before passing the property to
 * Device.AdjustProperty. A network break ends the upload at once, while other read failures only
 * skip that parameter. InvokeSecuritySettingsUpdated is called after every parameter handled while
 * the network is intact.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class UploadSecuritySettings : PAC3220DeviceAction
    {
        /// <summary>
        /// The seven entries are read in this order.
        /// </summary>
        readonly string[] m_SecurityPropertiesToBeRead = new string[] { Params.CommunicationPassword,
            Params.DisplayProtection ,Params.HarwareWriteProtection ,Params.SubnetFirewallProtection ,Params.PasswordProtection ,Params.DHCP, Params.Port};

        public UploadSecuritySettings(Device device, string actionText)
           : base(device, actionText)
        {
        }

        public override void Execute()
        {
            foreach (var param in m_SecurityPropertiesToBeRead)
            {                
                // The entry named "HarwareWriteProtection" is read through its Compound element;
                // every other entry is read as a plain device property.
                if (param == "HarwareWriteProtection")
                {
                    ICompoundElement hwParam = Device.ParameterSetProperties.Get<ICompoundElement>(param);                    
                    ushort[] value;
                    if (!ReceiveFromDevice(hwParam.Compound, out value))
                    {
                        // A broken network ends the whole upload, while any other read failure
                        // skips only this entry.
                        if (Status.Error.Is<NetworkBrokenError>())
                        {
                            return;
                        }
                    }
                    else
                    {

                        // The compound's transport value is set, but the compound element itself
                        // is what gets adjusted.
                        hwParam.Compound.TransportValue = value;
                        Device.AdjustProperty(hwParam);
                    }
                }
                else
                {
                    IDeviceProperty deviceParam = Device.ParameterSetProperties.Get<IDeviceProperty>(param);

                    ushort[] value;
                    if(!ReceiveFromDevice(deviceParam, out value))
                    {
                        if (Status.Error.Is<NetworkBrokenError>())
                        {
                            return;
                        }
                    }
                    else
                    {
                        deviceParam.TransportValue = value;
                        Device.AdjustProperty(deviceParam);
                    }
                }                
                // Called after every entry, read or not, while the network is intact, so it can
                // run up to seven times per upload.
                if (!Status.Error.Is<NetworkBrokenError>())
                    Device.InvokeSecuritySettingsUpdated();
            }
        }
    }
}
