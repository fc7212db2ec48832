using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
	/// <summary>
	/// Scans a Network for devices.
	/// </summary>
    public interface IDeviceScanner
    {
        /// <summary>
        /// Scans the network for compatible devices. 
        /// </summary>
        /// <returns>The possible scan results (empty, when there are none).</returns>
        IScanResults ScanNetwork();

        /// <summary>
        /// Scans Network for Devices and returnes found configs
        /// </summary>
        /// <param name="scanTimeout">Time the Scan Window is open</param>
        /// <returns>Scanresults which contain a list of IScanResult descendants! 
        /// These elements are ment to be scanned by corresponding Drivers.</returns>
        IScanResults ScanNetwork(TimeSpan scanTimeout);

        /// <summary>
        /// Cancels the current scanning if it is running.
        /// </summary>
        void CancelScan();
    }
}
