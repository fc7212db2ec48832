/*
 * Reports a broken network connection during a device action. The newline-formatted template
 * receives the device text and the cannot-process phrase, and the error maps to the NetworkBroken
 * call state.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Network Broken
    /// </summary>
    public class NetworkBrokenError : ModbusRelatedDeviceActionError
    {
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgNetworkBroken_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }

        public override CallStateEnum CallStateEquivalent
        {
            get{return CallStateEnum.NetworkBroken;}
        }
    }
}
