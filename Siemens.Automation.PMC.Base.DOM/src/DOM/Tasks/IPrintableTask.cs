/*
 * Printable task: whether to print, its title, and whether default page settings apply.
 */
namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
	public interface IPrintableTask : IPrintablePageSettingsProvider
	{
	    bool UsePrinter { get; set; }
	    string Title { get; set; }
	    bool UseDefaultPrintablePageSettings { get; set; }
	}
}
