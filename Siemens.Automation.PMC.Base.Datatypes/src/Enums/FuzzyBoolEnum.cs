/*
 * A three-valued boolean with Unknown between them; False, at zero, is the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum FuzzyBoolEnum
	{
		False,
		Unknown,
		True
	}
}
