using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Defines possible states for object communication
	/// </summary>
	[Obsolete]
	public enum DeviceOnlineStateEnum {
		/// <summary>
		/// device is disconnected
		/// </summary>
		disconnected,

		/// <summary>
		/// device is connected 
		/// </summary>
		connected,

		// the names the drivers (026) and the Powerconfig presenters (031) read the state by
		Undefined,
		Offline = disconnected,
		Off = disconnected,
		Online = connected,
		Connected = connected,
		RegularConnection = connected
	};
}
