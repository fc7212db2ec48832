/*
 * Reports a Profinet module IP collision. Text is the resource after FormatNewline, and Details
 * wraps that same Text in a second resource.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DeviceModuleIPCollisionError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgDeviceProfinetModuleIpCollision_CAT_MESSAGE);
            }
        }

        public override string Details
        {
            get
            {
                // Details embeds the already formatted Text as argument 0.
                return string.Format(Resource.DetatilsDeviceProfinetModuleIpCannotBeVerified_CAT, this.Text);
            }
        }
    }
}
