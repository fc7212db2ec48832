/*
 * Joins ActionCannotProcess, a space and the could-not-finish resource, which is formatted with an
 * empty argument array.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class FWUpdateCouldNotFinishError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgFwUpdateCouldNotFinish_CAT_MESSAGE, new object[] { });
            }
        }
    }
}
