/*
 * Builds the hardware/software issue message. The resource passes through FormatNewline, then
 * receives the device's Text as argument 0 and ActionCannotProcess as argument 1.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    class DeviceHwSwError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgDeviceHwSwIssue_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
