/*
 * Builds the license-already-applied message. The resource passes through FormatNewline, then gets
 * the device's Text as argument 0 and ActionCannotProcess as argument 1.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class ErrorLicenseAlreadyApplied : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgLicenseAlreadyUpdated_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
