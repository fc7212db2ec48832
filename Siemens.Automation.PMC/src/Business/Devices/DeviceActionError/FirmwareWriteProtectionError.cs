using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// FirmwareWriteProtection error for PAC3200.
    /// Used when both physical jumpers for PAC3200 are set to ON and a firmware update is attempted - or a storage settings.xml rewrite is attempted.
    /// </summary>
    public class FirmwareWriteProtectionError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // This resource has no _CAT_MESSAGE suffix, unlike the others, but it is filled with
            // the same two arguments.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgFirmwareWriteProtection), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
