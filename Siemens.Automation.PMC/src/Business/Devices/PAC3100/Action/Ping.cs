namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    /// <summary>
    /// Checks that the device answers as a PAC3100.
    /// </summary>
    public class Ping : PAC3100DeviceAction
    {
        public Ping(Device device, string text) : base(device, text)
        {
        }

        public override bool CheckPasswordRequirement()
        {
            return true;
        }

        public override void Execute()
        {
            IMData deviceIm0Data;
            CheckDeviceType("PAC3100", out deviceIm0Data);
        }
    }
}
