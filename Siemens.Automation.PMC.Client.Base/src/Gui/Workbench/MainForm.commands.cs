/*
 * Handles the main window's command-bar clicks. CommandController may claim a click first;
 * otherwise the handler switches on the command key to open dialogs, change the UI language,
 * create, open or save projects, run server actions, or switch navigator panels. CommandController
 * then gets a post step. While DisplayOnlineValues is true, most project, language and navigation
 * commands do nothing. The project-creation helpers share form state such as fullProjectFileName,
 * fileNameWOSuffix and saveFileDialog. The server helpers act only when ServerConnectorMng reports
 * a session, and a timer created on demand fires TimerEventProcessor for online checks.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using log4net;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    public partial class MainForm : Form
    {
        #region uiCommandManager_CommandClick

        /// <summary>
        /// A click takes one of three paths. If CommandClickPre returns true, the switch is skipped
        /// and only CommandClickPost runs. Otherwise the key picks a case, and unknown keys go to
        /// CommandController.CommandClick. Any exception goes to the catch blocks, which skip the
        /// post step and report the error through ExceptionService instead of letting it escape the
        /// event.
        /// </summary>
        private void uiCommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            // The wait cursor is set for the whole click. Some cases switch it back for modal
            // dialogs, and the finally block always restores the default.
            Cursor.Current = Cursors.WaitCursor;
            // SuspendLayout is paired with ResumeLayout in the finally block, so a failing command
            // cannot leave the form's layout suspended.
            this.SuspendLayout();
            try
            {
                // A true result means the controller has fully handled the click. The switch is
                // then bypassed, but CommandClickPost still runs below.
                if (!CommandController.CommandClickPre(sender, e))
                {
                    // The current content view is read once and may be null when no view is shown.
                    // Only the print cases use it, and both check it for null.
                    ContentViewControl cvc = CurrentContentView;

                    switch (e.Command.Key)
                    {
                        // The list entry itself does nothing here; the individual entries cmdMRU1
                        // to cmdMRU5 are handled further down.
                        case "cmdMRUList":
                            break;

                        case "cmdAbout":
                            // The splash form is shown modally. A form shown with ShowDialog is
                            // only hidden when it closes, not disposed, so it is disposed by hand.
                            var splash = new frmSplashScreen();
                            splash.ShowDialog(this);
                            splash.Dispose();
                            // After the about dialog, the uipCC caption is reloaded from resources
                            // for currentUICulture.
                            this.uipCC.Text = resourceManager.GetString("uipCC.Text", currentUICulture);
                            break;

                        case "cmdPrintPreview":
                            // Print preview is silently skipped when no content view is active.
                            if (cvc != null)
                            {
                                cvc.PrintPreview(this);
                            }
                            break;

                        case "cmdPrint":
                            if (cvc != null)
                            {
                                // The grid's print document is attached before the dialog opens,
                                // so the dialog edits that document's settings.
                                printDialog.Document = cvc.GridPrintDocument;

                                // The cursor goes back to default while the modal print dialog
                                // waits for the user; otherwise the wait cursor set at the top
                                // would stay on.
                                Cursor.Current = Cursors.Default;
                                DialogResult result = printDialog.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                    // The chosen printer settings are copied back onto the grid
                                    // document. Printing then happens only if those settings are
                                    // valid, so an invalid printer quietly prints nothing.
                                    cvc.GridPrintDocument.PrinterSettings = printDialog.PrinterSettings;
                                    try
                                    {
                                        // Any exception from cvc.Print rises to the outer handler,
                                        // where PMCException shows only its message and other
                                        // exceptions are shown whole.
                                        if (printDialog.PrinterSettings.IsValid)
                                        {
                                            cvc.Print();
                                        }
                                    }
                                    catch
                                    {
                                        throw;
                                    }
                                }
                            }
                            break;

                        case "cmdDownload":
                            // Download has no DisplayOnlineValues guard and runs even while online
                            // values are shown.
                            DownloadToServer();
                            break;

                        case "cmdUpload":
                            // The "break" inside this guard leaves the switch at once. The same
                            // pattern blocks most commands below while online values are
                            // displayed.
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            UploadFromServer();
                            break;

                        // Each language command passes a .NET culture name to ChangeLanguage.
                        // "zh-CHS" is the framework's neutral name for Simplified Chinese.
                        case "cmdGerman":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ChangeLanguage("de");
                            break;

                        case "cmdEnglish":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ChangeLanguage("en");
                            break;

                        case "cmdSpanish":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ChangeLanguage("es");
                            break;

                        case "cmdPortuguese":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ChangeLanguage("pt");
                            break;

                        case "cmdRussian":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ChangeLanguage("ru");
                            break;

                        case "cmdTurkish":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ChangeLanguage("tr");
                            break;

                        case "cmdChinese":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ChangeLanguage("zh-CHS");
                            break;

                        case "cmdNew":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            // NewProject can return early: when a download runs, when the user
                            // cancels the save prompt or the dialog, or when file creation fails.
                            NewProject();

                            // The project here may still be the previous one if NewProject
                            // returned early, or null if none is open. The count is therefore read
                            // only when a project exists.
                            if (mainPresenter.ActiveProjectContainer.Project != null)
                                LastMeasuringPointCount = mainPresenter.ActiveProjectContainer.Project.MeasuringPointList.Count;

                            break;

                        case "cmdOpen":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ProjectOpen();
                            // Open, Save As and Save each refresh the online icons afterwards, so
                            // the toolbar state matches the newly loaded or saved project.
                            SetOnlineIcons();
                            break;

                        case "cmdClose":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ProjectClose();
                            break;

                        case "cmdSaveAs":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ProjectSaveAs();
                            SetOnlineIcons();
                            break;

                        case "cmdSave":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ProjectSave();
                            SetOnlineIcons();
                            break;

                        case "cmdUndo":
                            // Undo and redo need an open project, because they go through that
                            // project's CommandManager. Both are skipped with no project, as well
                            // as during online display.
                            if (DisplayOnlineValues || mainPresenter.ActiveProjectContainer.Project == null)
                            {
                                break;
                            }
                            mainPresenter.ActiveProjectContainer.Project.CommandManager.Undo();
                            break;

                        case "cmdRedo":
                            if (DisplayOnlineValues || mainPresenter.ActiveProjectContainer.Project == null)
                            {
                                break;
                            }
                            mainPresenter.ActiveProjectContainer.Project.CommandManager.Redo();
                            break;

                        case "cmdExit":
                            // Close starts the normal form-closing sequence, so exit goes through
                            // the same path as closing the window.
                            Close();
                            break;

                        case "cmdProperties":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            // The properties command only unloads the startup view; that is all
                            // the shown case does.
                            UnloadStartupView();
                            break;

                        // These four keys share one branch. The command key is passed unchanged to
                        // the EDT presenter, which selects the button that has the same key.
                        case "cmdEDView":
                        case "cmdHWView":
                        case "cmdMediumsUnits":
                        case "cmdColorSettings":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            else
                            {
                                // The project panel is selected before the presenter changes its
                                // button. Activate is called last, so the panel shows the button
                                // choice already made.
                                uipNavigator.SelectedPanel = this.uipProject;
                                // The presenter comes from the active project container's
                                // PresenterFactory and is cast to EDTPanelPresenter. A null result
                                // skips the button selection but still activates the panel.
                                EDTPanelPresenter epp = (EDTPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EdtPanel);
                                if (epp != null)
                                {
                                    epp.SelectButton(e.Command.Key);
                                }
                                uipNavigator.SelectedPanel.Activate();
                            }
                            break;

                        case "cmdUM":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            else
                            {
                                // User management and archives both open uipUsers with the admin
                                // presenter. They differ only in the button key passed: "cmdUsers"
                                // or "cmdArchives".
                                uipNavigator.SelectedPanel = this.uipUsers;
                                AdminPanelPresenter app1 = (AdminPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.AdminPanel);
                                if (app1 != null)
                                {
                                    app1.SelectButton("cmdUsers");
                                }
                                uipNavigator.SelectedPanel.Activate();
                            }
                            break;

                        case "cmdArchives":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            else
                            {
                                uipNavigator.SelectedPanel = this.uipUsers;
                                AdminPanelPresenter app2 = (AdminPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.AdminPanel);
                                if (app2 != null)
                                {
                                    app2.SelectButton("cmdArchives");
                                }
                                uipNavigator.SelectedPanel.Activate();
                            }
                            break;

                        case "cmdReporting":
                            // Unlike most cases, there is no early break here. During online
                            // display only Activate runs, on whichever panel is already selected.
                            if (!DisplayOnlineValues)
                            {
                                uipNavigator.SelectedPanel = this.uipReporting;
                                ReportingPanelPresenter repp = (ReportingPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ReportingPanel);
                                // The reporting presenter's result is used without a null check,
                                // so the factory must return a presenter for ReportingPanel.
                                repp.SelectFirstButton();
                            }
                            uipNavigator.SelectedPanel.Activate();
                            break;

                        case "cmdPconf:":
                            if (!DisplayOnlineValues)
                            {
                                uipNavigator.SelectedPanel = uipPconfPanel;
                                // The Pconf panel's presenter comes from
                                // WorkbenchSingleton.PconfController rather than the project
                                // container's PresenterFactory.
                                WorkbenchSingleton.PconfController.BasePanelPresenter.SelectFirstButton();
                            }
                            uipNavigator.SelectedPanel.Activate();
                            break;

                        case "cmdCCView":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            else
                            {
                                uipNavigator.SelectedPanel = this.uipCC;
                                // Both CC commands open uipCC. Note that cmdCCTariffs asks the
                                // presenter for button "cmdTariffView", not for its own command
                                // key.
                                CCPanelPresenter ccppV = (CCPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CCPanel);
                                if (ccppV != null)
                                {
                                    ccppV.SelectButton("cmdCCView");
                                }
                                uipNavigator.SelectedPanel.Activate();
                            }
                            break;

                        case "cmdCCTariffs":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            else
                            {
                                uipNavigator.SelectedPanel = this.uipCC;
                                CCPanelPresenter ccppT = (CCPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.CCPanel);
                                if (ccppT != null)
                                {
                                    ccppT.SelectButton("cmdTariffView");
                                }
                                uipNavigator.SelectedPanel.Activate();
                            }
                            break;

                        case "cmdShowProperties":
                            // Each "show" command toggles its dock panel's Closed flag, so one
                            // command both opens and closes the panel.
                            this.uipPropertie.Closed = !this.uipPropertie.Closed;
                            // When a floating panel is reopened, its container is resized to the
                            // panel's floating size and its first child is docked to fill. This
                            // needs the container to hold at least one control.
                            if (this.uipPropertie.Closed == false && this.uipPropertie.DockState == PanelDockState.Floating)
                            {
                                this.uipPropertieContainer.Size = this.uipPropertie.FloatingSize;
                                this.uipPropertieContainer.Controls[0].Dock = DockStyle.Fill;
                            }
                            break;

                        case "cmdShowTrace":
                            this.uipTrace.Closed = !this.uipTrace.Closed;
                            if (this.uipTrace.Closed == false && this.uipTrace.DockState == PanelDockState.Floating)
                            {
                                this.uipTraceContainer.Size = this.uipTrace.FloatingSize;
                                this.uipTraceContainer.Controls[0].Dock = DockStyle.Fill;
                            }
                            break;

                        case "cmdShowLibrary":
                            this.uipLibrary.Closed = !this.uipLibrary.Closed;
                            if (this.uipLibrary.Closed == false && uipLibrary.DockState == PanelDockState.Floating)
                            {
                                this.uipLibraryContainer.Size = this.uipLibrary.FloatingSize;
                                this.uipLibraryContainer.Controls[0].Dock = DockStyle.Fill;
                            }
                            break;

                        case "cmdShowProject":
                            this.uipProject.Closed = !this.uipProject.Closed;
                            if (this.uipProject.Closed == false && this.uipProject.DockState == PanelDockState.Floating)
                            {
                                this.uipProjectContainer.Size = this.uipProject.FloatingSize;
                                this.uipProjectContainer.Controls[0].Dock = DockStyle.Fill;
                            }
                            break;

                        case "cmdRememberLayout":
                            // The checked state is stored as the string "True" or "False".
                            // saveLayoutPRM is raised so that other form code knows a layout
                            // setting was written.
                            ConfigSettings.WriteSetting("SaveLayout", cmdRememberLayout.IsChecked.ToString());
                            saveLayoutPRM = true;
                            break;

                        case "cmdReplace":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            break;

                        case "cmdEmptyRDB":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            // The three server actions below (empty runtime DB, empty archive DB,
                            // remove project) each ask for confirmation themselves and only run
                            // when a server session exists.
                            EmptyRuntimeDB();
                            break;

                        case "cmdEmptyADB":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            EmptyArchiveDB();
                            break;

                        case "cmdRemoveProject":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            RemoveProjectFromServer();
                            break;

                        case "cmdServerLog":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            GetLogFile();
                            break;

                        case "cmdConnect":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }

                            // The nag counter is reset before every connection attempt, so a new
                            // connection starts counting from zero.
                            NagDialogCounter = 0;
                            Cursor.Current = Cursors.WaitCursor;
                            ConnectToServer();
                            SetOnlineIcons();
                            // The checks short-circuit in order, so AliveCheck is only called on a
                            // non-null, connected server. Any failed check sets the status bar to
                            // offline.
                            if (OnlineServer != null && OnlineServer.Connected && OnlineServer.AliveCheck())
                            {
                                StatusBar_Connection_Go_ONLINE();
                            }
                            else
                            {
                                StatusBar_Connection_Go_offline();
                            }

                            Cursor.Current = Cursors.Default;

                            break;

                        case "cmdDisconnect":
                            // Disconnect has no DisplayOnlineValues guard, so it works even while
                            // online values are displayed.
                            DisconnectFromServer(true, false);

                            // Online-mode cleanup runs only once the connector confirms it is no
                            // longer connected. If it still reports a connection, the timer,
                            // display and runtime flag stay as they are.
                            if (!ServerConnectorMng.IsOnlineServerConnected)
                            {
                                StopOnlineCheckTimer();

                                NagDialogCounter = 0;

                                // DisableCommands(false) clears the pmc runtime flag before the
                                // online value display is stopped. The runtime toggle is then
                                // unchecked to match.
                                DisableCommands(false);
                                StopOnlineValueDisplay(true);
                                OnlineDisplayStarted = false;

                                cmdRuntime.Checked = Janus.Windows.UI.InheritableBoolean.False;

                                SetOnlineIcons();
                            }
                            // Temporary files are deleted whether or not the disconnect succeeded.
                            DeleteTempFiles();
                            break;

                        case "cmdUpdateUM":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            // Saving user management and archive management is delegated to
                            // ServerConnectorMng. Both are blocked during online display.
                            ServerConnectorMng.SaveUserManagement();
                            break;

                        case "cmdUpdateArch":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            ServerConnectorMng.SaveArchiveManagement();
                            break;

                        case "cmdRuntime":
                            {
                                Cursor.Current = Cursors.WaitCursor;
                                // OnlineDisplayStarted makes this command a toggle: the first
                                // click starts the online display and the next click stops it.
                                if (!OnlineDisplayStarted)
                                {

                                    // Before starting, the project panel is brought to the front,
                                    // and the EDT presenter is moved to a view the online display
                                    // can use.
                                    EDTPanelPresenter epp = (EDTPanelPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.EdtPanel);

                                    if (uipNavigator.SelectedPanel != uipProject)
                                    {
                                        uipNavigator.SelectedPanel = this.uipProject;
                                        uipNavigator.SelectedPanel.Activate();
                                    }
                                    // If the ED view is already selected it is kept and only the
                                    // selector is forced to "uiRBMode1". Any other button is
                                    // replaced by the HW view with that selector in one call.
                                    if (epp.SelectedButton() != "cmdEDView" && epp.SelectedButton() != "cmdHWView")
                                    {
                                        epp.SelectButtonAndSelector("cmdHWView", "uiRBMode1");
                                    }
                                    if (epp.SelectedSelector() != "uiRBMode1")
                                    {
                                        epp.SelectSelector("uiRBMode1");
                                    }

                                    // Start and stop mirror each other: the pmc runtime flag, the
                                    // value display and OnlineDisplayStarted change together, and
                                    // the icons are refreshed last.
                                    DisableCommands(true);
                                    StartOnlineValueDisplay();
                                    OnlineDisplayStarted = true;
                                    SetOnlineIcons();
                                }
                                else
                                {
                                    DisableCommands(false);
                                    StopOnlineValueDisplay(true);
                                    OnlineDisplayStarted = false;
                                    SetOnlineIcons();
                                }

                                Cursor.Current = Cursors.Default;

                            }
                            break;


                        case "cmdContents":
                            // All three help commands open the file in helpProvider.HelpNamespace,
                            // each at a different HelpNavigator page.
                            Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TableOfContents);
                            break;

                        case "cmdIndex":
                            Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.Index);
                            break;

                        case "cmdSearch":
                            Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.Find, "");
                            break;

                        case "cmdMRU1":
                        case "cmdMRU2":
                        case "cmdMRU3":
                        case "cmdMRU4":
                        case "cmdMRU5":
                            // Picking an MRU entry here only refreshes the online icons.
                            SetOnlineIcons();
                            break;
                        // Three keys, including the "cmdForeward" spelling, lead to the same
                        // forward step in navigationManager.
                        case "cmdForwardTB":
                        case "cmdForward":
                        case "cmdForeward":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            navigationManager.Forward();
                            break;

                        // Backward has a toolbar and a menu key. Like forward, it is blocked
                        // during online display.
                        case "cmdBackward":
                        case "cmdBackwardTB":
                            if (DisplayOnlineValues)
                            {
                                break;
                            }
                            navigationManager.Backward();
                            break;
                        case "cmdShowFWUpdateDeviceMenu":
                            // Each firmware or bootloader menu option stores its checked state as
                            // "True" or "False" under its own setting name.
                            ConfigSettings.WriteSetting("ShowFWUpdateDeviceMenu", cmdShowFWUpdateDeviceMenu.IsChecked.ToString());
                            break;
                        case "cmdShowFWUpdateModuleMenu":
                            ConfigSettings.WriteSetting("ShowFWUpdateModuleMenu", cmdShowFWUpdateModuleMenu.IsChecked.ToString());
                            break;
                        case "cmdShowBootloaderUpdateMenu":
                            ConfigSettings.WriteSetting("ShowBootloaderUpdateMenu", cmdShowBootloaderUpdateMenu.IsChecked.ToString());
                            break;
                        default:
                            // Keys not listed here go to the CommandController. If it does not
                            // handle the key either, a message naming the key is shown.
                            if (!CommandController.CommandClick(sender, e))
                            {
                                MessageBox.Show(string.Format(Siemens.Automation.PMC.Properties.Resources.msgFunctionNotFound, e.Command.Key));
                            }
                            break;
                    }
                }
                // The post step runs whether Pre claimed the click or the switch handled it. It is
                // skipped when any earlier step threw.
                CommandController.CommandClickPost(sender, e);
            }
            catch (TargetInvocationException rootEx)
            {
                // A TargetInvocationException wraps an exception thrown by a member called through
                // reflection. If the inner exception is a PMCException, only its message is shown.
                if (rootEx.InnerException is PMCException)
                {
                    ExceptionService.Show(rootEx.InnerException.Message);
                }
                else
                {
                    // For other inner exceptions, a generic "property not valid" text is shown.
                    // The inner message is added as details when there is one; otherwise only the
                    // generic text is shown.
                    string message = null;
                    if (rootEx.InnerException != null)
                    {
                        message = rootEx.InnerException.Message;
                    }
                    string s = Siemens.Automation.PMC.Properties.Resources.expPropertyIsNotValid;
                    string propertyName = String.Format(s);
                    if (message != null)
                    {
                        ExceptionService.ShowMessageAndDetails(propertyName, message, rootEx.InnerException, false);
                    }
                    else
                    {
                        ExceptionService.Show(propertyName);
                    }
                }
            }
            catch (PMCException ex)
            {
                // A PMCException thrown directly shows only its message. Any other exception is
                // handed whole to ExceptionService.
                ExceptionService.Show(ex.Message);
            }
            catch (Exception ex)
            {
                ExceptionService.Show(ex);
            }
            finally
            {
                // The finally block resumes layout and resets the cursor on every path, including
                // handled exceptions.
                this.ResumeLayout();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        #region SelectLogFile

        private string SelectLogFile(ArrayList allLogFiles)
        {
            string fileName = "";

            return fileName;
        }
        #endregion
        #region NewProject

        /// <summary>
        /// Creates a new project file. It closes the current project, disconnects from the server,
        /// creates and binds the new project, saves it at once and wires its events. Only
        /// IOException is caught here; other exceptions reach the command handler's catch blocks.
        /// </summary>
        private void NewProject()
        {
            try
            {
                // A running download blocks the new project. The warning names fileNameWOSuffix,
                // which at this point is still the current project's name.
                if (DownloadIsRunning)
                {
                    MessageBox.Show(String.Format(Siemens.Automation.PMC.Properties.Resources.msgCannotCloseApp, fileNameWOSuffix),
                        titleCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A false result means the user cancelled the save prompt, and the current project
                // is left untouched.
                if (!AskToSaveProject())
                {   // cancel....
                    return;
                }

                // open last used directory
                string directoryname = ConfigSettings.ReadSetting("OpenDirectory");
                // A missing or empty setting falls back to the user's Personal (documents) folder.
                if (directoryname == null || directoryname.Equals(""))
                {
                    directoryname = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                // change initial directory to open file dialog and save the new directoryname, to prevent DialogError as win2k SP4
                saveFileDialog.InitialDirectory = directoryname;

                saveFileDialog.Filter = projectFilter;
                // FilterIndex counts from 1, so the first filter in projectFilter is preselected.
                // The file need not exist, because a new one is being created.
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.Title = resourceManager.GetString("cmdNew.ToolTipText", currentUICulture);

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {

                    // The current project is closed and the startup view unloaded only after the
                    // user confirms the dialog; cancelling keeps the old project open.
                    ProjectClose(false);
                    UnloadStartupView();
                    string fileName = saveFileDialog.FileName;
                    fullProjectFileName = fileName;
                    string fname = System.IO.Path.GetFileName(fileName);
                    string directory = System.IO.Path.GetDirectoryName(fileName);
                    // Example: "D:\Projects\Line1.ext" gives fname "Line1.ext", directory
                    // "D:\Projects" and fileNameWOSuffix "Line1". CreateProject receives "Line1"
                    // and "D:\Projects".
                    fileNameWOSuffix = System.IO.Path.GetFileNameWithoutExtension(fileName);

                    // The client disconnects from the server before the new project is created.
                    DisconnectFromServer(false, false);

                    Cursor.Current = Cursors.WaitCursor;

                    // Creation goes ahead only when both the name and the directory are non-empty;
                    // otherwise nothing more happens and no project is created.
                    if (fname.Length > 0 && directory.Length > 0)
                    {
                        ConfigSettings.WriteSetting("OpenDirectory", directory);
                        // The path is remembered as the next start directory and as an MRU entry
                        // before creation, so these settings are written even if creation later
                        // throws.
                        ConfigSettings.SaveMruEntry(fileName);
                        UpdateMRUList();

                        // must be different!!!
                        mainPresenter.ActiveProjectContainer.Factory.ActualCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
                        // The factory's culture is set from the thread's UI culture before
                        // CreateProject, so the project is built with that culture.
                        mainPresenter.ActiveProjectContainer.CreateProject(fileNameWOSuffix, directory);
                        UIPresenterBinding(fname);
                        // The new project is saved right after binding, so its file exists on disk
                        // at once.
                        ProjectSave();

                        if (mainPresenter.ActiveProjectContainer.Project != null)
                        {
                            // Handlers are attached to the newly created project instance only.
                            // Its license-point and property changes then reach this form.
                            mainPresenter.ActiveProjectContainer.Project.LicensePointsChangedEvent += new EventHandler<EventArgs>(Project_LicensePointsChangedEvent);
                            mainPresenter.ActiveProjectContainer.Project.PropertyChanged += new EventHandler<PropertyChangedEventArgs>(Project_PropertyChanged);

                            UpdatePowerTagsDisplay(false);
                        }

                        SetOnlineIcons();
                        //reset NavigationManager
                        navigationManager.Reset();
                    }
                }
            }
            catch (IOException dirException)
            {
                // An IOException during creation is logged as an already-existing project along
                // with its message. The level checks avoid building log strings when logging is
                // off.
                if (logger.IsInfoEnabled)
                    logger.Info("the project " + fileNameWOSuffix + " allready exist!");

                if (logger.IsErrorEnabled)
                    logger.Error(dirException.Message);

                // The startup view is reloaded because it was unloaded before creation was
                // attempted.
                LoadStartupView();

                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgFileCouldNotBeCreated,
                    Siemens.Automation.PMC.Properties.Resources.msgFileCouldNotBeCreatedCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Switches runtime mode by setting pmc.runtimeModeStatus. It does nothing when pmc is
        /// null.
        /// </summary>
        private void DisableCommands(bool Disable)
        {
            if (pmc != null) { pmc.runtimeModeStatus = Disable; }
        }
        #endregion

        #region NewUploadProject

        // this functions don't open the files it uploads
        private bool NewUploadProject()
        {
            // While a download runs, the user is warned and the method returns true without
            // creating anything.
            if (DownloadIsRunning)
            {
                MessageBox.Show(String.Format(Siemens.Automation.PMC.Properties.Resources.msgCannotCloseApp, fileNameWOSuffix),
                    titleCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            // Returns false when the user cancels the save prompt, cancels the dialog, or when
            // project creation throws. Unlike NewProject, it adds no MRU entry and does not save
            // the new project.
            if (!AskToSaveProject())
            {   // cancel....
                return false;
            }

            // open last used directory
            string directoryname = ConfigSettings.ReadSetting("OpenDirectory");
            if (directoryname == null || directoryname.Equals(""))
            {
                // Unlike NewProject, the fallback here is the executable's folder.
                directoryname = Application.StartupPath;
            }
            // change initial directory to open file dialog and save the new directoryname, to prevent DialogError as win2k SP4
            saveFileDialog.InitialDirectory = directoryname;

            saveFileDialog.Filter = projectFilter;
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.Title = resourceManager.GetString("cmdNew.ToolTipText", currentUICulture);

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The parameterless ProjectClose is used here, and there is no server disconnect
                // as in NewProject.
                ProjectClose();

                UnloadStartupView();
                string fileName = saveFileDialog.FileName;
                fullProjectFileName = fileName;
                string fname = System.IO.Path.GetFileName(fileName);
                string directory = System.IO.Path.GetDirectoryName(fileName);
                fileNameWOSuffix = System.IO.Path.GetFileNameWithoutExtension(fileName);
                Cursor.Current = Cursors.WaitCursor;

                if (fname.Length > 0 && directory.Length > 0)
                {
                    ConfigSettings.WriteSetting("OpenDirectory", directory);
                    mainPresenter.ActiveProjectContainer.Factory.ActualCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    // Every exception from creation or binding is logged and turned into a false
                    // result, so a caller only learns of failure through the return value.
                    try
                    {
                        mainPresenter.ActiveProjectContainer.CreateProject(fileNameWOSuffix, directory);
                        UIPresenterBinding(fname);
                    }
                    catch (Exception dirException)
                    {
                        if (logger.IsInfoEnabled)
                            logger.Info("the project " + fileNameWOSuffix + " allready exist!");

                        if (logger.IsErrorEnabled)
                            logger.Error(dirException.Message);

                        return false;
                    }
                    SetOnlineIcons();
                    return true;
                }
            }
            else
            {
                return false;
            }
            // Reached when the dialog was confirmed but the name or directory was empty; the
            // result is still true.
            return true;
        }
        #region ServerFunctions
        /// <summary>
        /// Removes the current project from the server after a Yes/No confirmation. Icons are
        /// refreshed only when the connector reports that the removal succeeded.
        /// </summary>
        private void RemoveProjectFromServer()
        {
            if (ServerConnectorMng.SessionExist)
            {
                // The Yes default is always replaced by the user's answer on the next line.
                DialogResult result = DialogResult.Yes;
                result = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgSureRemoveProjectFromServer,
                    Siemens.Automation.PMC.Properties.Resources.txtRemoveProjectFromServer, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    if (ServerConnectorMng.RemoveProjectFromServer())
                    {
                        SetOnlineIcons();
                    }
                }
            }
            else
            {
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgNoConnection);
            }
        }
        /// <summary>
        /// Empties the runtime database after confirmation. Without a session, only a "no
        /// connection" message appears.
        /// </summary>
        private void EmptyRuntimeDB()
        {
            if (ServerConnectorMng.SessionExist)
            {
                DialogResult result = DialogResult.Yes;
                result = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgEmptyRuntimeDB,
                    Siemens.Automation.PMC.Properties.Resources.txtEmptyRtDb, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    ServerConnectorMng.EmptyRuntimeDatabase();
                }
            }
            else
            {
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgNoConnection);
            }
        }
        private void EmptyArchiveDB()
        {
            if (ServerConnectorMng.SessionExist)
            {
                DialogResult result = DialogResult.Yes;
                // Unsaved archive configuration blocks emptying. The user must save those changes
                // first, or they would be lost when the manager is reloaded below.
                if (ServerConnectorMng.ArchiveConfigManager.Dirty)
                {
                    MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgArchiveManagement_SaveChangesBefore,
                        Siemens.Automation.PMC.Properties.Resources.msgArchiveManagement_Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                result = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgEmptyArchiveDB,
                    Siemens.Automation.PMC.Properties.Resources.txtArchiveDb, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    ServerConnectorMng.EmptyArchiveDatabase();
                    // After emptying, the archive manager is cleared and loaded again from the
                    // server, so the client holds the configuration that matches the empty
                    // database.
                    ServerConnectorMng.ArchiveConfigManager = null;
                    ServerConnectorMng.LoadArchiveManagement();
                }
            }
            else
            {
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgNoConnection);
            }
        }
        private void TestDBConection()
        {
            if (ServerConnectorMng.SessionExist)
            {
            }
        }

        #endregion

        #endregion

        #region StartOnlineCheckTimer
        /// <summary>
        /// Creates the online-check timer on first use and starts it. The Tick handler is attached
        /// only when the timer is created, so repeated starts never add a second handler.
        /// </summary>
        private void StartOnlineCheckTimer()
        {
            if (onlinemodeCheckTimer == null)
            {
                onlinemodeCheckTimer = new System.Windows.Forms.Timer();
                onlinemodeCheckTimer.Tick += new System.EventHandler(TimerEventProcessor);
                onlinemodeCheckTimer.Interval = OnlineModeCheckEventDelay; // interval is in ms!
            }

            // After the creation block the timer is never null, so every call starts it. Starting
            // a timer that is already running has no further effect.
            if (onlinemodeCheckTimer != null)
            {
                onlinemodeCheckTimer.Start();
            }
        }
        #endregion
        #region StopOnlineCheckTimer
        /// <summary>
        /// Stopping disposes the timer and clears the field, so the next StartOnlineCheckTimer
        /// builds a fresh timer with a single Tick handler.
        /// </summary>
        private void StopOnlineCheckTimer()
        {
            if (onlinemodeCheckTimer != null)
            {
                onlinemodeCheckTimer.Stop();
                onlinemodeCheckTimer.Dispose();
                onlinemodeCheckTimer = null;
            }
        }
        #endregion
    }
}
