/*
 * Reports that corrupted data arrived from the device and maps this to the CorruptedDataReceived
 * call state. The device text and the cannot-process phrase fill the newline-formatted resource
 * template.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Corrupted data received
    /// </summary>
    public class CorruptedDataReceivedError : ModbusRelatedDeviceActionError
    {
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgCorruptedDataReceived_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }

        public override CallStateEnum CallStateEquivalent
        {
            get{return CallStateEnum.CorruptedDataReceived;}
        }
    }
}
