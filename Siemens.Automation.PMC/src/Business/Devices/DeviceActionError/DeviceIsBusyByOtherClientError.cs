/*
 * Composes the busy-by-other-client message from the resource after FormatNewline, filling
 * argument 0 with the device's Text and argument 1 with ActionCannotProcess.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DeviceIsBusyByOtherClientError : DeviceActionError
    {
        public override string Text 
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgDeviceIsBusyByOtherClient_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
