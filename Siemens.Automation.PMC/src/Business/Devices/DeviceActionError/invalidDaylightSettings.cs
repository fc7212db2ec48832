/*
 * Returns the invalid-daylight-settings resource through FormatNewline only, with no substitution
 * and no prefix.
 */
using Siemens.Automation.PMC.Properties;
namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class invalidDaylightSettings : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgInvalidDaylightSettings_CAT_MESSAGE);
            }
        }
    }
}
