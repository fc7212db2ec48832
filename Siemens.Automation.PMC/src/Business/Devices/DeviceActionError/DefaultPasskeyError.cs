/*
 * Builds the default-passkey message from an inline English literal instead of a resource. The
 * literal is passed through FormatNewline and given the device's Text and ActionCannotProcess as
 * format arguments.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    class DefaultPasskeyError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline("Please change the default passkey"), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
