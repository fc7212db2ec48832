namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportB
{
	/// <summary>
	/// The scaling x axis values.
	/// </summary>
	public enum ScalingXAxis
	{
		/// <summary>
		/// The numbers match ReportA.OverlayEnum and ReportD.ScalingXAxis, but the types are
		/// separate.
		/// </summary>
		Daily = 0,
		Weekly = 1,
		Monthly = 2,
		Annually = 3
	}

	/// <summary>
	/// The scaling y axis values.
	/// </summary>
	public enum ScalingYAxis
	{
		Absolute = 0,
		Relative = 1
	}

	/// <summary>
	/// The demand values.
	/// </summary>
	public enum DemandEnum
	{
		/// <summary>
		/// Source of the demand value: entered by hand, the mean over the whole range, or per
		/// interval.
		/// </summary>
		Manual = 0,
		MeanOverAll = 1,
		Interval = 2
	}
}
