using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    /// <summary>
    /// The MCBAFDDEM's message log, read through the CDC as the CDC reads its own, with the MCBAFDDEM's device check.
    /// </summary>
    public class ReadMessageLog : CDC.Action.ReadMessageLog
    {
        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override bool DeviceValidation()
        {
            IMData im0 = GetDeviceIM0Data();
            Properties.DropDownCollection variantListList = Device.ParameterSet.GetDropDownCollection("VariantList");

            if (im0.CallState == CallStateEnum.Finished &&
                variantListList.FindItemByValueMember(im0.OrderID) != null)
            {
                return true;
            }

            Status.SetError<DeviceChangedError>();
            return false;
        }
    }
}
