/*
 * Raises OnIconSelection when an icon is selected.
 */
namespace Siemens.Automation.PMC.Controls
{
    public interface IIconSelector
    {
        event OnIconSelectionEventHandler OnIconSelection;
    }
}
