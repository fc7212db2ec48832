/*
 * Reports an invalid update file. The device text and the cannot-process phrase are inserted into
 * the newline-formatted resource template.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class WrongUpdatePackageError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgInvalidUpdateFile_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
