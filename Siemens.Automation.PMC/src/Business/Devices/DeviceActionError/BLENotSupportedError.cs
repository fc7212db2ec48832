/*
 * Builds the BLE-not-supported message. The resource text goes through
 * FeedbackComposer.FormatNewline, then gets the device's Text as argument 0 and
 * ActionCannotProcess as argument 1.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    class BLENotSupportedError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgBLENotSupportedByTheDevice), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
