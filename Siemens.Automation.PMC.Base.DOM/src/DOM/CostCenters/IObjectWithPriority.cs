/*
 * Gives an object an integer priority.
 */
namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
	public interface IObjectWithPriority
	{
		int Priority { get; }
	}
}
