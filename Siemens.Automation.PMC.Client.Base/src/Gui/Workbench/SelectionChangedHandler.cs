/*
 * Declares SelectionChangedHandler, passing a sender and the selected rows as a CustomCollection.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    using Siemens.Automation.PMC.Client.Base.Gui.Common;

    public delegate void SelectionChangedHandler(object sender,
        CustomCollection selectedRows);
}
