using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Not allowed to open TFTP port
    /// Firewall is blocking connection or user rights are missing
    /// </summary>
    public class NotAllowedToOpenTftpPortError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // The message is formatted for newlines, then filled with the device text and the
            // "cannot process" phrase.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgUpdate3200_NotAllowedToOpenTftpPort_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
