/*
 * Returns the reset-not-allowed resource after FormatNewline and string.Format with no arguments,
 * without device name or prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    class ResettingEnergyCounterIsNotAllowedError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(DeviceAction.FeedbackComposer.FormatNewline(Resource.ErrorMsgNoResetEnergyCounter_CAT_MESSAGE), new object[] { });
            }
        }
    }
}
