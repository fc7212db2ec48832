/*
 * Builds the firmware-update initialization error. The resource goes through FormatNewline and
 * then takes the device's Text as argument 0 and ActionCannotProcess as argument 1.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200.Action;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class FirmwareUpdateInitializeError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgFirmwareUpdateInitializeText), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
