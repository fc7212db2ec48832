using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    /// <summary>
    /// The message log of an end device behind the CDC (AUXCOM, MCBAFDDEM, SMARTFUSE, MCBEM), read through the CDC as the CDC
    /// reads its own, with the end devices' check: the I&amp;M 0 order number is one of the device's variants.
    /// </summary>
    public class ReadEndDeviceMessageLog : ReadMessageLog
    {
        public ReadEndDeviceMessageLog(Device device, string actionText)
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
