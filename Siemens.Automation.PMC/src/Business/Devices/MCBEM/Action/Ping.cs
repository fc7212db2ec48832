using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM.Action
{
    /// <summary>
    /// Checks that the device answers with an order number of the set's variant list.
    /// </summary>
    public class Ping : MCBEMDeviceAction
    {
        public Ping(Device device, string text) : base(device, text)
        {
        }

        public override void Execute()
        {
            IMData im0Data = GetDeviceIM0Data();
            if (im0Data.CallState != CallStateEnum.Finished || Device.ParameterSet.GetDropDownCollection("VariantList").FindItemByValueMember(im0Data.OrderID) == null)
            {
                Status.SetError<DeviceChangedError>();
            }
        }
    }
}
