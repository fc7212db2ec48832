/*
 * Returns the energy-counter reset failure text after FormatNewline and string.Format with no
 * arguments; there is no ActionCannotProcess prefix and no device name.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class CouldNotResetEnergyCounterError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgResetEnergyCounterFailed_CAT_MESSAGE), new object[] { });
            }
        }
    }
}
