using System;
using System.Linq;

using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    /// <summary>
    /// Action that pings device to check if the device exists.
    /// </summary>
    public class Ping : CDCDeviceAction, IIM0DataProvider
    {
        #region IIM0DataProvider Members
        /// <summary>
        /// Filled by the type check in Execute, so it holds the device's identification data only
        /// after Execute has run.
        /// </summary>
        IMData m_Im0Data;
        /// <summary>
        /// Explicit implementation: the data is reachable only through the IIM0DataProvider
        /// interface, not through a Ping reference.
        /// </summary>
        IMData IIM0DataProvider.Im0Data
        {
            get
            {
                return m_Im0Data;
            }
        }
        #endregion


        public Ping(Device device, string actionText)
            : base(device, actionText)
        { }

        #region DeviceAction.Execute
        public override void Execute()
        {
            // if the execution fails, it's normal Ok: 
            // If the device is NOT detected it is deleted from project Explorer, 
            // but ERROR is still generated and shown as box. 
            // The option to delete zero devices = 'No devices responding' is present 
            // only after restart of 'Found Devices' from scratch.
            if (!CheckDeviceType("7KN Powercenter 1000", out m_Im0Data))
            {
                // A device that answers but is not of the expected type is treated as a hardware
                // configuration error rather than as missing.
                Status.SetError<WrongHardwareConfigurationError>();
            }
        }
        #endregion
    }
}
