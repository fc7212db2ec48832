namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    using System;
    using System.Windows.Forms;
    using Janus.Windows.UI.CommandBars;

    /// <summary>
    /// Base of the navigation and tool panels of the workbench. Tells the panel command manager
    /// when the focus enters or leaves the panel so its commands are merged into the main menu.
    /// </summary>
    public class BaseViewControl : UserControl
    {
        private bool hasFocus;

        public event PanelEnterHandler PanelEnter;
        public event PanelLeaveHandler PanelLeave;
        public event CommandStateChangedHandler CommandStateChanged;

        public virtual UICommandManager ControlCommandManager
        {
            get { return null; }
        }

        public bool HasFocus
        {
            get { return hasFocus; }
        }

        public void TriggerCommandStateChanged()
        {
            if (CommandStateChanged != null)
                CommandStateChanged(this, EventArgs.Empty);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            hasFocus = true;
            if (PanelEnter != null)
                PanelEnter(this, e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            hasFocus = false;
            if (PanelLeave != null)
                PanelLeave(this, e);
        }
    }
}
