/*
 * Returns the S7DOS-not-installed resource through FormatNewline only, with no substitution and no
 * ActionCannotProcess prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class S7DosIsNotInstalledError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return this.DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgS7DosNotInstalled);
            }
        }

        #endregion
    }
}
