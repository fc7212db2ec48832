/*
 * Hosts a panel view with two Janus command managers: mainCommandManager owns the Copy, Cut, Paste
 * and Delete edit commands and their context menu, and commandManager owns a locked toolbar of
 * check-style view buttons. Two radio buttons sit in a bottom panel. Controller code drives all of
 * these by string key through the Show, Enable and Select methods, using the public key constants
 * declared alongside the fields. Clicks from both command managers are forwarded through
 * CommandManager_CommandClickEvent and radio clicks through RBtnEDTBar_ClickEvent, keeping the
 * original sender and args. Child controls are placed in the main panel container through AddView
 * and RemoveView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    public partial class EDTView : BaseViewControl
    {
        /// <summary>
        /// InitializeComponent must run first, because every field used by the other members,
        /// including the constant-keyed commands, is created there.
        /// </summary>
        public EDTView()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent has finished its EndInit and ResumeLayout calls, so
            // the uipBottom resource values are applied again last, over anything the panel
            // manager set during initialization.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EDTView));
            // dummy do not remove!
            resources.ApplyResources(this.uipBottom, "uipBottom");
        }

        /// <summary>
        /// Exposes the edit-command manager, not the toolbar manager, so base-class code that asks
        /// for the control's commands sees only Copy, Cut, Paste and Delete.
        /// </summary>
        public override Janus.Windows.UI.CommandBars.UICommandManager ControlCommandManager
        {
            get
            {
                return mainCommandManager;
            }
        }

        /// <summary>
        /// loading eventhandler to bind MvcView to model
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // When no workbench view exists yet, registration with the visual style manager is
            // skipped and the control keeps its designer styling.
            if (WorkbenchSingleton.Instance.WorkbenchView != null)
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this, true);
        }

        /// <summary>
        /// Set view-update over controler. The Updating of the GUI-Elements is independet of the cursor-position, activation-status.
        /// ShowButton()<br />
        /// Controles, which represents a Button as GUI-Element.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="show"></param>
        public void ShowButton(string key, bool show)
        {
            // Janus commands take a three-state InheritableBoolean, while the radio buttons take a
            // plain bool, so both forms are kept and each case uses the matching one.
            Janus.Windows.UI.InheritableBoolean showInherit = Janus.Windows.UI.InheritableBoolean.False;
            if (show)
            {
                showInherit = Janus.Windows.UI.InheritableBoolean.True;
            }

            switch (key)
            {
                case EDTView.ButtonProject:
                    cmdEDView.Visible = showInherit;
                    break;

                case EDTView.ButtonHardware:
                    cmdHWView.Visible = showInherit;
                    break;

                case EDTView.ButtonMediumsAndUnits:
                    cmdMediumUnit.Visible = showInherit;
                    break;

                case EDTView.ButtonMsgCategory:
                    cmdColorSettings.Visible = showInherit;
                    break;

                case EDTView.ButtonObjects:
                    this.uiRBMode1.Visible = show;
                    break;

                case EDTView.ButtonMessages:
                    this.uiRBMode2.Visible = show;
                    break;

                // An unknown key, such as "cmdScheduler", which has no case here, changes nothing
                // and only shows a message box.
                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Set view-update over controler. The Updating of the GUI-Elements is independet of the cursor-position, activation-status.<br />
        /// EnableButton()<br />
        /// Enable/Disable: Controles, which represents a Button as GUI-Element.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enable"></param>
        public void EnableButton(string key, bool enable)
        {
            // The bool is converted the same way as in ShowButton; only the Enabled property
            // differs.
            Janus.Windows.UI.InheritableBoolean enableBool = Janus.Windows.UI.InheritableBoolean.False;
            if (enable)
            {
                enableBool = Janus.Windows.UI.InheritableBoolean.True;
            }

            switch (key)
            {
                case EDTView.ButtonProject:
                    cmdEDView.Enabled = enableBool;
                    break;

                case EDTView.ButtonHardware:
                    cmdHWView.Enabled = enableBool;
                    break;

                case EDTView.ButtonMediumsAndUnits:
                    cmdMediumUnit.Enabled = enableBool;
                    break;

                case EDTView.ButtonMsgCategory:
                    cmdColorSettings.Enabled = enableBool;
                    break;

                case EDTView.ButtonObjects:
                    this.uiRBMode1.Enabled = enable;
                    break;

                case EDTView.ButtonMessages:
                    this.uiRBMode2.Enabled = enable;
                    break;

                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Set view-update over controler. The Updating of the GUI-Elements is independet of the cursor-position, activation-status.
        /// SelectButton()<br />
        /// Changes the selection state of the control (checked or not).
        /// </summary>
        /// <param name="key">Control Name</param>
        public void SelectButton(string key)
        {
            // All five checks are cleared before the switch, so at most one toolbar button stays
            // checked. For example, SelectButton("cmdHWView") clears all five and then checks only
            // cmdHWView. A radio-button key falls to default and leaves all five cleared.
            cmdEDView.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdHWView.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdMediumUnit.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdScheduler.Checked = Janus.Windows.UI.InheritableBoolean.False;
            cmdColorSettings.Checked = Janus.Windows.UI.InheritableBoolean.False;

            switch (key)
            {
                case EDTView.ButtonProject:
                    cmdEDView.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;

                case EDTView.ButtonHardware:
                    cmdHWView.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;

                case EDTView.ButtonMediumsAndUnits:
                    cmdMediumUnit.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;

                case EDTView.ButtonMsgCategory:
                    cmdColorSettings.Checked = Janus.Windows.UI.InheritableBoolean.True;
                    break;

                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Set view-update over controler. The Updating of the GUI-Elements is independet of the cursor-position, activation-status.<br />
        /// SelectSelector()<br />
        /// Changes the selection state of the control (checked or not).
        /// </summary>
        /// <param name="key">Control Name</param>
        public void SelectSelector(string key)
        {
            // This method only sets Checked to true and never clears the other radio button
            // itself; an unknown key leaves both unchanged.
            switch (key)
            {
                case EDTView.ButtonObjects:
                    this.uiRBMode1.Checked = true;
                    break;

                case EDTView.ButtonMessages:
                    this.uiRBMode2.Checked = true;
                    break;

                default:
                    MessageBox.Show("The function or method is not implemented yet!");
                    break;
            }
        }

        /// <summary>
        /// Sets the View
        /// </summary>
        /// <param name="control">The contents of the main area of the EDTView</param>
        public void AddView(System.Windows.Forms.Control control)
        {
            // The control is added to the container on every call, so the caller decides whether a
            // view is already present.
            this.uipMainContainer.Controls.Add(control);

            TreePadView view = control as TreePadView;
            if (view != null)
            {
                // Detaching before attaching means that adding the same TreePadView twice leaves a
                // single handler, so the menu opens once per popup request.
                view.ContextMenuPopupEvent -= new global::Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent);
                view.ContextMenuPopupEvent += new global::Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent); 
            }
        }

        void treePadView_ContextMenuPopupEvent(object sender, EventArgs e)
        {
            // Opens the edit context menu, whose entries share their keys with
            // mainCommandManager's commands, so a click on an entry reaches
            // mainCommandManager_CommandClick.
            this.ContextMenuEDTView.Show();
        }

        public void RemoveView(System.Windows.Forms.Control control)
        {                                    
            // Removing the control and detaching the handler together stops a removed TreePadView
            // from still opening this view's context menu.
            this.uipMainContainer.Controls.Remove(control);
            TreePadView view = control as TreePadView;
            if (view != null)
            {
                view.ContextMenuPopupEvent -= new global::Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.ContextMenuPopupEventHandler(treePadView_ContextMenuPopupEvent);                
            }
        }

        private void commandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Toolbar clicks and edit-menu clicks both end in this one event, so subscribers tell
            // them apart by the command in the args. The null check skips forwarding when no one
            // has subscribed.
            if (this.CommandManager_CommandClickEvent != null)
            {
                this.CommandManager_CommandClickEvent(sender, e);
            }
        }

        private void uiComponentClick(object sender, EventArgs e)
        {
            // Both radio buttons are wired to this handler, so the sender is whichever button was
            // clicked; its Name is either ButtonObjects or ButtonMessages.
            if (this.RBtnEDTBar_ClickEvent != null)
            {
                this.RBtnEDTBar_ClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Enables or disables the specified UI command.
        /// </summary>
        /// <param name="key">The key identifying the  UI command</param>
        /// <param name="enable">indicates whether the UI command should be enabled or disabled</param>        
        public void EnableUICommands(string key, bool enable)
        {
            // Only mainCommandManager is searched, so a toolbar key such as ButtonProject, or any
            // unknown key, is ignored with no message, unlike in EnableButton.
            if (this.mainCommandManager.Commands.Contains(key))
            {
                Janus.Windows.UI.CommandBars.UICommand cmd = this.mainCommandManager.Commands[key];

                if (cmd != null)
                {
                    if (enable)
                    {
                        cmd.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                    }
                    else
                    {
                        cmd.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                    }
                }
            }
        }

        /// <summary>
        /// Edit commands use the same forwarding path as commandManager_CommandClick, so both
        /// managers raise one event.
        /// </summary>
        private void mainCommandManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (this.CommandManager_CommandClickEvent != null)
            {
                this.CommandManager_CommandClickEvent(sender, e);
            }
        }
    }
}
