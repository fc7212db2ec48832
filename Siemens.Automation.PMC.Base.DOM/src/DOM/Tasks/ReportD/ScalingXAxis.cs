using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportD
{
	/// <summary>
	/// The scaling x axis values.
	/// </summary>
	public enum ScalingXAxis
	{
		/// <summary>
		/// Same values as ReportB.ScalingXAxis; this is a separate type.
		/// </summary>
		Daily = 0,
		Weekly = 1,
		Monthly = 2,
		Annually = 3
	}
}
