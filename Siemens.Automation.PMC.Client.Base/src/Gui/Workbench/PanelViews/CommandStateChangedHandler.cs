/*
 * Declares CommandStateChangedHandler, a void delegate taking a sender and plain EventArgs.
 */
namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    using System;
    
    public delegate void CommandStateChangedHandler(object sender, 
        System.EventArgs e);
}
