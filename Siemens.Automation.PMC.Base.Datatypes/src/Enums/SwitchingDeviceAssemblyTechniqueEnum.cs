using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	/// <summary>
	/// Must be same values as in PMC Enum SwitchingDeviceAssemblyTechniqueEnumPMCEnum
	/// </summary>
	[Flags]
	public enum SwitchingDeviceAssemblyTechniqueEnum
	{
		Undefined = 0,
		/// <summary>
		/// One bit per technique, so Fixed | Pluggable gives 0x03. Values must match the PMC enum.
		/// </summary>
		Fixed     = 0x01,
		Pluggable = 0x02,
		Mountable = 0x04
	}
}
