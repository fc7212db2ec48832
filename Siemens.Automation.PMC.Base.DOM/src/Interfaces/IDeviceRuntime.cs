using System.Collections.Generic;

using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Interface of the IDeviceRuntime implementations
	/// </summary>
	public interface IDeviceRuntime : IRuntimeBase
	{
		/// <summary>
		/// Gets/sets the IDeviceConfig for this IDeviceRuntime
		/// </summary>
		IDeviceConfig Configuration { get; set; }
		/// <summary>
		/// Is this device active in simulation?
		/// </summary>
		bool Active { get; set; }
		/// <summary>
		/// Can this device be downloaded?
		/// </summary>
		bool CanDownload { get; }
		/// <summary>
		/// Starts the download session
		/// </summary>
		void DownloadStart();
		/// <summary>
		/// Ends the download session
		/// </summary>
		void DownloadEnd();
		/// <summary>
		/// Apply the given configuration before the new IDeviceConfig is applied
		/// </summary>
		/// <param name="config">the configuration</param>
		void PreUpdateConfiguration(IDeviceConfig config);
		/// <summary>
		/// Apply the given configuration
		/// </summary>
		/// <param name="config">the configuration</param>
		void UpdateConfiguration(IDeviceConfig config);
		/// <summary>
		/// The associated measuring point runtimes
		/// </summary>
		IDictionary<int, IMeasuringPointRuntime> RuntimeMeasuringPoints { get; }
		/// <summary>
		/// Retrieve the commands at the device. This may be a blocking (network) call.
		/// </summary>
		/// <returns>The commands. </returns>
		List<DeviceCommand> GetCommands(System.Globalization.CultureInfo ci);
		/// <summary>
		/// Executes a command at the device
		/// </summary>
		/// <param name="commandID">Identifies the command</param>
		bool ExecuteCommand(int commandID);	
		/// <summary>
		/// Retrieves the state of the device. This may be a blocking (network) call.
		/// </summary>
		/// <returns>The states. </returns>
		List<DeviceState> GetStates(System.Globalization.CultureInfo ci);
		/// <summary>
		/// Removes all device relevant data from download directory and from device itself.
		/// </summary>
		void RemoveAllDeviceEntities();
		/// <summary>
		/// Repost device messages
		/// </summary>
		void ResendActualMessages();
	}
}
