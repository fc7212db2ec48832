/*
 * Composes the V1 DIDO firmware-update refusal from the resource after FormatNewline, with the
 * device's Text and ActionCannotProcess as arguments 0 and 1.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class FirmwareUpdateV1DIDOError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgFirmwareUpdateNotAllowedV1DIDO), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
