/*
 * Holds a settable pair of device runtime and device configuration for a device action.
 */
using Siemens.Automation.PMC.Base.Datatypes.Drivers;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    public interface IDeviceActionContext
    {
        IDeviceRuntime DeviceRuntime { get; set; }

        IDeviceConfig DeviceConfig { get; set; }
    }
}
