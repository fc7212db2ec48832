#region Using Directives

using System;

#endregion

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// defines the mode in which the device communicates
	/// </summary>
	public enum DeviceDemoModeEnum {

		/// <summary>
		/// Demo Mode off
		/// </summary>
		Off = 0,

		/// <summary>
		/// Random Mode
		/// </summary>
		Random = 1,

		/// <summary>
		/// Sine Mode
		/// </summary>
		Sine = 2,
		Demo = 3,
	};

}
