/*
 * Splits a not-connected failure across the two strings. Text is only the composer's
 * ActionCannotProcess, and Details returns the not-connected resource unformatted, so the device
 * name appears in neither.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DeviceNotConnectedError : DeviceActionError
    {
        #region Public properties

        public override string Text
        {
            get
            {
                return DeviceAction.FeedbackComposer.ActionCannotProcess;
            }
        }

        public override string Details
        {
            get
            {
                return Resource.ErrorMsgDeviceIsNotConnected_CAT_MESSAGEDETAILS;
            }
        }

        #endregion
    }
}
