/*
 * Supplies printable page settings, plus a second settings property used for editing.
 */
namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    public interface IPrintablePageSettingsProvider
    {
        PrintablePageSettings PrintablePageSettings { get; }
        PrintablePageSettings PrintablePageSettingsForEditing { get; }
    }
}
