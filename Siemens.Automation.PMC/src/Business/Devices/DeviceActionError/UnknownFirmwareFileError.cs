using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// To update the device, there must be an start image and a firmware. Both must fit together
    ///
    /// This error is given, when a firmware can not be calculated to belong to the configured update package.
    /// </summary>
    public class UnknownFirmwareFileError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            // Formatting with no arguments leaves the text unchanged, but throws if the resource
            // contains braces.
            get { return DeviceAction.FeedbackComposer.ActionCannotProcess + " " + string.Format(Resource.ErrorMsgUnknownFirmwareFile_CAT_MESSAGE); }
        }
        #endregion
    }
}
