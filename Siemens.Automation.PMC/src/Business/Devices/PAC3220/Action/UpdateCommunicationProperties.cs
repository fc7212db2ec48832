/*
 * Refreshes the device's IP address, subnet mask, gateway and MAC address properties by reading
 * each one from the device in turn. Each successful read is stored into the property's
 * TransportValue. A failed read leaves that property unchanged and the loop goes on to the next
 * name. The one exception is a NetworkBrokenError in the status, which ends the loop and skips the
 * remaining names.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Annotations;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class UpdateCommunicationProperties : PAC3220DeviceAction
    {
        /// <summary>
        /// Order matters only for which properties still get refreshed when a broken network stops
        /// the loop early.
        /// </summary>
        string[] mCommParameters =
         {
             "IPAddress",
             "SubnetMask",
             "Gateway",
             "MACAddress"
         };

        public UpdateCommunicationProperties(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            foreach (var communicationPropertyName in mCommParameters)
            {
                var property = Device.ParameterSetProperties.Get<IDeviceProperty>(communicationPropertyName);

                ushort[] recData;
                if (ReceiveFromDevice(property, out recData))
                {
                    property.TransportValue = recData;
                }
                else
                {
                    // A failure of any other kind leaves Status holding its error but lets the
                    // remaining reads go ahead.
                    if (Status.Error.Is<NetworkBrokenError>())
                    {
                        break;
                    }
                }
            }
        }
    }
}
