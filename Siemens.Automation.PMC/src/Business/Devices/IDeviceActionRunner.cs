/*
 * Runs a command on a device, optionally letting the caller initialise the action first, and
 * reports success or cancellation by the user.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IDeviceActionRunner
    {
        bool CmdDeviceActionStoppedByUser { get; }
        bool CmdDeviceActionSucceed { get; }
        bool CmdDeviceAction(Device device, Command command,
            System.Action<DeviceAction> initDeviceAction = null);
    }
}
