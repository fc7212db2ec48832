/*
 * Returns the IP/subnet validation resource through FormatNewline only, with nothing substituted.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class InvalidsubnetorIP : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.IPAddress_subnet_Validation_msg);
            }
        }
    }
}
