/*
 * Progress message saying communication has started. Unlike the failure errors, it fills the
 * template with the processing phrase rather than the cannot-process one, and it keeps the base
 * communication details.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Communication initiated - Shows that communication has been started
    /// </summary>
    public class InitiatedError : DeviceActionError
    {
        public override string Text
        {
            get { return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgCommunicationInitiated_CAT_MESSAGE), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionProcessing); }
        }
    }
}
