using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// S7Dos is the process behind PAC Communication, to communicate with isense/isys devices via profibus.
    /// </summary>
    public class S7DosError : S7DosErrorBase
    {
        /// <summary>
        /// The Details text comes from S7DosErrorBase; only the message is set here.
        /// </summary>
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgNetworkBroken_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess); }
        }
    }
}
