/*
 * Declares ContextMenuEventHandler, a void delegate taking a sender and plain EventArgs.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    using System;

    public delegate void ContextMenuEventHandler(object sender, EventArgs e);
}
