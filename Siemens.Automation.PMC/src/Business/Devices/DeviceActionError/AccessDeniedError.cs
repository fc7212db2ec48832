/*
 * Reports that the device refused access. The headline is only the shared cannot-process phrase,
 * and the details come from a fixed resource string instead of the base communication details. The
 * error maps to the AccessDenied call state.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Device denied the access
    /// </summary>
    public class AccessDeniedError : ModbusRelatedDeviceActionError
    {
        public override string Text
        {
            get { return DeviceAction.FeedbackComposer.ActionCannotProcess; }
        }

        public override string Details
        {
            get { return Resource.ErrorMsgDevicesAccessDenied_CAT_MESSAGEDETAILS; }
        }

        public override CallStateEnum CallStateEquivalent
        {
            get{return CallStateEnum.AccessDenied;}
        }
    }
}
