/*
 * Declares PropertySpecEventHandler, a void delegate receiving a sender and PropertySpecEventArgs.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
