using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Interface for listening to device runtime changes
	/// </summary>
	public interface IDeviceProxyListener
	{ 
		/// <summary>
		/// Called on every change of the device's runtime state.
		/// </summary>
		void OnNewRuntimeState(object o,RuntimeStateChangedEventArgs runtimeState);
	}
}
