using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Wrong TD500 hardware for firmware
    /// This error occurs when trying to update the device firmware from V3.0 - hardware must be updated with the ASF memory card tool before
    /// </summary>
    public class WrongTD500HardwareV3_0Error : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // The message is the "cannot process" phrase plus the resource text. Details below
            // come from a separate resource.
            get { return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + Resource.ErrorMsgTD500FirmwareUpdateFromV30NotPossible_CAT_MESSAGE; }
        }
        #endregion
        #region Members
        public override string Details
        {
            // Fixed resource text; it does not depend on the action or the device.
            get { return Resource.ErrorMsgTD500FirmwareUpdateFromV30NotPossible_CAT_MESSAGEDETAILS; }
        }
        #endregion
    }
}
