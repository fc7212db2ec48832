/*
 * Supplies the error text for a device action from the RS485-interface-not-available resource
 * message, passed through the action's feedback composer.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class RS485InterfaceIsNotAvailableError : DeviceActionError
    {
        #region Public methods

        /// <summary>
        /// Only Text is overridden here, so Details comes from the DeviceActionError base.
        /// </summary>
        public override string Text
        {
            get
            {
                // Newline formatting is applied, and no arguments are filled in.
                return DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgRS485InterfaceNotAvailable_CAT_MESSAGE);
            }
        }

        #endregion
    }
}
