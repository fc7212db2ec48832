using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// The device rejected the write on the file system
    /// This error can occur while attempting to write HTML files on the device
    /// </summary>
    public class WriteRejectedError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // The resource text is run through FormatNewline first, then filled with the device
            // text as {0} and the "cannot process" phrase as {1}.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgWriteRejected_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
