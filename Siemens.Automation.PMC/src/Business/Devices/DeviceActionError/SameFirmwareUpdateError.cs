/*
 * Gives ActionCannotProcess, a space, and the same-firmware resource formatted with an empty
 * argument array, so no placeholder is filled.
 */
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Business.Devices.PAC4200;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    class SameFirmwareUpdateError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgSameFirmwareUpdate_CAT_MESSAGE, new object[] { });
            }
        }
    }
}
