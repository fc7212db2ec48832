/*
 * Exposes two PrintablePageSettings objects, a plain one and one named for editing.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Tasks
{
    public interface IPrintablePageSettingsProvider
    {
        PrintablePageSettings PrintablePageSettings { get; }

        PrintablePageSettings PrintablePageSettingsForEditing { get; }
    }
}
