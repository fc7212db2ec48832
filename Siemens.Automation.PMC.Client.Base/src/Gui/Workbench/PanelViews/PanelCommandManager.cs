/*
 * Switches the toolbar and menu commands of the workbench panels on and off as focus moves between
 * them, and puts the main form and several panels into or out of runtime mode. The constructor and
 * Refresh fetch each panel view from the WorkbenchSingleton and subscribe PanelEnterMethod and
 * PanelLeaveMethod to its PanelEnter and PanelLeave events. They also disable each panel's
 * commands, so a panel's commands stay off until it is entered. Entering a panel enables its own
 * UICommandManager commands and merges them into the main form's command manager. Leaving disables
 * them and unmerges them again.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// manages the toolbars/menus of different panels
    /// </summary>
    class PanelCommandManager
    {
        /// <summary>
        /// the main presenter of the workbench
        /// </summary>
        protected WorkbenchSingleton mainPresenter;

        /// <summary>
        /// a reference to the main form
        /// </summary>
        protected MainForm mainForm;

        /// <summary>
        /// the view for the configuration/trace
        /// </summary>
        TraceView traceView;

        /// <summary>
        /// the view for the Library
        /// </summary>
        LibView libView;

        /// <summary>
        /// the view for the Editor
        /// </summary>
        EDTView edtView;

        /// <summary>
        /// the view for the properties
        /// </summary>
        PropView propView;

        /// <summary>
        /// the view for the cc
        /// </summary>
        CCView ccView;

        /// <summary>
        /// the view for the reports
        /// </summary>
        ReportView reportView;

        /// <summary>
        /// the view for the pconf
        /// </summary>
        BaseViewControl pconfView;

        /// <summary>
        /// the view for the administration
        /// </summary>
        AdminView adminView;

        /// <summary>
        /// Backing value of runtimeModeStatus; only the setter writes it, and the getter returns it
        /// without asking the form or the panels.
        /// </summary>
        bool RuntimeValueActive = false;

        #region Constructor

        /// <summary>
        /// The presenter and its WorkbenchView are stored before RegisterAll, because registration
        /// reads the panel views from the presenter and the enter handler later merges into
        /// mainForm's command manager.
        /// </summary>
        public PanelCommandManager(WorkbenchSingleton presenter)
        {
            mainPresenter = presenter;
            mainForm = mainPresenter.WorkbenchView;
            RegisterAll();
        }
        #endregion

        #region Handling Panels

        /// <summary>
        /// gets called after a new panel is entered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PanelEnterMethod(object sender, EventArgs e)
        {
            // Order matters: every command is enabled first, so whatever
            // TriggerCommandStateChanged then sets on individual commands is not overwritten, and
            // only after that is the panel's command manager merged into the main form.
            ActivateCommands((sender as BaseViewControl).ControlCommandManager, true);
            (sender as BaseViewControl).TriggerCommandStateChanged();
            mainForm.uiCommandManager.MergeCommandManager((sender as BaseViewControl).ControlCommandManager);
        }

        /// <summary>
        /// Reverses PanelEnterMethod; UnmergeCommandManager takes no argument, so it undoes
        /// whatever merge is current, which fits the sequence of one panel entered and left at a
        /// time.
        /// </summary>
        private void PanelLeaveMethod(object sender, EventArgs e)
        {
            ActivateCommands((sender as BaseViewControl).ControlCommandManager, false);
            mainForm.uiCommandManager.UnmergeCommandManager();
        }

        /// <summary>
        /// activate/deactivate commands of a certain commandmanager.
        /// </summary>
        void ActivateCommands(UICommandManager cmdManager, bool active)
        {
            // Maps the bool onto Janus's three-state InheritableBoolean: active = false gives
            // False on every command, active = true gives True, and Default is never used.
            InheritableBoolean activeState = InheritableBoolean.False;
            // only enable if the panel is active
            if (active)
            {
                activeState = InheritableBoolean.True;
            }

            // A panel without a command manager is skipped, so views without commands can still be
            // registered.
            if (cmdManager != null)
            {
                foreach (UICommand uicmd in cmdManager.Commands)
                {
                    uicmd.Enabled = activeState;
                }
            }
        }

        #endregion

        #region Register events

        /// <summary>
        /// registers events of the different panels
        /// </summary>
        private void RegisterAll()
        {
            // With no presenter nothing is subscribed and the view fields keep their previous
            // values.
            if (mainPresenter != null)
            {
                // Each view is fetched, cast to its concrete type (an InvalidCastException follows
                // if the presenter returns another type), subscribed to both events and has its
                // commands disabled until first entered.
                traceView = (TraceView)mainPresenter.GetBrokenRulesTraceView;
                traceView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                traceView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                ActivateCommands(traceView.ControlCommandManager, false);

                edtView = (EDTView)mainPresenter.GetEdtPanelView;
                edtView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                edtView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                ActivateCommands(edtView.ControlCommandManager, false);

                libView = (LibView)mainPresenter.GetLibPanelView;
                libView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                libView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                ActivateCommands(libView.ControlCommandManager, false);

                propView = (PropView)mainPresenter.GetPropertyGridView;
                propView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                propView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                ActivateCommands(propView.ControlCommandManager, false);

                ccView = (CCView)mainPresenter.GetCCPanelView;
                ccView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                ccView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                ActivateCommands(ccView.ControlCommandManager, false);

                reportView = (ReportView)mainPresenter.GetReportPanelView;
                reportView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                reportView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                ActivateCommands(reportView.ControlCommandManager, false);

                // The process configuration view is present only, 
                // when extended workbench is open
                pconfView = mainPresenter.GetPconfPanelView;
                // Unlike the other views this one is typed as BaseViewControl and may be null, so
                // it is subscribed only when present; UnRegisterAll checks it the same way.
                if (pconfView != null)
                {
                    pconfView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                    pconfView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                    ActivateCommands(pconfView.ControlCommandManager, false);
                }

                adminView = (AdminView)mainPresenter.GetAdminPanelView;
                adminView.PanelEnter += new PanelEnterHandler(PanelEnterMethod);
                adminView.PanelLeave += new PanelLeaveHandler(PanelLeaveMethod);
                ActivateCommands(adminView.ControlCommandManager, false);
            }
        }
        #endregion

        #region UnRegister events

        /// <summary>
        /// unregisters events of the different panels
        /// </summary>
        private void UnRegisterAll()
        {
            // Subtracting a newly built delegate removes the earlier subscription, because
            // delegates for the same target and method compare equal.
            if (mainPresenter != null)
            {
                // The trace view is fetched again from the presenter while the other views come
                // from the fields stored at registration, so mainPresenter must still be the
                // presenter that RegisterAll used.
                traceView = (TraceView)mainPresenter.GetBrokenRulesTraceView;
                // unregister all events
                traceView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                traceView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
                edtView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                edtView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
                libView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                libView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
                propView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                propView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
                ccView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                ccView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
                reportView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                reportView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
                if (pconfView != null)
                {
                    pconfView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                    pconfView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);
                }
                adminView.PanelEnter -= new PanelEnterHandler(PanelEnterMethod);
                adminView.PanelLeave -= new PanelLeaveHandler(PanelLeaveMethod);

            }
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Order is required: subscriptions are removed from the old presenter's views before
        /// mainPresenter is replaced, then RegisterAll subscribes to the new presenter's views.
        /// </summary>
        public void Refresh(WorkbenchSingleton presenter)
        {
            UnRegisterAll();
            mainPresenter = presenter;
            mainForm = mainPresenter.WorkbenchView;
            RegisterAll();
        }
        #endregion

        /// <summary>
        /// Setting true flags the main form, disables the library view, the editor's bottom panel
        /// and main menu bar, turns off the mediums/units and color settings commands, blocks drops
        /// on the editor tree and makes the property view read-only; setting false reverses each
        /// step. Each view is null-checked, so the setter can run even when a view field is still
        /// unset.
        /// </summary>
        public bool runtimeModeStatus
        {
            set
            {
                RuntimeValueActive = value;
                // main form is in runtimemode
                if (mainForm != null)
                {
                    mainForm.RuntimeMode = value;
                }
                // lib view is in runtimemode
                if (libView != null)
                {
                    libView.Enabled = !value;
                }
                // main edit view is in runtimemode
                if (edtView != null)
                {
                    edtView.uipBottom.Enabled = !value;
                    edtView.mainCommandManager.CommandBars["MainMenu"].Enabled = !value;
                    // The ED and HW view commands are enabled in both branches, so switching
                    // between those views stays possible in runtime mode.
                    if (value)
                    {
                        edtView.commandManager.Commands["cmdEDView"].Enabled = InheritableBoolean.True;
                        edtView.commandManager.Commands["cmdHWView"].Enabled = InheritableBoolean.True;
                        edtView.commandManager.Commands["cmdMediumsUnits"].Enabled = InheritableBoolean.False;
                        edtView.commandManager.Commands["cmdColorSettings"].Enabled = InheritableBoolean.False;
                    }
                    else
                    {
                        edtView.commandManager.Commands["cmdEDView"].Enabled = InheritableBoolean.True;
                        edtView.commandManager.Commands["cmdHWView"].Enabled = InheritableBoolean.True;
                        edtView.commandManager.Commands["cmdMediumsUnits"].Enabled = InheritableBoolean.True;
                        edtView.commandManager.Commands["cmdColorSettings"].Enabled = InheritableBoolean.True;
                    }
                    // Only the first control in the main container is checked, and only a
                    // TreePadView has its drop setting changed.
                    if (edtView.uipMainContainer.Controls.Count > 0)
                    {
                        Control ctl = edtView.uipMainContainer.Controls[0];
                        if (ctl != null)
                        {
                            TreePadView editorView = ctl as TreePadView;
                            if (editorView != null)
                            {
                                editorView.TreeView.AllowDrop = !value; // drop not allowed in runtime mode
                            }
                        }
                    }
                }
                // property inspector is in runtimemode
                if (propView != null)
                {
                    propView.ReadOnly = value;
                }
            }
            get
            {
                return this.RuntimeValueActive;
            }
        }
    }
}
