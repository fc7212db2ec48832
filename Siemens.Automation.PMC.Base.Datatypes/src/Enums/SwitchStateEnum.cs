using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	/// <summary>
	/// Must be same as in PMCRuntime library PMCRuntime.h TSNSwitchState enum
	/// </summary>
	[Flags]
	public enum SwitchStateEnum
	{
		Undefined     = 0x00000000,
		Offline       = 0x00000001,
		Invalid       = 0x00000002,
		/// <summary>
		/// Each state is one bit, so states combine. For example, Open plus TransactionStateToClose
		/// is 0x84.
		/// </summary>
		Open          = 0x00000004,
		Closed        = 0x00000008,
		Trip		  = 0x00000010,
		Frame         = 0x00000020,
		// Dummy-Status indicates if the switch is switching to one state at the moment
		TransactionStateToOpen = 0x00000040,
		TransactionStateToClose = 0x00000080,
		INTERMEDIATE = 0x00000100
	}
}
