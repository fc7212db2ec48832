/*
 * Returns the Step 7 interface-unavailable resource through FormatNewline only, with nothing
 * substituted and no prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class Step7InterfaceIsNotAvailableError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgStep7InterfaceNotAvailable);
            }
        }

        #endregion
    }
}
