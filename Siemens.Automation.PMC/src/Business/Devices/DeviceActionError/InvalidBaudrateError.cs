/*
 * Returns the unsupported-baudrate resource through FormatNewline only; no arguments are
 * substituted and no prefix is added.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Action;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class InvalidBaudrateError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgBaudrateNotSupported);
            }
        }
    }
}
