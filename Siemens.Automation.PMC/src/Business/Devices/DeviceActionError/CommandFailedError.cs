/*
 * Reports a failed command with only the composer's ActionCannotProcess text, with no resource
 * message and no device name; Details is left to the base class.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CommandFailedError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess;
            }
        }
    }
}
