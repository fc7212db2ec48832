namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	/// <summary>
	/// Must be same as in PMCRuntime library PMCRuntime.h TSNRuntimeValueState enum
	/// Pls check: 1. PMC_ConvertQuality() 2. PMC_IsInQuality()
	/// </summary>
	public enum QualityEnum
	{
		Invalid = 0x00,
		Demo = 0x02,
		Download = 0x04,
		/// <summary>
		/// LastValidValue and SubstitueValue share bit 0x40, so masking with 0x40 matches both.
		/// </summary>
		LastValidValue = 0x44,
		SubstitueValue = 0x48,   
		Valid = 0x80,
		BAD = 0x01,
		OUT_OF_SERVICE = 0x10,
		BAD_OUTOFSERVICE = 0x11
	}
}
