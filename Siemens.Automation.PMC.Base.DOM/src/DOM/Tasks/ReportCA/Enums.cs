/*
 * Report options: show costs, consumptions or both, in tabular or diagram form.
 */
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Tasks.ReportCA
{
	/// <summary>
	/// The Show values.
	/// </summary>
	public enum ShowEnum
	{
		Costs = 0,
		Consumptions = 1,
		Both = 2

	}
	public enum RepresentationEnum
	{
		Tabular = 0,
		Diagram = 1
	}
}
