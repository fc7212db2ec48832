/*
 * Returns the multiple-connections resource through string.Format with no arguments. It uses no
 * FormatNewline, no device name and no ActionCannotProcess prefix.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200.Action;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class DeviceHasMultipleConnectionError : DeviceActionError
    {
        public override string Text
        {
            get
            {
                return string.Format(Resource.ErrorMsgDeviceHasMultipleConnections_CAT_MESSAGE);
            }
        }
    }
}
