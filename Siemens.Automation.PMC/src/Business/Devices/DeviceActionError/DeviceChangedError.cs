using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{   
    /// <summary>
    /// Device in the project does not fit with the device online
    /// </summary>
    internal class DeviceChangedError : DeviceActionError
    {
        #region Members

        /// <summary>
        /// {0} is the device text and {1} the "cannot process" phrase, filled in after
        /// FormatNewline.
        /// </summary>
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgDeviceChanged_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
