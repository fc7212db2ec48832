/*
 * Returns the update-mode resource through string.Format with no arguments, without FormatNewline
 * or any prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DeviceIsInUpdateModeError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(Resource.ErrorMsgUpdateInUpdateMode_CAT_MESSAGE);
            }
        }
    }
}
