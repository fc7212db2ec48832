/*
 * Returns the bootloader-mode update resource through string.Format with no arguments, without
 * FormatNewline or any prefix.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DeviceIsInBootloaderModeError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(Resource.ErrorMsgUpdateInBootloaderMode_CAT_MESSAGE);
            }
        }
    }
}
