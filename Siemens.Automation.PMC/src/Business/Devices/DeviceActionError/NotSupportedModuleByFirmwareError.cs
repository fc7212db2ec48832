using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Not supported module by firmware
    /// This error occurs if the update package does not support the module
    /// </summary>
    public class NotSupportedModuleByFirmwareError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // {0} is the device text and {1} the "cannot process" phrase.
            get { return  string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgNotSupportedModulByThisFirmware_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
