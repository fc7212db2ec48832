/*
 * A flag set of switching device types in which each type is its own bit, from 0x0001 to 0x0800,
 * so types can be ORed together.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	/// <summary>
	/// Must be same values as in PMC Enum SwitchingDeviceTypeEnumPMCEnum
	/// </summary>
	[Flags]
	public enum SwitchingDeviceTypeEnum
	{
		/// <summary>
		/// Zero sets no bit, so HasFlag(Undefined) returns true for any value.
		/// </summary>
		Undefined       = 0x0000,
		Disconnector    = 0x0001,
		LoadSwitch      = 0x0002,
		SwitchDisconnector = 0x0004,
		CircuitBreaker  = 0x0008,
		NonAutomaticCircuitBreaker = 0x0010,
		MiniatureCircuitBreaker    = 0x0020,
		GroundLeakageCircuitBreaker = 0X0040,
		SafetySwitch = 0x0080,
		FuseDisconnector = 0x0100,
		FuseSwitch = 0x0200,
		FuseSwitchDisconnector = 0x0400,
		SwitchDisconnectorWithFuse = 0x0800	 
	}
}
