/*
 * Composes the PAC3100 bootloader-mode message by running the resource through FormatNewline and
 * filling argument 0 with the device's Text and argument 1 with ActionCannotProcess.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class BootloaderModePac3100Error : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgBootloaderModePac3100_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
