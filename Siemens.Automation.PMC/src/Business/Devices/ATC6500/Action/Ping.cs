using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    /// <summary>
    /// Checks that the device answers with the ATC6500's order ID, as the ATC6300's ping does.
    /// </summary>
    public class Ping : ATC6500DeviceAction
    {
        public Ping(Device device, string actionText) : base(device, actionText)
        {
        }

        public override void Execute()
        {
            var imData = GetDeviceIM0Data();
            if (imData.CallState != CallStateEnum.Finished)
            {
                Status.SetError<NetworkBrokenError>();
            }
            else if (imData.OrderID != DeviceOrderID)
            {
                Status.SetError<DeviceChangedError>();
            }
        }
    }
}
