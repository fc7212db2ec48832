/*
 * Builds the write-protection failure message from the resource after FormatNewline, with the
 * device's Text as format argument 0 and ActionCannotProcess as argument 1.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CannotSetFWWriteProtectionError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgCannotSetWriteProtection_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
