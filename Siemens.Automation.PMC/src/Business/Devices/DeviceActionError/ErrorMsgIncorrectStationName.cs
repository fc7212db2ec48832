/*
 * Composes the incorrect-station-name message from the resource after FormatNewline, with the
 * device's Text and ActionCannotProcess as arguments 0 and 1.
 */
using Siemens.Automation.PMC.Properties;
namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class ErrorMsgIncorrectStationName : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgIncorrectStationName), DeviceAction.Device.Text, DeviceAction.FeedbackComposer.ActionCannotProcess);
            }
        }
    }
}
