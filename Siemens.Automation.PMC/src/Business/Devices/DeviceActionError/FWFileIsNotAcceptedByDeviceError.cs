/*
 * Joins ActionCannotProcess, a space and the firmware-not-accepted resource, which is formatted
 * with an empty argument array.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class FWFileIsNotAcceptedByDeviceError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgFwUpdateFwIsNotAcceptedByDevice_CAT_MESSAGE, new object[] { });
            }
        }
    }
}
