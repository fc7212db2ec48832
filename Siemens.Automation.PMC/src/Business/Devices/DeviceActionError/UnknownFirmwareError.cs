using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Update package tries to update his device to another package, than configured.
    /// </summary>
    public class UnknownFirmwareError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // The "cannot process" phrase comes first, followed by the resource text, which is
            // formatted with no arguments.
            get { return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgNotAcceptedFirmware_CAT_MESSAGE); }
        }
        #endregion
    }
}
