/*
 * Builds the invalid-IP message from the resource after FormatNewline. The device's Text is format
 * argument 0 and ActionCannotProcess is argument 1.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class InvalidIPAddressError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgInvalidIPWithPropertyName), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
