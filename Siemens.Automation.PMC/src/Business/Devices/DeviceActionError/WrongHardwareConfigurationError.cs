using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Wrong hardware configuration
    /// This error occurs when configured hardware differs from the online hardware
    /// </summary>
    public class WrongHardwareConfigurationError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // The device text is inserted as {0} and the action text as {1} of the resource
            // format.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgWrongHardwareConfiguration_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }

        public override string Details
        {
            // An empty string is passed as the argument to the wrong-online-configuration details.
            get { return DeviceAction.FeedbackComposer.GetWrongOnlineConfig(""); }
        }
        #endregion
    }
}
