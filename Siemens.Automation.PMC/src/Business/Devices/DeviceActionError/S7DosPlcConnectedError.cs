/*
 * Reports that the PROFIBUS address cannot be changed. The template is formatted without
 * arguments, so no device text is included.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class S7DosPlcConnectedError : S7DosErrorBase
    {
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgProfibusAddressCannotBeChanged_CAT_MESSAGE)); }
        }
    }
}
