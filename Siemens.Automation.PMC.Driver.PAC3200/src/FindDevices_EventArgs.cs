using System;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Carries the result and status of a device search to its event handlers.
    /// </summary>
    public class FindDevices_EventArgs : EventArgs
    {
        /// <summary>
        /// Read-only access to the devices found on ethernet.
        /// </summary>
        public readonly PAC3200BootConfigInfo[] DevicesFoundOnEthernet;

        /// <summary>
        /// Read-only access to the status of the search algorithm. Because this is a blocking function this data
        /// can only be polled by 2 other threads.
        /// </summary>
        public readonly IPlessStateEnum State;
        
        /// <summary>
        /// The array is stored without being copied, so the caller must not change it afterwards.
        /// </summary>
        public FindDevices_EventArgs(IPlessStateEnum state, PAC3200BootConfigInfo[] bootInfos)
        {
            State = state;
            DevicesFoundOnEthernet = bootInfos;
        }

    }
}
