/*
 * Manages the main window's content area, navigation panels, command states and status bar.
 * Assigning CurrentContentView saves and detaches the old view, then docks the new one and may
 * restore its layout. When the navigator's selected panel changes, each panel presenter from the
 * active project's presenter factory is told which navigation panel is current, and the matching
 * presenter reselects its button. SetOnlineIcons sets the enabled state of toolbar and menu
 * commands from the server connection, the user's roles and whether the online display is running,
 * and calls SetRuntimeIcon and the status bar connection methods. Progress and text go to status
 * bar panels by fixed index: 0 for text, 2 for connection state, 3 for progress.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Janus.Windows.CalendarCombo;
using Janus.Windows.ExplorerBar;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    #region Class MainForm
    public partial class MainForm : Form
    {
        /// <summary>
        /// The View that is shown in the Content Panel
        /// </summary>
        public ContentViewControl CurrentContentView
        {
            get { return currentContentView; }
            // Assigning the view that is already current does nothing, so its layout is neither
            // saved nor reloaded.
            set
            {
                // is there really another view ?
                if (currentContentView != value)
                {
                    // yes -> destroy the last one
                    if (currentContentView != null)
                    {
                        //Hide the field chooser before removing the previous view
                        if (currentContentView is GridEXView)
                        {
                            ((GridEXView)currentContentView).View.HideFieldChooser();   
                        }
                        // The layout is saved before the view is detached, so the saved settings
                        // match its last state. Saving does not depend on the remember-layout
                        // option, but loading below does.
                        currentContentView.SaveSettings(getLayoutDir());
                        currentContentView.Visible = false;
                        // Controls.Remove only detaches the old view; it is not disposed here.
                        uipContentContainer.Controls.Remove(currentContentView);
                    }
                    // set the new view
                    currentContentView = value;
                    // Assigning null leaves the content panel empty once the old view is removed.
                    if (currentContentView != null)
                    {
                        currentContentView.Dock = DockStyle.Fill;
                        // Bounds are set before the view is added so it starts at the container's
                        // client size; Dock then keeps it filling the container on resize.
                        currentContentView.Bounds = uipContentContainer.ClientRectangle;
                        uipContentContainer.Controls.Add(currentContentView);
                        visualStyleManager.AddControl(currentContentView, true);
                        // Settings are loaded only when the remember-layout command is checked,
                        // and only once the view is in the container.
                        if (cmdRememberLayout.Checked == InheritableBoolean.True)
                        {
                            currentContentView.LoadSettings(getLayoutDir());
                        }
                        // The view is made visible last, after its layout has been restored.
                        currentContentView.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the GroupSelectedPanelChanged event of the uiPanelManager.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Janus.Windows.UI.Dock.GroupSelectedPanelChangedEventArgs"/> instance containing the event data.</param>
        private void uiPanelManager_GroupSelectedPanelChanged(object sender, GroupSelectedPanelChangedEventArgs e)
        {
            // Returns early while no main presenter is set, so nothing below touches
            // ActiveProjectContainer.
            if (mainPresenter == null)
                return;

            // The command controller is activated for the newly selected navigation panel before
            // any presenter is updated.
            this.CommandController.Activate(GetSelectedNavigationPanel());

 

            // nav records which navigation panel is now selected and starts as Unknown.
            var nav = BasePanelPresenter.NavigationPanels.Unknown;
            EDTPanelPresenter edtPanelPresenter = null;
            AdminPanelPresenter adminPanelPresenter = null;
            LibPanelPresenter libraryPanelPresenter = null;
            ReportingPanelPresenter reportingPanelPresenter = null;
            CCPanelPresenter ccPanelPresenter = null;
            BasePanelPresenter pconfPanelPresenter = null;


            // Each presenter is fetched from the active project's factory by type and cast to its
            // class, so the factory must return the matching class for each type.
            edtPanelPresenter = (EDTPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EdtPanel);
            adminPanelPresenter = (AdminPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.AdminPanel);
            libraryPanelPresenter = (LibPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.LibPanel);
            reportingPanelPresenter = (ReportingPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ReportingPanel);
            ccPanelPresenter = (CCPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CCPanel);

            // The Pconf presenter is optional. It exists only when a PconfController is present,
            // and it is left out of the null check below.
            if (WorkbenchSingleton.PconfController != null)
                pconfPanelPresenter = WorkbenchSingleton.PconfController.BasePanelPresenter;

            // If any of the five required presenters is missing, the method stops before any
            // presenter is updated.
            if (edtPanelPresenter == null || adminPanelPresenter == null || libraryPanelPresenter == null || reportingPanelPresenter == null || ccPanelPresenter == null)
                return;
            // The selected panel control is mapped to a NavigationPanels value by reference
            // comparison.
            if (uipNavigator.SelectedPanel == uipProject)
            {
                nav = BasePanelPresenter.NavigationPanels.EDT;
            }
            else if (uipNavigator.SelectedPanel == uipCC)
            {
                nav = BasePanelPresenter.NavigationPanels.CC;
                // Selecting the CC panel can show the license dialog, at most once per form; see
                // showLicenseInfoIfNeeded.
                showLicenseInfoIfNeeded();
            }
            else if (uipNavigator.SelectedPanel == uipUsers)
            {
                nav = BasePanelPresenter.NavigationPanels.Users;
            }
            else if (uipNavigator.SelectedPanel == uipReporting)
            {
                nav = BasePanelPresenter.NavigationPanels.Reporting;
            }
            else if (uipNavigator.SelectedPanel == uipPconfPanel)
            {
                nav = BasePanelPresenter.NavigationPanels.Pconf;
            }
            else
            {
                // Any other selected panel leaves nav as Unknown.
                nav = BasePanelPresenter.NavigationPanels.Unknown;
            }

            // All presenters receive the same nav value, not only the presenter of the selected
            // panel.
            edtPanelPresenter.SetNavigationPanel(nav);
            adminPanelPresenter.SetNavigationPanel(nav);
            libraryPanelPresenter.SetNavigationPanel(nav);
            reportingPanelPresenter.SetNavigationPanel(nav);
            ccPanelPresenter.SetNavigationPanel(nav);
            if (pconfPanelPresenter != null)
                pconfPanelPresenter.SetNavigationPanel(nav);

            // Only the presenter of the selected panel passes its own SelectedButton back to
            // SelectButton.
            switch (nav)
            {
                case BasePanelPresenter.NavigationPanels.EDT:
                    {
                        edtPanelPresenter.SelectButton(edtPanelPresenter.SelectedButton());
                        break;
                    }

                case BasePanelPresenter.NavigationPanels.CC:
                    {
                        ccPanelPresenter.SelectButton(ccPanelPresenter.SelectedButton());
                        break;
                    }

                case BasePanelPresenter.NavigationPanels.Reporting:
                    {
                        reportingPanelPresenter.SelectButton(reportingPanelPresenter.SelectedButton());
                        break;
                    }

                case BasePanelPresenter.NavigationPanels.Pconf:
                    {
                        // This check is needed because the Pconf panel can be selected while no
                        // Pconf presenter exists.
                        if (pconfPanelPresenter != null)
                            pconfPanelPresenter.SelectButton(pconfPanelPresenter.SelectedButton());
                        break;
                    }

                case BasePanelPresenter.NavigationPanels.Users:
                    {
                        adminPanelPresenter.SelectButton(adminPanelPresenter.SelectedButton());
                        break;
                    }

                // An Unknown selection shows a message box each time such a panel is selected.
                default:
                    {
                        MessageBox.Show("The function or method is not implemented yet!");
                        break;
                    }
            }

        }
        /// <summary>
        /// Creates a content view control of a specified real type
        /// </summary>
        /// <param name="controlType">The type of the control to create</param>
        /// <remarks>This should be overwritten by base classes if they want to create their own view controls</remarks>
        protected ContentViewControl CreateContentViewControl(Type controlType)
        {
            // Returns null when no type is given.
            if (controlType != null)
            {
                // Activator.CreateInstance uses the type's public parameterless constructor. The
                // cast throws InvalidCastException if the type does not derive from
                // ContentViewControl.
                ContentViewControl contentView = null;
                // create the view control...
                contentView = (ContentViewControl)Activator.CreateInstance(controlType);
                return (contentView);
            }
            return (null);
        }
        /// <summary>
        /// Copies the undo and redo availability from the event to the commands named cmdUndo and
        /// cmdRedo. The two arrays are parallel: index 0 is undo and index 1 is redo.
        /// </summary>
        public void cmdManager_UndoRedoStatusChanged(object sender, UndoRedoStatusChangedEventArgs e)
        {
            string[] strArray = new string[] { "cmdUndo", "cmdRedo" };
            bool[] flagArray = new bool[] { e.UndoEnable, e.RedoEnable };
            for (int i = 0; i < 2; i++)
            {
                // A command name that is not registered with the command manager is skipped.
                if (this.uiCommandManager.Commands.Contains(strArray[i]))
                {
                    UICommand c = this.uiCommandManager.Commands[strArray[i]];
                    if (flagArray[i])
                        c.Enabled = InheritableBoolean.True;
                    else
                        c.Enabled = InheritableBoolean.False;
                }
            }
        }
        /// <summary>
        /// Handles the ViewChangedEvent event of the navigationManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void navigationManager_ViewChangedEvent(object sender, EventArgs e)
        {
            // While online values are displayed, the navigation commands keep their current state.
            if (!DisplayOnlineValues)
            {
                InheritableBoolean t = InheritableBoolean.False;
             
                ////navigation forward
                if (navigationManager.ForwardEnabled)
                    t = InheritableBoolean.True;
                else
                    t = InheritableBoolean.False;
                // The same state goes to the main-menu, toolbar and plain forward commands so all
                // three stay in step; the backward group below works the same way.
                cmdMainmenuForeward.Enabled = t;
                cmdForwardTB.Enabled = t;
                cmdForeward.Enabled = t;

                ////navigation backward
                if (navigationManager.BackwardEnabled)
                    t = InheritableBoolean.True;
                else
                    t = InheritableBoolean.False;
                cmdMainmenuBackward.Enabled = t;
                cmdBackwardTB.Enabled = t;
                cmdBackward.Enabled = t;
            }

        }
        /// <summary>
        /// Closing is cancelled when ProjectClose returns false. The client's alive check is
        /// switched off only after a successful close.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ProjectClose() == false)
            {
                e.Cancel = true;
            }
            else
            {
                // Wir müssen den Aliveservice im Client noch abschalten sonst wartet der ewig auf das Alivesignal vom Server 
                EDIProxy.Instance.ServerLibrary.AliveCheckRunning = false;
            }
        }       

        #region Methods
        /// <summary>
        /// Set Progress Value in statusbar
        /// </summary>
        /// <param name="value">ProgressBar value 0 - 100</param>
        internal void ProgressBar_SetValue(int value)
        {
            // ProgressBarValue is stored before the thread check. When the call is sent to the UI
            // thread, it is therefore stored twice, once on each thread.
            ProgressBarValue = value;

            // When called from a worker thread, the call is sent through Invoke, which blocks
            // until the UI thread has run it.
            if (uiStatusBar.InvokeRequired)
            {
                //Invoke the delgate loose control.
                ProgressBar_SetValueCallback f = new ProgressBar_SetValueCallback(ProgressBar_SetValue);
                // Execute on the UI thread.
                this.Invoke(f, new object[] { value });
            }
            else
            {

                // Panel 3 is the progress panel, whose range ProgressBar_Open sets to 0 to 100.
                uiStatusBar.Panels[3].ProgressBarValue = value;
                // While a download is running and its dialog exists, the dialog shows the same
                // value.
                if (DownloadIsRunning && FrmDownloadRunning != null)
                    if (FrmDownloadRunning != null)
                        FrmDownloadRunning.ProgressBar = value;
            }
        }
       

        /// <summary>
        /// Initialize progressbar in statusbucket
        /// </summary>
        internal void ProgressBar_Open()
        {
            // The range is fixed at 0 to 100, so callers pass a percentage to
            // ProgressBar_SetValue.
            uiStatusBar.Panels[3].ProgressBarMinValue = 0;
            uiStatusBar.Panels[3].ProgressBarMaxValue = 100;
            uiStatusBar.Panels[3].Visible = true;
        }

        /// <summary>
        /// Hide progressbar in statusbucket
        /// </summary>
        internal void ProgressBar_Close()
        {
            // This only hides the panel; the last progress value is not reset.
            uiStatusBar.Panels[3].Visible = false;
        }
        

        /// <summary>
        /// Show Text in statusbar
        /// </summary>
        /// <param name="text"></param>
        public void StatusBar_ShowText(string text)
        {
            // Panel 0 holds free status text. Unlike ProgressBar_SetValue, this method has no
            // InvokeRequired check.
            uiStatusBar.Panels[0].Text = text;
        }
        /// <summary>
        /// Functioncall if connection is created (ONLINE)
        /// </summary>
        internal void StatusBar_Connection_Go_ONLINE()
        {
            // The status bar, its image list, panel 2 and both toolbar buttons must all be
            // present, or the method does nothing.
            if (uiStatusBar != null && uiStatusBar.ImageList != null 
                && uiStatusBar.Panels[2] != null 
                && cmdToolbarConnect != null && cmdToolbarDisconnect != null)
            {
                // The connect and disconnect toolbar buttons swap visibility so that only one of
                // them shows.
                this.cmdToolbarConnect.Visible = InheritableBoolean.False;
                this.cmdToolbarDisconnect.Visible = InheritableBoolean.True;

                // tempImageList is assigned before the index is set, so index 37 refers to an
                // image in that list.
                uiStatusBar.ImageList = tempImageList;
                uiStatusBar.Panels[2].ImageIndex = 37;
                uiStatusBar.Panels[2].Text = "ONLINE";
                uiStatusBar.Panels[2].ToolTipText = "Connected to EDI";
                uiStatusBar.Panels[2].FormatStyle.FontBold = TriState.True;
            }
        }

        /// <summary>
        /// Functioncall if connection is lost (offline)
        /// </summary>
        internal void StatusBar_Connection_Go_offline()
        {
            if (uiStatusBar != null && uiStatusBar.ImageList != null 
                && uiStatusBar.Panels[2] != null
                && cmdToolbarConnect != null && cmdToolbarDisconnect != null)
            {
                // This mirrors StatusBar_Connection_Go_ONLINE: the connect button shows again, the
                // text is no longer bold, and the image at index 38 of tempImageList is shown.
                this.cmdToolbarDisconnect.Visible = InheritableBoolean.False;
                this.cmdToolbarConnect.Visible = InheritableBoolean.True;

                uiStatusBar.ImageList = tempImageList;
                uiStatusBar.Panels[2].ImageIndex = 38;
                uiStatusBar.Panels[2].Text = "offline";
                uiStatusBar.Panels[2].ToolTipText = "Disconnected from EDI";
                uiStatusBar.Panels[2].FormatStyle.FontBold = TriState.False;
            }
        }



        /// <summary>
        /// Enables cmdRuntime with IconStatus only when four conditions hold: the user has the
        /// User_SETPG role, the server's project GUID is not empty and equals the client project's
        /// GUID with an equal server version, the active project is downloaded, and
        /// projectVersionWasModified is false. In every other case the command is disabled, unless
        /// the online display has started, which forces it on.
        /// </summary>
        private void SetRuntimeIcon(InheritableBoolean IconStatus)
        {
            bool rightAdmin = false;
            bool rightProjectInServer = false;
            // Versions start at -1 and GUIDs at Guid.Empty. If neither side supplies data, both
            // versions are -1, but the empty-GUID test still rejects the match.
            int ServerVersion = -1;
            int ClientVersion = -1;
            Guid ServerProjectGuid = Guid.Empty;
            Guid ClientProjectGuid = Guid.Empty;

            if (ServerConnectorMng.Session != null && ServerConnectorMng.Session.ProjectAccess != null
                && ServerConnectorMng.Session.ProjectAccess.GetServerVersionInfo() != null)
            {
                ServerVersion = ServerConnectorMng.Session.ProjectAccess.GetServerVersionInfo().ServerVersion;
                ServerProjectGuid = ServerConnectorMng.Session.ProjectAccess.GetServerVersionInfo().ServerProjectGuid;
            }
            if (MainPresenter != null && MainPresenter.ActiveProjectContainer != null && MainPresenter.ActiveProjectContainer.Project != null)
            {
                ClientVersion = MainPresenter.ActiveProjectContainer.Project.ServerVersion;
                ClientProjectGuid = MainPresenter.ActiveProjectContainer.Project.Guid;
            }

            // For example, server GUID A with version 5 against a client project with GUID A and
            // version 5 matches; the same GUID with server version 6 does not.
            if (!ServerProjectGuid.Equals(Guid.Empty) && ServerProjectGuid.Equals(ClientProjectGuid)
                && (ServerVersion == ClientVersion))
            {
                rightProjectInServer = true;
            }

            if (null != ServerConnectorMng.Session)
            {
                // The role is checked by the enum member's name as a string.
                rightAdmin = ServerConnectorMng.Session.IsCurrentPrincipalInRole(
                    Enum.GetName(typeof(UserRightEnum), UserRightEnum.User_SETPG));
            }

            // IconStatus is used only when every condition holds, so passing False disables the
            // command even when the user has full rights.
            if (rightAdmin && rightProjectInServer
                && mainPresenter.ActiveProjectContainer.Project.Downloaded
                && !projectVersionWasModified)
            {
                this.cmdRuntime.Enabled = IconStatus;
            }
            else
            {
                this.cmdRuntime.Enabled = InheritableBoolean.False;
            }

            //Keep the runtime feature enabled as long as the Online-View has been started.
            if (OnlineDisplayStarted)
            {
                // This comes after the checks above, so a running online display always leaves the
                // runtime command enabled.
                this.cmdRuntime.Enabled = InheritableBoolean.True;
            }

            // Each failed condition is logged as its own warning. Nothing is logged when all
            // conditions pass and the project version is unmodified.
            if (logger != null)
            {
                if (projectVersionWasModified)
                logger.Warn("projectVersionWasModified = true");
                if (mainPresenter != null && mainPresenter.ActiveProjectContainer != null && mainPresenter.ActiveProjectContainer.Project != null
                    && !mainPresenter.ActiveProjectContainer.Project.Downloaded)
                logger.Warn("Downloaded = false");
                if (!rightProjectInServer)
                logger.Warn("RightProjectInServer = false");
                if (!rightAdmin)
                logger.Warn("OnlineViewRight = false");
            }
 
        }

        /// <summary>
        /// determines the state of the online icons in the toolbar.
        /// </summary>
        internal void SetOnlineIcons()
        {
            // For any client mode other than FULL_CLIENT, the method returns at once and leaves
            // every command as it was.
            if (WorkbenchSingleton.ClientMode != WorkbenchSingleton.ClientModeEnum.FULL_CLIENT)
                return;
            
            // Any exception is swallowed. Commands set before the failure keep their new state,
            // and the rest keep their old one.
            try
            {
                bool rightAdminSetOnline = false;
                bool rightAdminModifyUsers = false;
                bool rightAdminArchive = false;

                // Roles are checked only while the online server is connected and alive and no
                // online display is running. Otherwise all three rights stay false, and the
                // commands that depend on them are disabled.
                if (ServerConnectorMng != null && ServerConnectorMng.Session != null & (ServerConnectorMng.IsOnlineServerConnected && ServerConnectorMng.IsOnlineServerAlive) && !OnlineDisplayStarted)
                {
                    rightAdminSetOnline = ServerConnectorMng.Session.IsCurrentPrincipalInRole(
                        Enum.GetName(typeof(UserRightEnum), UserRightEnum.User_MOD));
                    rightAdminModifyUsers = ServerConnectorMng.Session.IsCurrentPrincipalInRole(
                        Enum.GetName(typeof(UserRightEnum), UserRightEnum.User_UMOD));
                    rightAdminArchive = ServerConnectorMng.Session.IsCurrentPrincipalInRole(
                        Enum.GetName(typeof(UserRightEnum), UserRightEnum.User_RDMOD));
                }

                // t becomes True when the online server is connected and alive. ot becomes True
                // when no online display is running.
                InheritableBoolean t = InheritableBoolean.False;
                InheritableBoolean ot = InheritableBoolean.False;


                // cmdRuntime is disabled first. Only SetRuntimeIcon can enable it again, and it is
                // called only while the server is reachable.
                this.cmdRuntime.Enabled = t;

                if (ServerConnectorMng != null && ServerConnectorMng.IsOnlineServerConnected && ServerConnectorMng.IsOnlineServerAlive)
                {
                    t = InheritableBoolean.True;

                    // SetRuntimeIcon still applies its own role and project checks before it
                    // passes on t.
                    SetRuntimeIcon(t);
                }


                //Disable the Online-mode feature, as long as the Online-View has been started.
                if (!OnlineDisplayStarted)
                {
                    // Because ot is False while the online display runs, the view, upload, file
                    // and delete commands are locked during that time.
                    ot = InheritableBoolean.True;
                }
                
                //View
                this.cmdView.Enabled = ot;

                //Upload
                this.cmdUpload.Enabled = ot;

                //Navigation
                this.cmdNew.Enabled = ot;
                this.cmdOpen.Enabled = ot;
                this.cmdMRUList.Enabled = ot;

                // While the online display runs, all four forward and backward commands are
                // disabled. Otherwise their state is recomputed from navigationManager through its
                // ViewChangedEvent handler.
                if (OnlineDisplayStarted)
                {
                    //navigation forward
                    this.cmdForeward.Enabled = ot;
                    this.cmdBackward.Enabled = ot;
                    this.cmdBackwardTB.Enabled = ot;
                    this.cmdForwardTB.Enabled = ot;
                }
                else
                {
                    //Enable/Disable navigation forward/backward
                    this.navigationManager_ViewChangedEvent(this, EventArgs.Empty);
                }
                
                // Save, save-as and close need an open project. When one is open, they follow ot.
                if (mainPresenter == null || mainPresenter.ActiveProjectContainer == null || mainPresenter.ActiveProjectContainer.Project == null)
                {
                    cmdSaveAs.Enabled = InheritableBoolean.False;
                    cmdSave.Enabled = InheritableBoolean.False;
                    cmdClose.Enabled = InheritableBoolean.False;
                }
                else
                {
                    cmdSaveAs.Enabled = ot;
                    cmdSave.Enabled = ot;
                    cmdClose.Enabled = ot;
                }
                // Both delete commands follow ot whether or not a project is open.
                cmdDelete.Enabled = ot;
                cmdDelete1.Enabled = ot;

                //Disconnect
                cmdDisconnect.Enabled = t;

                //Update User Management
                if (rightAdminModifyUsers)
                    this.cmdUpdateUM.Enabled = t;
                else
                    this.cmdUpdateUM.Enabled = InheritableBoolean.False;

                // Like cmdUpdateUM above, archive update needs both its role (User_RDMOD) and a
                // reachable server. Having the role alone leaves the command disabled.
                if (rightAdminArchive)
                    this.cmdUpdateArch.Enabled = t;
                else
                    this.cmdUpdateArch.Enabled = InheritableBoolean.False;

                // The User_MOD role controls all four server maintenance commands together, and
                // only while the server is reachable.
                if (rightAdminSetOnline)
                {
                    this.cmdRemoveProject.Enabled = t;
                    this.cmdServerLog.Enabled = t;
                    this.cmdEmptyRDB.Enabled = t;
                    this.cmdEmptyADB.Enabled = t;
                }
                else
                {
                    this.cmdRemoveProject.Enabled = InheritableBoolean.False;
                    this.cmdServerLog.Enabled = InheritableBoolean.False;
                    this.cmdEmptyRDB.Enabled = InheritableBoolean.False;
                    this.cmdEmptyADB.Enabled = InheritableBoolean.False;
                }

                ////Connect
                if (t == InheritableBoolean.True)
                    cmdConnect.Enabled = InheritableBoolean.False;
                else
                    cmdConnect.Enabled = InheritableBoolean.True;

                ////Download
                if (mainPresenter == null || mainPresenter.ActiveProjectContainer == null || mainPresenter.ActiveProjectContainer.Project == null)
                {
                    // With no open project, connect is disabled as well, overriding the connect
                    // state set just above.
                    cmdConnect.Enabled = InheritableBoolean.False;
                    cmdDownload.Enabled = InheritableBoolean.False;
                }
                else
                {
                    // When a project is open, download is enabled regardless of server state or
                    // user rights.
                    this.cmdDownload.Enabled = InheritableBoolean.True;
                }

                ////Online Icons on the StatusBar
                if (OnlineServer != null && OnlineServer.Connected && OnlineServer.AliveCheck())
                {
                    // The status bar state is taken from OnlineServer and its AliveCheck, not from
                    // ServerConnectorMng, which the commands above use.
                    StatusBar_Connection_Go_ONLINE();
                }
                else
                {
                    StatusBar_Connection_Go_offline();
                }
            }
            catch
            {
                // weiter machen ohne diese Änderungen anzuzeigen
            }
        }

        /// <summary>
        /// navigation panel selected panel changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uipNavigator_SelectedPanelChanged(object sender, Janus.Windows.UI.Dock.PanelActionEventArgs e)
        {
            // re-activate selected panel to force events
            uipNavigator.SelectedPanel.Activate();
        }
        #endregion

        /// <summary>
        /// This property can only be set. True disables the CC, reporting, users and Pconf
        /// navigation panels, false enables them again; the project panel is not changed.
        /// </summary>
        public bool RuntimeMode
        {

            set
            {
                bRuntimeMode = value;

                if (bRuntimeMode == false)
                {
                    uipCC.Enabled = true;
                    uipReporting.Enabled = true;
                    uipUsers.Enabled = true;
                    uipPconfPanel.Enabled = true;

                }
                else
                {
                    uipCC.Enabled = false;
                    uipReporting.Enabled = false;
                    uipUsers.Enabled = false;
                    uipPconfPanel.Enabled = false;
                }

                // Invalidate repaints the navigator so the new enabled states show at once.
                uipNavigator.Invalidate();
            }
        }
        /// <summary>
        /// This overload takes FormClosingEventArgs. It refuses to close while a download is
        /// running and otherwise switches off the client's alive check; it does not call
        /// ProjectClose, unlike the CancelEventArgs handler above.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DownloadIsRunning)
            {
                e.Cancel = true;
                return;
            }
            // Wir müssen den Aliveservice im Client noch abschalten sonst wartet der ewig auf das Alivesignal vom Server 
            EDIProxy.Instance.ServerLibrary.AliveCheckRunning = false;
        }

        /// <summary>
        /// The panel is identified by its name string. Only the panel named uipContent is refused a
        /// drop; every other panel can be dragged.
        /// </summary>
        private void uiPanelManager_DraggingPanel(object sender, PanelDragDropEventArgs e)
        {
            // verhindert das der Content verschoben wird
            if (e.Panel.Name == "uipContent")
            {
                e.CanDrop = false;
            }
        }

        /// <summary>
        /// navigation panel selected panel changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uipNavigator_SelectedPanelChanged_1(object sender, Janus.Windows.UI.Dock.PanelActionEventArgs e)
        {
            // re-activate selected panel to force events
            uipNavigator.SelectedPanel.Activate();
        }


        /// <summary>
        /// Shows the license dialog at most once per form instance, because showLicenseInfo is
        /// cleared on every call whether or not the dialog appeared. The stored ShowLicenseInfo
        /// setting lets the user turn the dialog off for good.
        /// </summary>
        private void showLicenseInfoIfNeeded()
        {

            if (showLicenseInfo)
            {
                bool showLicenseForm = true;
                // The stored setting replaces the initial true, and a missing key also reads as
                // true.
                showLicenseForm = ConfigSettings.ReadBoolean("ShowLicenseInfo", true);
                if (showLicenseForm == true)
                {
                    // License Form show 
                    frmLicenseInfo frmLicenseInfo = new frmLicenseInfo();
                    frmLicenseInfo.ShowDialog();
                    // The dialog's ShowNever choice is written back as the string "false" or
                    // "true", so clearing that option turns the dialog back on.
                    if (frmLicenseInfo.ShowNever == true)
                    {
                        ConfigSettings.WriteSetting("ShowLicenseInfo", "false");
                    }
                    else
                    {
                        ConfigSettings.WriteSetting("ShowLicenseInfo", "true");
                    }
                }


            }
            showLicenseInfo = false;
        }
        /// <summary>
        /// Designer components are disposed only when called with disposing true; then the base
        /// form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
    #endregion
}
