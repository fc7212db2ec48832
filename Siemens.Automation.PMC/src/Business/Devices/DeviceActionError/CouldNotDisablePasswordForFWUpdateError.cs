/*
 * Returns the password-disable failure text after FormatNewline; string.Format gets no arguments,
 * so the text is used as a format string without substitution.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CouldNotDisablePasswordForFWUpdateError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgFwUpdateDisablePasswordFailed_CAT_MESSAGE));
            }
        }
    }
}
