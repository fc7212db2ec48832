/*
 * Yields the backward-firmware-update message as ActionCannotProcess, one space, then the resource
 * text formatted with an empty argument array, so only brace escapes in it change.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class BackwardFirmwareUpdateError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgBackwardFirmwareUpdate_CAT_MESSAGE, new object[] { });
            }
        }
    }
}
