/*
 * Gives ActionCannotProcess, a space, and the reset-after-update resource formatted with an empty
 * argument array, so no placeholder is filled.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CouldNotResetDeviceAfterFWUpdateError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgCouldNotResetDeviceAfterFwUpdate_CAT_MESSAGE, new object[] { });
            }
        }
    }
}
