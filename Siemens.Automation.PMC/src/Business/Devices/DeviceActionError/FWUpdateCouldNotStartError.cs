/*
 * Joins ActionCannotProcess, a space and the could-not-start resource, which is formatted with an
 * empty argument array.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class FWUpdateCouldNotStartError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgFwUpdateCouldNotStart_CAT_MESSAGE, new object[] { });
            }
        }
    }
}
