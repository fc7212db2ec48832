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
		connected
	};
}
