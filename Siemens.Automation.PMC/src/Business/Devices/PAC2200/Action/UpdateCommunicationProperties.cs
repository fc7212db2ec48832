using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
    /// <summary>
    /// This action updates the communication properties of a device (IP address, subnet mask,
    /// gateway, MAC address) by reading the new values from the hardware and storing those
    /// values in the logic layer.
    /// </summary>
    public class UpdateCommunicationProperties : PAC2200DeviceAction
    {
        private string[] mCommParameters = new[] { "IPAddress", "SubnetMask", "Gateway", "MACAddress" };
        
        public UpdateCommunicationProperties(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override void Execute()
        {
            // Each property is read on its own; a failure on one does not stop the rest unless the
            // network is broken.
            foreach (string propName in mCommParameters)
            {
                var prop = Device.ParameterSetProperties.Get<IDeviceProperty>(propName);
                ushort[] newValue;
                if (ReceiveFromDevice(prop, out newValue))
                {
                    prop.TransportValue = newValue;
                    continue;
                }
                // A broken network would make every remaining read fail, so the loop stops early.
                if (Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                    break;
            }
        }
    }
}
