/*
 * Returns the invalid-Profibus-address resource through FormatNewline only, with no substitution
 * and no ActionCannotProcess prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class ProfibusAddressIsNotValidError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return this.DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgProfibusAddressNotValid);
            }
        }

        #endregion
    }
}
