using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// A device which implements this interface returns <see cref="PCInterfacePortData"/> with all informations 
    /// needed to connect to device.
    /// </summary>
    public interface IPortAccess
    {
        /// <summary>
        /// Returns the data needed to connect through each port.
        /// </summary>
        List<PCInterfacePortData> GetPorts();

        /// <summary>
        /// Returns the port names only.
        /// </summary>
        string[] GetPortNames();
    }
}
