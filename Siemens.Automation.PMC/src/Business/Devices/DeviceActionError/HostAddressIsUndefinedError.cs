/*
 * Returns the undefined-IP-address resource through FormatNewline only, with no string.Format,
 * device name or ActionCannotProcess prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class HostAddressIsUndefinedError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgIPAddressUndefined_CAT_MESSAGE);
            }
        }

        #endregion
    }
}
