namespace Siemens.Automation.PMC.Business.Devices.PAC1500.Action
{
    /// <summary>
    /// Checks that the device answers as a PAC1500.
    /// </summary>
    public class Ping : PAC1500DeviceAction
    {
        public Ping(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            IMData deviceIm0Data;
            CheckDeviceType("PAC1500", out deviceIm0Data);
        }
    }
}
