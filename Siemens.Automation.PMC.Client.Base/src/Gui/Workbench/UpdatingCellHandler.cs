/*
 * Declares UpdatingCellHandler: it gets the sender, initial and new value, guid, type and property
 * key, and returns a bool.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    public delegate bool UpdatingCellHandler(object sender, object initValue, 
        object newValue, object guid, object typ, string propKey);
}
