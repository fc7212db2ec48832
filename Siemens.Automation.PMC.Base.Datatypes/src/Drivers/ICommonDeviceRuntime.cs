using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers {
	/// <summary>
	/// Interface providing GemDriver Base for monitoring Device connection status.
	/// </summary>
	public interface IConnectable {
		/// <summary>
		/// True if device is connected.
		/// </summary>
		bool IsConnected { get; }

		/// <summary>
		/// Eventhandler raised if connection state of device changes.
		/// </summary>
		event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChangedEvent;
	}


	/// <summary>
	/// Interface providing GEM driver base CommunicationManager for connection handling..
	/// </summary>
	public interface IDeviceRuntime : System.IDisposable {

		#region Connection Members

		/// <summary>
		/// Reference to a ConnectionHandler
		/// </summary>
		IConnectable Connection { get; }
		/// <summary>
		/// Flag signaling if Device is connected
		/// </summary>
		bool IsConnectionActive { set; get; }

		#endregion Connection Members	

		#region Slot1Module Members
		/// <summary>
		/// Presence check for the slot 1 module whose type the Slot1ModuleType property reports.
		/// </summary>
		bool IsSlot1ModulePresent();

		/// <summary>
		/// Returns Slot1 Module type
		/// </summary>
		Slot1ModuleType Slot1ModuleType { get; }

		#endregion

	}
}
