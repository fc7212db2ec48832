/*
 * Joins ActionCannotProcess, a space and the could-not-send-firmware resource, which is formatted
 * with an empty argument array.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CouldNotWriteFWFileToDeviceError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgFwUpdateCouldNotSendFw_CAT_MESSAGE, new object[] { });
            }
        }
    }
}
