/*
 * Builds the remote-lock message from the fully qualified resource after FormatNewline, filling
 * argument 0 with the device's Text and argument 1 with ActionCannotProcess.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
   public class ErrorMsgRemoteLockIsActivated : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Siemens.Automation.PMC.Properties.Resource.ErrorMsgRemoteLockIsActivated), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
