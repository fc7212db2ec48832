using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Password has been rejected.
    /// This error occurs when loading the device web page. When the new password is already used by an old session, this error occurs.
    /// The devices internally stores only one active connection.
    /// </summary>
    public class PasswordRejectedError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // Unlike most errors, {1} here is the action's own text and not the "cannot process"
            // phrase.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgPasswordRejected_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.Text); }
        }
        #endregion
    }
}
