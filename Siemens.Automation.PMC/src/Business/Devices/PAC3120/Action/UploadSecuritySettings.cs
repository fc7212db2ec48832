/*
 * Reads four security settings from a PAC3120 into the device's parameter set, in a fixed order.
 * For each name, it looks up the property, receives its raw register values, stores them as
 * TransportValue and lets the device adjust the property. The hardware write-protection entry is a
 * compound element, so its inner Compound is addressed instead. A network-broken error stops the
 * loop; any other failed read only skips that entry. Each entry that ends without a network error
 * raises the settings-updated notification, so listeners can be notified up to four times.
 */
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    using System;
    using Business;
    using Business.Properties;

    /// <summary>
    /// Class to read the security settings of PAC3120
    /// </summary>
    public class UploadSecuritySettings : PAC3120DeviceAction
    {
        /// <summary>
        /// These names are used verbatim as parameter-set keys and must match them exactly.
        /// </summary>
        private readonly string[] m_SecurityPropertiesToBeRead = {"CommunicationPassword", "HarwareWriteProtection", "DisplayProtection", "PasswordProtection"};

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="device"></param>
        /// <param name="actionText">Text that will be shown on the GUI.</param>
        public UploadSecuritySettings(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// Execute the DeviceAction.
        /// </summary>
        public override void Execute()
        {
            foreach (var entry in m_SecurityPropertiesToBeRead)
            {
                if (entry == "HarwareWriteProtection")
                {
                    var compoundProperty = Device.ParameterSetProperties.Get<ICompoundElement>(entry);
                    ushort[] receiveData;

                    if (!ReceiveFromDevice((IAddress)compoundProperty.Compound, out receiveData))
                    {
                        // Returning ends the remaining reads and skips the update notification for
                        // this entry.
                        if (Status.Error.Is<DeviceActionError.NetworkBrokenError>()) { return; }
                    }
                    else
                    {
                        compoundProperty.Compound.TransportValue = receiveData;
                        Device.AdjustProperty(compoundProperty);
                    }
                }
                else
                {
                    var property = Device.ParameterSetProperties.Get<IDeviceProperty>(entry);
                    ushort[] receiveData;

                    if (!ReceiveFromDevice((IAddress)property, out receiveData))
                    {
                        if (Status.Error.Is<DeviceActionError.NetworkBrokenError>()) { return; }
                    }
                    else
                    {
                        property.TransportValue = receiveData;
                        Device.AdjustProperty(property);
                    }
                }
                
                // This check is inside the loop, so the notification fires once per entry that did
                // not end with a network error.
                if (!Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                {
                    Device.InvokeSecuritySettingsUpdated();
                }
            }
        }


    }
}
