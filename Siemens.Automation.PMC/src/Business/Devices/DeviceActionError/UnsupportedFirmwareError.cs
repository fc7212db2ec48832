/*
 * Returns the unsupported-firmware resource through string.Format with no arguments; the action,
 * its device and the composer are not used.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    class UnsupportedFirmwareError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(Resource.ErrorMsgUnsupportedFirmware);
            }
        }
    }
}
