/*
 * Whether a hysteresis is absolute or relative; Absolute, at zero, is the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum HysteresisTypeEnum
	{
		Absolute,
		Relative,
	}
}
