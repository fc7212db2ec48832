/*
 * Builds the firmware-update transfer error. The resource goes through FormatNewline and then
 * takes the device's Text as argument 0 and ActionCannotProcess as argument 1.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class FirmwareUpdateTransferError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgFirmwareUpdateTransferText), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
