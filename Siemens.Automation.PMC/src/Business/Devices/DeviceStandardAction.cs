/*
 * Device action that adds nothing to DeviceAction; the constructor passes the device and text
 * straight through.
 */
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class DeviceStandardAction : DeviceAction
    {
        public DeviceStandardAction(Device device, string text) : base(device, text)
        {
        }
    }
}
