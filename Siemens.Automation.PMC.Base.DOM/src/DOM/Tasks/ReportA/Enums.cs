/*
 * Report options: full or overlaid plotting, automatic or fixed scaling, and a daily, weekly,
 * monthly or annual overlay period.
 */
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportA
{
	/// <summary>
	/// The output format values.
	/// </summary>
	public enum PlotEnum
	{
		Full = 0,
		Overlaid = 1
	}

	public enum ScalingEnum
	{
		Auto = 0,
		Fixed = 1
	}

	public enum OverlayEnum
	{
		Daily = 0,
		Weekly = 1,
		Monthly = 2,
		Annually = 3
	}
}
