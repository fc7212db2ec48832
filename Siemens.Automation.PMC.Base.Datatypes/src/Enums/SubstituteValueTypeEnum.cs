/*
 * Substitute value strategies numbered 0 to 3, with LastValidValue at zero and DISABLED last.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum SubstituteValueTypeEnum
	{
		LastValidValue = 0,
		SubstitueValue = 1,
		Default = 2,
		DISABLED = 3,
	}
}
