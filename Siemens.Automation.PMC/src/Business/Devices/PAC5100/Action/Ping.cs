namespace Siemens.Automation.PMC.Business.Devices.PAC5100.Action
{
    /// <summary>
    /// Checks that the device answers with the PAC5100's type.
    /// </summary>
    public class Ping : PAC5100DeviceAction
    {
        public Ping(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            IsSameType();
        }
    }
}
