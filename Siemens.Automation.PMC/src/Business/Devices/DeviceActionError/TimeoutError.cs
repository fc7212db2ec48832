/*
 * Reports a communication timeout with the device. The newline-formatted template receives the
 * device text and the cannot-process phrase, and the error maps to the Timeout call state.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Communication timeout
    /// </summary>
    public class TimeoutError : ModbusRelatedDeviceActionError
    {
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgCommunicationTimeout_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }

        public override CallStateEnum CallStateEquivalent
        {
            get{return CallStateEnum.Timeout;}
        }
    }
}
