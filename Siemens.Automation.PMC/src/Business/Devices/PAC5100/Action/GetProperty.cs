namespace Siemens.Automation.PMC.Business.Devices.PAC5100.Action
{
    using Siemens.Automation.PMC.Business.Properties;

    /// <summary>
    /// Reads one property from the device; Result holds its display value, or null when the read
    /// failed. The property of the project is left as it is.
    /// </summary>
    public class GetProperty : PAC5100DeviceAction
    {
        public IDeviceProperty Property { get; set; }

        public object Result { get; private set; }

        public GetProperty(Device device, string actionText) : base(device, actionText) { }

        public override void Execute()
        {
            IDeviceProperty shadow = Property.GetShadow<IDeviceProperty>();
            ushort[] receivedValues;
            if (!ReceiveFromDevice(shadow, out receivedValues))
            {
                return;
            }

            shadow.TransportValue = receivedValues;
            Result = shadow.Value.ToDisplayString();
        }
    }
}
