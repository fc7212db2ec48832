using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Common {
	/// <summary>
	/// Defines the end kind of a timerange. If the end is inclusive ste the end
	/// timestamp the last timestamp of the range. Otherwise it is the first timestamp
	/// that does not belong to the range.
	/// </summary>	
	[Serializable]
	public enum TimeRangeKind { EndInclusive, EndExclusive }
}
