using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// No USB or Lan IP Address was configured in settings
    /// </summary>
    public class NoIPAddressError : DeviceActionError
    {
        #region Members

        public override string Text
        {
            // {0} is the device text and {1} the "cannot process" phrase, filled in after
            // FormatNewline.
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgUpdate3200_NoIp4AddressAvailable_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
        #endregion
    }
}
