/*
 * Gives ActionCannotProcess, a space, and the password-protected resource formatted with an empty
 * argument array, so nothing is substituted.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DevicePwProtectedCannoutUpdateFWError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return this.DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgDevicePwProtectedCannotUpdateFw_CAT_MESSAGE, new object[]{});
            }
        }
    }
}
