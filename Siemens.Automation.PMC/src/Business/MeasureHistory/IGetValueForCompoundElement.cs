/*
 * Produces the string value for a given compound element.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
	using Siemens.Automation.PMC.Business.Properties;

	public interface IGetValueForCompoundElement
	{
		string GetValueForCompoundElement(ICompoundElement ce);
	}
}
