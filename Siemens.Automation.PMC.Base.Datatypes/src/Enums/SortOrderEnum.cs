/*
 * Sort direction; Ascending, at zero, is the default.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum SortOrderEnum
	{
		Ascending,
		Descending
	}
}
