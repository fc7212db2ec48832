/*
 * Reports that the device does not support two communication modules. The device text and the
 * cannot-process phrase fill the newline-formatted resource template.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Device has not supported two communication modules
    /// </summary>
    public class TwoCommunicationModules : DeviceActionError
    {
        #region Members
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgTwoCommunicationModules_CAT_MESSAGE),DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
