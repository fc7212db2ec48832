/*
 * Gives an object a TimeRange that callers can read.
 */
using Siemens.Automation.PMC.Base.Datatypes.Common;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
	public interface IObjectWithTimeRange
	{
		TimeRange TimeRange { get; }
	}
}
