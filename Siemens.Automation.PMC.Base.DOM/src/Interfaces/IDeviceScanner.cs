using System;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Interface for device scanners.
	/// </summary>
	/// <remarks>
	/// The interface allows scanning for new devices in the network.
	/// </remarks>
	public interface IDeviceScanner
	{
		/// <summary>
		/// Scans the network for new devices with predefined timeout.
		/// </summary>
		/// <returns>A collection of IScanResult</returns>
		/// <remarks>Does not displar structur onf components which are subordinated.
		/// also the graphical representation of the device devided onto hmimodule, selfhmi, cpu and sccp 
		/// require multiple result sets</remarks>
		IScanResults ScanNetwork();

		/// <summary>
		/// Scans the network for new devices with given timeout.
		/// </summary>
		/// <param name="scanTimeout">Delay in ms to scan network</param>
		/// <returns>A collection of IScanResult</returns>
		/// <remarks>Does not displar structur onf components which are subordinated.
		/// also the graphical representation of the device devided onto hmimodule, selfhmi, cpu and sccp 
		/// require multiple result sets</remarks>
		IScanResults ScanNetwork(TimeSpan scanTimeout);

		/// <summary>
		/// Cancels the scan process.
		/// </summary>
		void CancelScan();
	}
}
