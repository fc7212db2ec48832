namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Action
{
    /// <summary>
    /// Checks that the device answers as a PAC1600.
    /// </summary>
    public class Ping : PAC1600DeviceAction
    {
        public Ping(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            IMData deviceIm0Data;
            CheckDeviceType("PAC1600", out deviceIm0Data);
        }
    }
}
