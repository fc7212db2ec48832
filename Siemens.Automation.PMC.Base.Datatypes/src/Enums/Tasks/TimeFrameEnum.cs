/*
 * Report time frames: UserDefined at 0, then Today to LastYear as pairs of current and previous
 * periods.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks
{
	public enum TimeFrameEnum
	{
		UserDefined = 0,
		Today = 1,
		Yesterday = 2,
		ThisWeek = 3,
		LastWeek = 4,
		ThisMonth = 5,
		LastMonth = 6,
		ThisYear = 7,
		LastYear = 8
	}
}
