/*
 * Reports that the device rejected the request, using the rejection template filled with the
 * device text and the cannot-process phrase.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Communication rejected by device - Shows that communication has been rejected by device
    /// </summary>
    public class ModbusExceptionError : ModbusRelatedDeviceActionError
    {
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgCommunicationRejected_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }

        public override CallStateEnum CallStateEquivalent
        {
            // This maps the error back to the ModbusException call state, so code holding only the
            // error can recover the protocol outcome.
            get{return CallStateEnum.ModbusException;}
        }
    }
}
