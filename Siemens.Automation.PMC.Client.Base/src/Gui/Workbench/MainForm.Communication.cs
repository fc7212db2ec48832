/*
 * Drives the main window's server session: logging in to a server, disconnecting, uploading a
 * project from the server, downloading the open project to it, fetching server log files for
 * viewing, and showing license-point usage in the status bar. Upload and download hand the
 * transfer to a BackgroundWorker and then block the window with a modal progress form. The
 * completion handler then saves and reopens the project and re-registers online values. The flags
 * DownloadIsRunning, DownloadDialogOpen, ProjectWasCreated and DownloadSuccess carry state between
 * the UI-side starter methods and the worker's start and completion handlers.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.GridEx;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using System.Runtime.Remoting.Lifetime;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;
using Janus.Windows.FilterEditor;
using System.CodeDom.Compiler;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// Inital class of the framework, holding references to all basic components of the main window.
    /// </summary>
    public partial class MainForm
    {
        #region Properties
        #endregion


        #region Communication
        /// <summary>
        /// Turns live value display off and, when a server session exists, tells the project grid
        /// presenter to drop its measuring-point registrations. ClearDisplay is passed through to
        /// the grid; the upload paths pass false and then call StartOnlineValueDisplay, which
        /// re-registers the points against the current OnlineServer without blanking the grid in
        /// between.
        /// </summary>
        private void StopOnlineValueDisplay(bool ClearDisplay)
        {
            this.DisplayOnlineValues = false;
            if (at != null)
            {
                at(this, EventArgs.Empty);
            }
            // Without an OnlineServer only the form-level flag changes; the grid presenter is left
            // untouched.
            if (this.OnlineServer != null)
            {
                // The presenter is fetched from the active project container on each call, so it
                // always belongs to whichever project is open at that moment.
                GridEx.ProjectGridExPresenter _PGrid = (GridEx.ProjectGridExPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ProjectGridEx);
                if (_PGrid != null)
                {
                    _PGrid.DisplayOnlineValues = false;
                    _PGrid.unregisterMeasuringPoint(ClearDisplay);
                }
            }
        }
        /// <summary>
        /// Mirror of StopOnlineValueDisplay: sets the form flag, and if a server session exists,
        /// switches the project grid to online mode and registers its measuring points with
        /// OnlineServer so values start arriving.
        /// </summary>
        private void StartOnlineValueDisplay()
        {
            this.DisplayOnlineValues = true;
            if (at != null)
            {
                at(this, EventArgs.Empty);
            }
            if (this.OnlineServer != null)
            {
                GridEx.ProjectGridExPresenter _PGrid = (GridEx.ProjectGridExPresenter)mainPresenter.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.ProjectGridEx);
                if (_PGrid != null)
                {
                    _PGrid.DisplayOnlineValues = true;
                    _PGrid.registerMeasuringPoint(this.OnlineServer);
                }
            }
        }
        /// <summary>
        ///  Disconnect from Server
        /// </summary>
        private void DisconnectFromServer(Boolean AskBeforeDisC, Boolean ConnectionIsDead)
        {
            // An upload or download worker is still active, so nothing is torn down; the message
            // names the current file without its suffix.
            if (DownloadIsRunning)
            {
                MessageBox.Show(string.Format(Siemens.Automation.PMC.Properties.Resources.msgCannotCloseApp, fileNameWOSuffix), titleCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // With no open project the method does nothing at all, not even status bar updates.
            if (mainPresenter.ActiveProjectContainer.Project != null)
            {
                if (ServerConnectorMng.OnlineServer != null)
                {
                    // Defaults to Yes so that a silent call (AskBeforeDisC false) always proceeds
                    // with the disconnect.
                    DialogResult Answer = DialogResult.Yes;
                    if (AskBeforeDisC)
                    {
                        Answer = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Disconnect, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Disconect_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    }
                    else
                        Answer = DialogResult.Yes;

                    if (Answer == DialogResult.Yes)
                    {
                        // Display is stopped first with clearing, so the grid no longer holds
                        // stale values once the session is gone.
                        StopOnlineValueDisplay(true);

                        // When the caller already knows the link is dead, the admin-panel check is
                        // skipped to avoid talking to an unreachable server; otherwise it runs
                        // while the session is still alive and connected, which is why it comes
                        // before Disconnect.
                        if (!ConnectionIsDead)
                        {
                            if (ServerConnectorMng.IsOnlineServerAlive && ServerConnectorMng.IsOnlineServerConnected)
                            {
                                ServerConnectorMng.CheckAdminPanelChanges(true);
                            }
                        }

                        ServerConnectorMng.Disconnect();

                        StatusBar_Connection_Go_offline();
                        // Raised after Disconnect so listeners see the offline state when they
                        // reload user or archive data.
                        ServerConnectorMng.FireUserOrArchiveChanged();

                    }
                }
                else
                {
                    // No server session exists; the user is only told so when the call was
                    // interactive, but the local online state is reset either way.
                    if (AskBeforeDisC)
                    {
                        MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgNoConnection);
                    }
                    StopOnlineValueDisplay(true);
                    StatusBar_Connection_Go_offline();
                    // Only this no-session branch stops the online check timer here.
                    StopOnlineCheckTimer();
                }
            }
        }
        #endregion

        #region Tools
        /// <summary>
        /// View an opened server logfile
        /// </summary>
        private void ViewServerLogFile(string selectedLogfile)
        {
            // NotpadProcess is a single reused Process object, so only one log viewer runs at a
            // time.
            try
            {
                // FileName differs from "notepad" before the first start; after that a new start
                // is allowed only once the previous editor has exited.
                if (NotpadProcess.StartInfo.FileName != "notepad" || NotpadProcess.HasExited)
                {
                    NotpadProcess.StartInfo.FileName = "notepad";
                    // The path is wrapped in quotes so that a temp path containing spaces reaches
                    // the editor as one argument.
                    NotpadProcess.StartInfo.Arguments = "\"" + selectedLogfile + "\"";
                    NotpadProcess.Start();
                }
            }
            catch (Exception ex)
            {
                // Start failures are only written to the console; the caller gets no error and the
                // temp file is still registered for deletion.
                System.Console.WriteLine("Exception Occurred :{0},{1}", ex.Message, ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Disable all relevant commands
        /// </summary>
        /// <param name="Flag"></param>
        private void EnableServerLogMenu(Boolean Flag)
        {
        }

        /// <summary>
        /// Has the Process.Exited signature; it deletes the temporary log copies collected in
        /// TmpFileCollection once the editor closes.
        /// </summary>
        private void NotpadProcess_Exited(object sender, EventArgs e)
        {
            EnableServerLogMenu(true);
            TmpFileCollection.Delete();
        }
        
        /// <summary>
        /// Public cleanup entry that tolerates a missing TmpFileCollection, unlike the exit
        /// handler, which calls Delete directly.
        /// </summary>
        public void DeleteTempFiles()
        {
            if (TmpFileCollection != null)
            {
                TmpFileCollection.Delete();
            }
        }
        /// <summary>
        /// Lets the user pick one of the server's log files, copies it to the temp folder and opens
        /// it. It uses the same "editor not running" test as ViewServerLogFile, so a second log
        /// cannot be opened while one is still shown.
        /// </summary>
        public void GetLogFile()
        {
            if (NotpadProcess.StartInfo.FileName != "notepad" || NotpadProcess.HasExited)
            {
                // A server session is required because the file list and the file contents both
                // come from the server.
                if (ServerConnectorMng.SessionExist)
                {
                    ArrayList sortedList = ServerConnectorMng.GetAllLogFiles();

                    // The chooser is filled from sortedList, so its Selection index addresses the
                    // same entry in sortedList when the file is copied below.
                    FrmChooseFile.FillList(sortedList);
                    FrmChooseFile.ShowDialog();

                    // A negative Selection means the dialog was left without a choice, and nothing
                    // is copied.
                    if (FrmChooseFile.Selection >= 0)
                    {
                        // Path.GetTempPath returns a path ending in a directory separator, so
                        // plain concatenation yields a valid file path, e.g. a temp folder plus
                        // "server.log".
                        string logFilePathInTemp = Path.GetTempPath() + FrmChooseFile.SelectedString;
                        ServerConnectorMng.CreateTempLogFile(logFilePathInTemp, sortedList[FrmChooseFile.Selection].ToString());
                        ViewServerLogFile(logFilePathInTemp);
                        // Registered after viewing so the copy is removed later by
                        // NotpadProcess_Exited or DeleteTempFiles.
                        TmpFileCollection.AddFile(logFilePathInTemp, false);
                    }
                }

                else
                {
                    System.Windows.Forms.MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgNoConnection);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgLogIsOpened);
            }
        }



        ///<summary>
        ///The recorder hands out the message from servers in this method
        ///</summary>
        public void DownloadMessageUpdate(string Msg)
        {
            // Messages are forwarded only while a progress form exists; with none open they are
            // dropped.
            if (FrmDownloadRunning != null)
            {
                FrmDownloadRunning.Messages = Msg;
            }
        }
        #endregion
        #region Upload

        /// <summary>
        /// Starts an upload of the server's project into the client. It refuses while the open
        /// project has unsaved changes. It prepares a target project if none is open, then runs
        /// UploadStart on a BackgroundWorker and shows the progress form modally until UploadEnd
        /// lets it close.
        /// </summary>
        private void UploadFromServer()
        {
            StatusBar_ShowText("");
            // An upload replaces the open project, so unsaved edits would be lost; the user must
            // save first.
            if (mainPresenter.ActiveProjectContainer.Project != null && mainPresenter.ActiveProjectContainer.Project.Dirty)
            {
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgUploadProjectNotSaved, Siemens.Automation.PMC.Properties.Resources.msgUploadProject_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (mainPresenter.ActiveProjectContainer.Project != null)
            {
                // When the project's hardware tree root is a Server, its port and IP address
                // prefill the login dialog.
                if (mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data is Server)
                {
                    FrmDownload.Port = ((Server)mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data).Port;
                    FrmDownload.Address = ((Server)mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data).IPAddress;
                }
            }
            // No project open: a fresh one is created to receive the upload. If that fails, online
            // display is restarted and the upload is abandoned.
            if (mainPresenter.ActiveProjectContainer.Project == null)
            {
                if (NewUploadProject() == false)
                {
                    MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgUploadAborted, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (FrmDownloadRunning != null)
                    {
                        FrmDownloadRunning.Messages = Siemens.Automation.PMC.Properties.Resources.msgUploadAborted;
                    }

                    //Continue display of online Values
                    // only if not already shutdown
                    if (pmc != null && pmc.runtimeModeStatus == true)
                    {
                        StopOnlineValueDisplay(false);
                        StartOnlineValueDisplay();
                    }

                    return;
                }
                else
                {
                    // Tells UploadEnd that the open project was created just for this upload, so
                    // it must not create yet another one and must discard it if the upload fails.
                    ProjectWasCreated = true;
                }
            }


            // Cleared so that UploadEnd's null test reflects only the result of this run.
            ServerConnectorMng.UploadProject = null;

            // Short-circuits: an existing connection skips the login dialog, and the dialog is
            // only shown when not connected.
            if (ServerConnectorMng.IsOnlineServerConnected || DialogResult.OK == FrmDownload.ShowDialog())
            {
                StatusBar_ShowText("");
                //Do the download in a background thread
                BackgroundWorker b = new BackgroundWorker();
                b.DoWork += new System.ComponentModel.DoWorkEventHandler(UploadStart);
                b.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(UploadEnd);
                // The worker starts before the progress form is created. ShowDialog below blocks
                // this method, while the worker and then UploadEnd keep running.
                b.RunWorkerAsync(this);
                //Open Progress form and wait for end of download job
                if (FrmDownloadRunning != null)
                {
                    // Any earlier progress form is closed and dropped so that messages go to the
                    // new one only.
                    FrmDownloadRunning.Close();
                    FrmDownloadRunning = null;
                }

                FrmDownloadRunning = new frmDownloadProgress(this, Siemens.Automation.PMC.Properties.Resources.msgUploadProject_Caption);
                // DownloadDialogOpen is set here and again in UploadStart; UploadEnd clears it on
                // every path.
                DownloadDialogOpen = true;
                //because we dont want that the colors in the grid disappear after the disconnect of the user. So we have to do this.
                FrmDownloadRunning.StartOnlineCheckTimer();
                FrmDownloadRunning.ShowDialog();
            }
            else
            {
                // Login was cancelled. A project created only for this upload is closed with its
                // Dirty flag cleared first, and DownloadSuccess is reset.
                if (ProjectWasCreated)
                {
                    mainPresenter.ActiveProjectContainer.Project.Dirty = false;
                    ProjectClose();
                    DownloadSuccess = false;
                }
            }
        }
        /// <summary>
        /// Completion handler for UploadStart. A non-null UploadProject means the server transfer
        /// succeeded. The received project then takes over the name and storage location of the
        /// open project, is saved through the factory and reopened from disk. Otherwise any project
        /// created only for the upload is discarded. Both paths end by clearing the run flags,
        /// closing the progress bar and re-enabling connect and disconnect.
        /// </summary>
        private void UploadEnd(object sender, RunWorkerCompletedEventArgs e)
        {

            if (ServerConnectorMng.UploadProject != null)
            {
                ProgressBar_SetValue(100);
                // An existing project was open when the upload began, so a new project is created
                // now to supply the storage name and path that the uploaded data will be saved
                // under.
                if (!ProjectWasCreated)
                {
                    StatusBar_ShowText(Siemens.Automation.PMC.Properties.Resources.msgCreateProject);
                    // Cleared so that replacing the current project does not count as unsaved
                    // work.
                    mainPresenter.ActiveProjectContainer.Project.Dirty = false;
                    // Creating the target project failed: the upload is abandoned, the run flags
                    // are cleared and online display is re-registered before returning early.
                    if (NewUploadProject() == false)
                    {
                        MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgUploadAborted, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        StatusBar_ShowText(Siemens.Automation.PMC.Properties.Resources.msgUploadAborted);
                        if (FrmDownloadRunning != null)
                        {
                            FrmDownloadRunning.EnableCloseButton = true;
                            FrmDownloadRunning.Messages = Siemens.Automation.PMC.Properties.Resources.msgUploadAborted;
                            ProgressBar_SetValue(0);
                        }
                        ServerConnectorMng.UploadProject = null;
                        DownloadIsRunning = false;
                        DownloadDialogOpen = false;
                        if (pmc != null && pmc.runtimeModeStatus == true)
                        {
                            StopOnlineValueDisplay(false);
                            StartOnlineValueDisplay();
                        }
                        SetOnlineIcons();
                        return;
                    }
                }
                try
                {
                    StatusBar_ShowText(Siemens.Automation.PMC.Properties.Resources.msgPrepareProject);
                    ProjectWasCreated = false;
                    // Storage data is read from the open project before ProjectClose, because the
                    // active project is gone afterwards.
                    string StorageName = MainPresenter.ActiveProjectContainer.Project.StorageName;
                    string StoragePath = MainPresenter.ActiveProjectContainer.Project.StoragePath;
                    string ProjectName = MainPresenter.ActiveProjectContainer.Project.Name;
                    ServerConnectorMng.UploadProject.Name = ProjectName;
                    ServerConnectorMng.UploadProject.StorageName = StorageName;
                    ServerConnectorMng.UploadProject.StoragePath = StoragePath;

                    mainPresenter.ActiveProjectContainer.Project.Dirty = false;
                    ProjectClose();
                    if (FrmDownloadRunning != null)
                    {
                        FrmDownloadRunning.Messages = Siemens.Automation.PMC.Properties.Resources.msgUploadSavingProject;
                    }
                    // Marks the saved project as matching what the server runs.
                    ServerConnectorMng.UploadProject.Downloaded = true;

                    MainPresenter.ActiveProjectContainer.Factory.SaveProjectAndCustomObjectLibrary((Project)ServerConnectorMng.UploadProject);
                    MainPresenter.ActiveProjectContainer.Factory.CloseProject((Project)ServerConnectorMng.UploadProject);
                    // Reopens the saved file; e.g. StoragePath "C:\Work", StorageName "Line1" and
                    // a projectSuffix "ext" give "C:\Work\Line1.ext".
                    ProjectOpen(StoragePath + @"\" + StorageName + "." + projectSuffix, false);
                    ProgressBar_SetValue(100);
                    StatusBar_ShowText(Siemens.Automation.PMC.Properties.Resources.msgUploadFinishedsuccessfully);
                    if (FrmDownloadRunning != null)
                    {
                        FrmDownloadRunning.Messages = Siemens.Automation.PMC.Properties.Resources.msgUploadFinishedsuccessfully;
                    }
                }
                catch
                {
                    ProjectClose();
                    StatusBar_ShowText(Siemens.Automation.PMC.Properties.Resources.msgUploadFailed);
                    DownloadIsRunning = false;
                    DownloadDialogOpen = false;
                    ProjectWasCreated = false;
                    ProgressBar_SetValue(0);
                }
                // A value of -1 makes UpdatePowerTagsDisplay show "?" for granted and remaining
                // points until a fresh value arrives.
                ServerConnectorMng.GrantedLicensePoints = -1;

                //***************************************************************
                // Binding Property Dirty of The Project Object to Project_Tree
                //***************************************************************
                if (MainPresenter.ActiveProjectContainer.Project != null)
                {
                    // The reopened project is a new object, so its license-point and
                    // property-change events need fresh handlers before the license display is
                    // refreshed.
                    MainPresenter.ActiveProjectContainer.Project.LicensePointsChangedEvent += new EventHandler<EventArgs>(Project_LicensePointsChangedEvent);
                    mainPresenter.ActiveProjectContainer.Project.PropertyChanged += new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(Project_PropertyChanged);
                    // Passing false means no license warning box appears at the end of the upload.
                    UpdatePowerTagsDisplay(false);

                    ProgressBar_SetValue(100);
                    StatusBar_ShowText(Siemens.Automation.PMC.Properties.Resources.msgUploadFinishedsuccessfully);
                    if (FrmDownloadRunning != null)
                    {
                        FrmDownloadRunning.Messages = Siemens.Automation.PMC.Properties.Resources.msgUploadFinishedsuccessfully;
                    }
                }

                DownloadIsRunning = false;
                DownloadDialogOpen = false;
                //Resume reading the online values again.
                // Only if we still have a valide pmc
                if (pmc != null && pmc.runtimeModeStatus == true)
                {
                    StopOnlineValueDisplay(false);
                    StartOnlineValueDisplay();
                }
                SetOnlineIcons();
            }
            else
            {
                // UploadProject is null, so the transfer failed or returned nothing; only a worker
                // exception (e.Error) produces a message box.
                if (e.Error != null)
                {
                    StatusBar_ShowText(Siemens.Automation.PMC.Properties.Resources.msgUploadFailed);
                    MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgUploadFailed, Siemens.Automation.PMC.Properties.Resources.msgUploadProject_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // Clearing pmc also makes the later runtime-mode checks skip re-registering online
                // values.
                pmc = null;
                mainPresenter.ActiveProjectContainer.Project.Dirty = false;
                DownloadIsRunning = false;
                DownloadDialogOpen = false;
                if (ProjectWasCreated)
                {
                    ProjectClose();
                }
                ProjectWasCreated = false;
            }
            // Common tail for both outcomes: clears the run flags, closes the progress bar and
            // re-enables the connect and disconnect commands. It also sets EnableCloseButton so
            // the modal progress form in UploadFromServer can be dismissed.
            if (DownloadSuccess)
            {
                ProgressBar_SetValue(100);
            }
            ProjectWasCreated = false;
            ProgressBar_Close();
            DownloadIsRunning = false;
            DownloadDialogOpen = false;
            cmdDisconnect.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            cmdConnect.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            // Only if we still have a valid pmc
            if (pmc != null && pmc.runtimeModeStatus == true)
            {
                StopOnlineValueDisplay(false);
                StartOnlineValueDisplay();
            }
            SetOnlineIcons();
            if (FrmDownloadRunning != null)
            {
                FrmDownloadRunning.EnableCloseButton = true;
            }
        }
        /// <summary>
        /// Worker body for the upload. It collects the login data from FormDownload and calls
        /// ServerConnectorMng.Upload, which fills UploadProject. It reports progress at 5 before
        /// the transfer and 95 after it, and leaves UploadProject null on failure so UploadEnd
        /// takes its failure path.
        /// </summary>
        private void UploadStart(object sender, DoWorkEventArgs e)
        {
            DownloadIsRunning = true;
            ServerConnectorMng.UploadProject = null;
            // Worker threads start with their own culture, so the form's UI culture is copied over
            // to make resource strings from this thread match the window's language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = ((MainForm)e.Argument).currentUICulture;
            ProgressBar_Open();
            // The trace presenter is emptied and handed to the DownloadListener so the transfer's
            // messages appear in a clean trace view.
            TracePresenter tracePresenter = (TracePresenter)ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.TracePresenter);
            tracePresenter.Clear();
            DownloadListener dl = new DownloadListener(tracePresenter, this);
            DownloadDialogOpen = true;
            string Address = FormDownload.Address; int Port = FormDownload.Port; string UID = FormDownload.UserName; string PWD = FormDownload.Password;
            DownloadSuccess = false;
            ProgressBar_SetValue(5);
            // DownloadSuccess holds the transfer result and is read by UploadEnd to decide whether
            // to set the progress bar to 100.
            DownloadSuccess = ServerConnectorMng.Upload(Address, Port, UID, PWD, dl, this);
            if (!DownloadSuccess)
            {
                ServerConnectorMng.UploadProject = null;
                return;
            }
            ProgressBar_SetValue(95);
        }
        #endregion
        #region Download
        /// <summary>
        /// Sends the open project to the server. The project must be downloadable, and unsaved
        /// changes must be saved first when the user chooses OK. After a login when not already
        /// connected, the transfer runs on a BackgroundWorker (DownloadStart and DownloadEnd) while
        /// a modal progress form blocks the window.
        /// </summary>
        private void DownloadToServer()
        {

            DownloadDialogOpen = true;
            StatusBar_ShowText("");
            if (mainPresenter.ActiveProjectContainer.Project != null)
            {
                if (mainPresenter.ActiveProjectContainer.Project.DownloadableState == ProjectDownloadableStateEnum.Downloadable)
                {
                    bool DownloadedValid = true;
                    DialogResult diUserdecision = DialogResult.None;
                    DownloadedValid = true;

                    // A dirty project is only downloaded after the user agrees to save it; Cancel
                    // leaves DownloadedValid false and nothing else happens.
                    if (mainPresenter.ActiveProjectContainer.Project.Dirty)
                    {
                        DownloadedValid = false;
                        diUserdecision = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_ProjectNotSaved, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                        if (diUserdecision == DialogResult.OK)
                        {
                            DownloadedValid = true;
                            mainPresenter.ActiveProjectContainer.SaveProject();
                        }
                    }
                    if (DownloadedValid)
                    {

                        if (mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data is Server)
                        {
                            FrmDownload.Port = ((Server)mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data).Port;
                            FrmDownload.Address = ((Server)mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data).IPAddress;
                        }
                        // As in the upload, an existing connection skips the login dialog.
                        if (ServerConnectorMng.IsOnlineServerConnected || DialogResult.OK == FrmDownload.ShowDialog())
                        {
                            if (mainPresenter.ActiveProjectContainer.Project != null)
                            {
                                //Do the download in a background thread
                                BackgroundWorker b = new BackgroundWorker();
                                b.DoWork += new System.ComponentModel.DoWorkEventHandler(DownloadStart);
                                b.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(DownloadEnd);
                                b.RunWorkerAsync(this);
                                //Open Progress form and wait for end of download job
                                if (FrmDownloadRunning != null)
                                {
                                    FrmDownloadRunning.Close();
                                    FrmDownloadRunning = null;
                                }//set it to null, more controlled closing!
                                // The progress form is created after the worker starts; ShowDialog
                                // blocks here until the completion handler allows it to close.
                                FrmDownloadRunning = new frmDownloadProgress(this, Siemens.Automation.PMC.Properties.Resources.frmDownloadProgressTitle);
                                //because we dont want that the colors in the grid disappear after the disconnect of the user. So we have to do this.
                                FrmDownloadRunning.StartOnlineCheckTimer();
                                FrmDownloadRunning.ShowDialog();
                            }
                        }
                    }

                }

                else
                {
                    // Projects not in the Downloadable state are rejected, and an open progress
                    // form receives the same message.
                    if (FrmDownloadRunning != null)
                    {
                        FrmDownloadRunning.Messages = Siemens.Automation.PMC.Properties.Resources.msgNotDownloadableProject;
                    }
                    MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgNotDownloadableProject, Siemens.Automation.PMC.Properties.Resources.msgDownloadProject_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else
            {
                // No project is open, so there is nothing to download.
                if (FrmDownloadRunning != null)
                {
                    FrmDownloadRunning.Messages = Siemens.Automation.PMC.Properties.Resources.msgDownloadProject;
                }
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgDownloadProject, Siemens.Automation.PMC.Properties.Resources.msgDownloadProject_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region Connect


        /// <summary>
        /// Logs in to a server for the open project. Any existing session is dropped first. The
        /// outer loop repeats the login dialog while the result is WrongLogin. The inner loop
        /// repeats the connect attempt with the same input while the user picks Retry. On success
        /// it compares versions, goes online and loads user and archive management. The tail starts
        /// or stops the online check timer based on OnlineServer.
        /// </summary>
        private void ConnectToServer() {
            Boolean DownloadedValid = true;
            DialogResult diUserdecision = DialogResult.None;
            // Starts as WrongLogin so the outer login loop runs at least once.
            ServerConnectorManager.ConnectionResults CR = ServerConnectorManager.ConnectionResults.WrongLogin;
            

            if (mainPresenter.ActiveProjectContainer.Project != null)
            {
                // in case we have a different onlineConnection going on - we have to close it first
                if (OnlineServer != null)
                {
                    ServerConnectorMng.Disconnect();
                }

                if (OnlineServer == null || !OnlineServer.Connected)
                {
                    DownloadedValid = true;
                    // Same save-before-connect rule as the download: Cancel on an unsaved project
                    // skips the login entirely.
                    if (mainPresenter.ActiveProjectContainer.Project.Dirty)
                    {
                        DownloadedValid = false;
						diUserdecision = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_ProjectNotSaved, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
						if (diUserdecision == DialogResult.OK)
						{
							DownloadedValid = true;
							mainPresenter.ActiveProjectContainer.SaveProject();
						}

                    }
                    if (DownloadedValid)
                    {
                        while (CR == ServerConnectorManager.ConnectionResults.WrongLogin)
                        {
                            // The server address from the hardware tree prefills the dialog only
                            // when onlinePRM is set.
                            if (mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data is Server && onlinePRM)
                            {
                                FrmDownload.Port = ((Server)mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data).Port;
                                FrmDownload.Address = ((Server)mainPresenter.ActiveProjectContainer.Project.HWTree.Root.Data).IPAddress;
                            }


                            if (DialogResult.OK == FrmDownload.ShowDialog())
                            {


                                // Example: an empty password gives WrongLogin without calling
                                // Connect, and the OK box ends this loop, so the outer loop shows
                                // the login dialog again. An unreachable server gives Retry or
                                // Cancel; Retry reconnects with the same values, and Cancel ends
                                // both loops because CR is no longer WrongLogin.
                                do
                                {
                                    diUserdecision = DialogResult.None;
                                    string Address = FormDownload.Address;
                                    int Port = FormDownload.Port;
                                    string UID = FormDownload.UserName;
                                    string PWD = FormDownload.Password;
                                    //only connect if usernames and passwords exist!
                                    if (UID.Trim() == "" || PWD.Trim() == "")
                                    {
                                        CR = ServerConnectorManager.ConnectionResults.WrongLogin;
                                    }
                                    else
                                    {
                                        CR = ServerConnectorMng.Connect(Address, Port, UID, PWD);
                                    }
                                    if (CR == ServerConnectorManager.ConnectionResults.WrongLogin)
                                    {
                                        diUserdecision = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgUsernamePasswordWrong, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    else if (OnlineServer == null || !OnlineServer.Connected)
                                    {
                                        if (CR != ServerConnectorManager.ConnectionResults.WrongLogin)
                                        {
                                            diUserdecision = MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_CannotConnect, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
                                        }
                                    }
                                } while (diUserdecision == DialogResult.Retry);
                                /*OnlineServer exists?, so we are connected */
                                if (diUserdecision == DialogResult.None && OnlineServer != null && OnlineServer.Connected)
                                {
                                    // CompareServerVersion returns true when the versions match,
                                    // so projectVersionWasModified becomes true only on a
                                    // mismatch.
                                    projectVersionWasModified = !ServerConnectorMng.CompareServerVersion(this);
                                    StatusBar_Connection_Go_ONLINE();
                                    ServerConnectorMng.LoadUserManagement();
                                    ServerConnectorMng.LoadArchiveManagement();
                                }
                            }
                            else
                            {
                                // Cancelling the login dialog drops any partial session and sets
                                // CR to ConnectFaild so the outer WrongLogin loop ends.
                                ServerConnectorMng.Disconnect();
                                CR = ServerConnectorManager.ConnectionResults.ConnectFaild; //Stop getting to reconnect 
                                diUserdecision = DialogResult.Abort;
                                StatusBar_Connection_Go_offline();
                                SetOnlineIcons();
                            }
                        }
                    }
                }
            }
            else
            {
                StatusBar_Connection_Go_offline();
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.msgDownloadProject, Siemens.Automation.PMC.Properties.Resources.dlgConnectEDI_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Decided by OnlineServer alone. A session left from an earlier path still starts the
            // timer and shows the license display with a warning box when points are short.
            if (OnlineServer != null)
            {
                StartOnlineCheckTimer();
                StatusBar_Connection_Go_ONLINE();
                UpdatePowerTagsDisplay(true);
            }
            else
            {
                StopOnlineCheckTimer();
                StatusBar_Connection_Go_offline();
            }

        }
        /// <summary>
        /// Fills status bar panel 1 from the strPowerTagsFormat template, replacing xxxx with
        /// granted points, yyyy with the project's used points and zzzz with the remainder, and
        /// sets a three-line tooltip. Example: granted 500 and used 320 give remainder 180, the box
        /// is suppressed and the status text is cleared. Granted 100 and used 320 give -220 and a
        /// "not enough" status text, plus a box when ShowMessageBox is true. Nothing is updated
        /// while a visible progress form exists.
        /// </summary>
        public void UpdatePowerTagsDisplay(bool ShowMessageBox)
        {
            if ((FrmDownloadRunning == null) || (FrmDownloadRunning.IsHiden == true))
            {
                // The panel is reset to the raw template first, so with no open project it shows
                // the template unchanged.
                uiStatusBar.Panels[1].Text = Siemens.Automation.PMC.Properties.Resources.strPowerTagsFormat;
                if (mainPresenter.ActiveProjectContainer.Project != null) //Project not checked in yet!
                {
                    string Anzeige;
                    string sLicensePoints, uLicensePoints, rLicensePoints;
                    string szLicensePoints = Siemens.Automation.PMC.Properties.Resources.strPowerTagsFormat;
                    string PowerTagsTooltip = "";
                    if (!ServerConnectorMng.IsLicenseProductUnlimted)
                    {
                        // A negative grant means the count is unknown: "?" is shown and no warning
                        // box can appear.
                        if (ServerConnectorMng.GrantedLicensePoints < 0)
                        {
                            szLicensePoints = szLicensePoints.Replace("xxxx", "?");
                            sLicensePoints = Siemens.Automation.PMC.Properties.Resources.txtUnknow;
                            ShowMessageBox = false;
                        }
                        else
                        {
                            szLicensePoints = szLicensePoints.Replace("xxxx", ServerConnectorMng.GrantedLicensePoints.ToString());
                            sLicensePoints = ServerConnectorMng.GrantedLicensePoints.ToString();
                        }
                    }
                    else
                    {
                        // Unlimited licenses show the unlimited sign for granted and remaining
                        // points; the final warning test requires a limited license, so no box
                        // appears either.
                        szLicensePoints = szLicensePoints.Replace("xxxx", Siemens.Automation.PMC.Properties.Resources.txtUnlimtedsgn);
                        sLicensePoints = Siemens.Automation.PMC.Properties.Resources.txtUnlimted;
                    }

                    szLicensePoints = szLicensePoints.Replace("yyyy", mainPresenter.ActiveProjectContainer.Project.LicensePoints.ToString());
                    uLicensePoints = mainPresenter.ActiveProjectContainer.Project.LicensePoints.ToString();
                    if (!ServerConnectorMng.IsLicenseProductUnlimted)
                    {
                        if (ServerConnectorMng.GrantedLicensePoints < 0)
                        {
                            szLicensePoints = szLicensePoints.Replace("zzzz", "?");
                            rLicensePoints = Siemens.Automation.PMC.Properties.Resources.txtUnknow;
                        }
                        else
                        {
                            szLicensePoints = szLicensePoints.Replace("zzzz", (ServerConnectorMng.GrantedLicensePoints - mainPresenter.ActiveProjectContainer.Project.LicensePoints).ToString());
                            rLicensePoints = (ServerConnectorMng.GrantedLicensePoints - mainPresenter.ActiveProjectContainer.Project.LicensePoints).ToString();
                            // The box is suppressed whenever the remainder is zero or positive, so
                            // only a true shortfall can raise it.
                            if (ServerConnectorMng.GrantedLicensePoints - mainPresenter.ActiveProjectContainer.Project.LicensePoints >= 0)
                            {
                                ShowMessageBox = false;
                            }
                        }
                    }
                    else
                    {
                        szLicensePoints = szLicensePoints.Replace("zzzz", Siemens.Automation.PMC.Properties.Resources.txtUnlimtedsgn);
                        rLicensePoints = Siemens.Automation.PMC.Properties.Resources.txtUnlimted;
                    }
                    
                    uiStatusBar.Panels[1].Text = szLicensePoints;
                    PowerTagsTooltip = sLicensePoints + " " + Siemens.Automation.PMC.Properties.Resources.txtGrantedLicense + "\n" +
                        uLicensePoints + " " + Siemens.Automation.PMC.Properties.Resources.txtUsedLicense + "\n" +
                        rLicensePoints + " " + Siemens.Automation.PMC.Properties.Resources.txtRemainedLicense + "\n";
                    uiStatusBar.Panels[1].ToolTipText = PowerTagsTooltip;
                    // Status-bar feedback is skipped while a transfer runs and when the grant is
                    // the unknown value -1; the next test clears the text once the grant covers
                    // the project.
                    if ((!DownloadIsRunning) && (!ServerConnectorMng.IsLicenseProductUnlimted) && (ServerConnectorMng.GrantedLicensePoints != -1) && (ServerConnectorMng.GrantedLicensePoints < mainPresenter.ActiveProjectContainer.Project.LicensePoints))
                    {
                        Anzeige = string.Format(Siemens.Automation.PMC.Properties.Resources.txtGrantedLicenseNotEnough, mainPresenter.ActiveProjectContainer.Project.LicensePoints, ServerConnectorMng.GrantedLicensePoints);
                        StatusBar_ShowText(Anzeige);
                    }
                    
                    if ((!DownloadIsRunning) && (!ServerConnectorMng.IsLicenseProductUnlimted) && (ServerConnectorMng.GrantedLicensePoints != -1) && (ServerConnectorMng.GrantedLicensePoints >= mainPresenter.ActiveProjectContainer.Project.LicensePoints))
                    {
                        StatusBar_ShowText("");
                    }

                    // The box is shown only when the caller asked for it and it survived the
                    // unknown and sufficient checks above.
                    if ((ShowMessageBox) && (!ServerConnectorMng.IsLicenseProductUnlimted) && (ServerConnectorMng.GrantedLicensePoints < mainPresenter.ActiveProjectContainer.Project.LicensePoints))
                    {
                        Anzeige = string.Format(Siemens.Automation.PMC.Properties.Resources.txtGrantedLicenseNotEnough, mainPresenter.ActiveProjectContainer.Project.LicensePoints, ServerConnectorMng.GrantedLicensePoints);
                        MessageBox.Show(Anzeige, Siemens.Automation.PMC.Properties.Resources.txtGrantedLicenseWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    }

                }
            }
        }
        #endregion

    }
}
