/*
 * Builds the message for Profibus communication with a password-protected device. The resource
 * passes through FormatNewline and receives the device's Text as argument 0 and
 * ActionCannotProcess as argument 1.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class ProfibusCommunicationDoesNotSupportPasswordProtectedDeviceError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgProfibusCommunicationNotSupportedWithPasswordProtectedDevice_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }

        #endregion
    }
}
