/*
 * Builds both strings of the access-protection re-enable failure from resources passed through
 * FormatNewline; only Details takes an argument.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CouldNotReenableAccessProtectionError : DeviceActionError
    {

        #region Public properties

        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE));
            }
        }

        public override string Details
        {
            get
            {
                // Argument 0 is the owning action's Text, so the details can name the action being
                // run.
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGEDETAILS),DeviceAction.Text);
            }
        }

        #endregion
    }
}
