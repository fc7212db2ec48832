/*
 * Reports an MLFB that is not accepted. The message is the cannot-process phrase, a space, then
 * the resource text, with no device name.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class UnknownMlfbError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            get { return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgNotAcceptedMlfb_CAT_MESSAGE); }
        }
        #endregion
    }
}
