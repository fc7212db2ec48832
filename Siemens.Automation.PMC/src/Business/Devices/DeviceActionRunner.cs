/*
 * Runs a command action on a device, then reports that device's stopped-by-user and success flags
 * through the IDeviceActionRunner interface.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class DeviceActionRunner : IDeviceActionRunner
    {
        /// <summary>
        /// Set by CmdDeviceAction and read by both flag getters, so the getters only work after a
        /// command has run.
        /// </summary>
        private Device m_Device;

        bool IDeviceActionRunner.CmdDeviceActionStoppedByUser
        {
            get { return m_Device.CmdDeviceActionStoppedByUser; }
        }

        bool IDeviceActionRunner.CmdDeviceActionSucceed
        {
            get { return m_Device.CmdDeviceActionSucceed; }
        }

        bool IDeviceActionRunner.CmdDeviceAction(Device device, Command command, Action<DeviceAction> initDeviceAction)
        {
            m_Device = device;
            return device.CmdDeviceAction(command, initDeviceAction);
        }
    }
}
