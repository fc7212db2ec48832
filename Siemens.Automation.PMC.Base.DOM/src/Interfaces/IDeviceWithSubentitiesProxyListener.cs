using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Interface for listening to messages from devices with attached modules, cpu's, ihmi etc.
	/// </summary>
	public interface IDeviceWithSubentitiesProxyListener : IDeviceProxyListener
	{ 
		/// <summary>
		/// Reports the most significant message among a device's subentities, such as modules or
		/// CPUs.
		/// </summary>
		void OnNewMostSignificantMessageForSubentities(object o, MessageRuntimeChangedEventArgs message);
	}
}
