/*
 * Object library kinds; Invalid sits at zero, so an unset value reads as Invalid.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ObjectLibraryEnum
	{
		Invalid,
		Standard,
		Custom
	}
}
