/*
 * Starts the main window, opens, saves and closes projects, and persists the docking layout. The
 * constructor shows a splash screen only when an entry assembly exists, builds the UI and applies
 * the client mode's menus, panels, layout path and file filter. MainForm_Load then reads
 * configuration flags, restores or builds the panel layout, and opens a project from the command
 * line or shows the startup view. Each project operation goes through
 * mainPresenter.ActiveProjectContainer, disconnects from the server before touching the project,
 * and refreshes the power-tag display and online icons afterwards. Command-line handling
 * temporarily flips createProjectPRM, saveLayoutPRM and onlinePRM around the calls that read them.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.IO;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using System.CodeDom.Compiler;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Its Exited event is routed to NotpadProcess_Exited in the constructor, which also turns
        /// on EnableRaisingEvents so the event can fire.
        /// </summary>
        private System.Diagnostics.Process NotpadProcess = new System.Diagnostics.Process();
        /// <summary>
        /// Relative path that getLayoutFile appends to LocalApplicationData. The constructor
        /// reassigns it in both branches of the client-mode switch, so each mode keeps its own
        /// layout file.
        /// </summary>
        private string layoutFullFileName = "\\Simatic Powercontrol\\Layout.xml";
        /// <summary>
        /// Plain window title shown when no project is open; ProjectSaveAs puts the file name in
        /// front of it, and it is the caption of the save and close prompts.
        /// </summary>
        internal string titleCaption = string.Empty;

        /// <summary>
        /// Filter for the open and save dialogs; the constructor replaces it according to the
        /// client mode.
        /// </summary>
        private String projectFilter = Siemens.Automation.PMC.Properties.Resources.dlgProjectFilterSimaticPowercontrol;
        /// <summary>
        /// Extension that ProjectOpen requires (case-insensitive) before it opens a file, and that
        /// ProjectSave appends after a dot to rebuild the MRU path.
        /// </summary>
        private String projectSuffix = WorkbenchSingleton.GetExtensionByProductType();

        /// <summary>
        /// Stays true unless CheckCallerAssembly finds no entry assembly; when false, the splash
        /// screen and LoadLanguage are skipped.
        /// </summary>
        private Boolean bFullFramework = true;

        private CommandController commandController = new CommandController();
        /// <summary>
        /// When true, ProjectOpen records the directory and MRU entry before opening and creates a
        /// new project if the file is missing. performCommandLineParameters clears it for one open,
        /// so a missing project file is reported instead of created.
        /// </summary>
        private bool createProjectPRM = true;
        /// <summary>
        /// Gates everything in MainForm_FormClosed; the MaxArea command-line option clears it so
        /// the reduced panel arrangement is not written back.
        /// </summary>
        private bool saveLayoutPRM = true;
        /// <summary>
        /// Cleared only for the duration of cmdConnect.InvokeOnClick in
        /// performCommandLineParameters, then set back to true.
        /// </summary>
        private bool onlinePRM = true;
        private bool showLicenseInfo = true;

        public MainForm()
        {
            frmSplashScreen frmSplash = new frmSplashScreen();
            // Must run before the first bFullFramework check, because it is the only place that
            // can clear the flag.
            CheckCallerAssembly();

            if(bFullFramework)
            {
                frmSplash.Show();
                frmSplash.Update();
            }

            // MainForm_Load reads args.Length to choose between RunStartupProject and
            // performCommandLineParameters.
            args = new Arguments(Environment.GetCommandLineArgs());

            if(bFullFramework)
            {
                LoadLanguage();
            }

            // ReloadResources, ProjectOpen and ProjectSaveAs read their strings from these
            // MainForm resources, using the culture captured on the next line.
            resourceManager =
              new System.Resources.ResourceManager(
                  "Siemens.Automation.PMC.Client.Base.Gui.Workbench.MainForm",
                  System.Reflection.Assembly.GetExecutingAssembly());

            // Captured after the LoadLanguage step, so any UI culture that step sets on the thread
            // is the one used for later resource lookups.
            currentUICulture = Thread.CurrentThread.CurrentUICulture;

            // Everything below uses designer-created controls such as uiCommandManager,
            // uiStatusBar and the panels, so it must come after InitializeComponent.
            InitializeComponent();

            // Init CommandController
            this.commandController.Init(
                this,
                this.uiCommandManager,
                this.uiStatusBar);

            FrmDownload = new frmDownload();

            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_FormClosing);
            FrmChooseFile = new frmChooseFile();

            // The image list must be attached before a status bar panel's ImageIndex can refer
            // into it.
            uiStatusBar.ImageList = tempImageList;

            this.uiStatusBar.Panels[1].ImageIndex = 47;
            
            StatusBar_Connection_Go_offline();

            // Without EnableRaisingEvents the Process never raises Exited, and the handler
            // attached next would not run.
            NotpadProcess.EnableRaisingEvents = true;
            NotpadProcess.Exited += new EventHandler(NotpadProcess_Exited);

            // Temporary files are collected under the system temp directory.
            TmpFileCollection = new TempFileCollection(Path.GetTempPath());

            // The navigation manager is told when the content panel gains or loses focus.
            navigationManager = new NavigationManager(this);
            this.uipContent.Enter += new System.EventHandler(navigationManager.PanelEnterMethod);
            this.uipContent.Leave += new System.EventHandler(navigationManager.PanelLeaveMethod);
            SetOnlineIcons();

            this.uiPanelManager.BuiltInTexts[Janus.Windows.UI.Dock.PanelsBuiltInText.CloseButtonToolTipText] = Siemens.Automation.PMC.Properties.Resources.ttPanelClose;
            this.uiPanelManager.BuiltInTexts[Janus.Windows.UI.Dock.PanelsBuiltInText.AutoHideButtonToolTipText] = Siemens.Automation.PMC.Properties.Resources.ttPanelAutoHide;

            projectSuffix = WorkbenchSingleton.GetExtensionByProductType();
            // The Powerconfig mode shows the Pconf menu, toolbar and panel and closes the project,
            // reporting and user panels. Every other mode does the reverse and uses the
            // Powercontrol caption, filter and layout path.
            switch (WorkbenchSingleton.ClientMode)
            {
                case WorkbenchSingleton.ClientModeEnum.Powerconfig:
                    {
                        this.Icon = Siemens.Automation.PMC.Properties.Images.PMU_sentron;
                        // A separate layout file per mode keeps one mode's saved docking state
                        // from being loaded by the other.
                        this.layoutFullFileName = "\\SENTRON powerconfig\\Layout.xml";
                        this.titleCaption = Siemens.Automation.PMC.Properties.Resources.cptAppPconfig;
                        this.projectFilter = Siemens.Automation.PMC.Properties.Resources.dlgProjectFilterSentronPowerconfig;

                        this.uiCommandManager.CommandBars["PconfMainMenu"].Visible = true;
                        this.uiCommandManager.CommandBars["PconfToolBar"].Visible = true;
                        this.uiCommandManager.CommandBars["MainMenu"].Visible = false;
                        this.uiCommandManager.CommandBars["ToolBar"].Visible = false;
                        
                        // Panel anpassen an Powerconfig-UserInterface
                        this.uipPconfPanel.Closed = false;
                        this.uipProject.Closed = true;
                        this.uipCC.Closed = true;
                        this.uipReporting.Closed = true;
                        this.uipUsers.Closed = true;

                        break;
                    }
                default:
                    {
                        this.layoutFullFileName = "\\Simatic Powercontrol\\Layout.xml";
                        this.titleCaption = Siemens.Automation.PMC.Properties.Resources.cptAppPcontrol;
                        this.projectFilter = Siemens.Automation.PMC.Properties.Resources.dlgProjectFilterSimaticPowercontrol;

                        this.uiCommandManager.CommandBars["PconfMainMenu"].Visible = false;
                        this.uiCommandManager.CommandBars["PconfToolBar"].Visible = false;
                        this.uiCommandManager.CommandBars["MainMenu"].Visible = true;
                        this.uiCommandManager.CommandBars["ToolBar"].Visible = true;

                        // Panel anpassen an Powercontrol-UserInterface
                        this.uipPconfPanel.Closed = true;
                        this.uipProject.Closed = false;
                        this.uipCC.Closed = false;
                        this.uipReporting.Closed = false;
                        this.uipUsers.Closed = false;
                        break;
                    }
            }
            
            //title bar
            this.Text = this.titleCaption;
            if(bFullFramework)
            {
                // A failure while closing the splash screen is only logged and does not stop the
                // window from starting.
                try
                {
                    frmSplash.Close();
                    frmSplash.Dispose();
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message.ToString());
                }
            }

            // Applies the localized panel captions once the panels exist; MainForm_Load calls it
            // again at its end.
            ReloadResources();
        }
        
        /// <summary>
        /// Clears bFullFramework when the process has no managed entry assembly, which is the case
        /// when the form is hosted from unmanaged code.
        /// </summary>
        private void CheckCallerAssembly()
        {
            if(Assembly.GetEntryAssembly() == null)
            {
                bFullFramework = false;
            }
        }

        /// <summary>
        /// Opens the project named by the first raw command-line argument; element 0 is the program
        /// itself, so a length above 1 means a path was given. Returns true after the open and
        /// false when there is no argument or the open throws (logged). MainForm_Load calls it only
        /// when args.Length is 0.
        /// </summary>
        private Boolean RunStartupProject()
        {
            // Makes relative paths resolve against this assembly's folder; the Replace strips the
            // file-scheme prefix that remains in the directory taken from the CodeBase URI.
            Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace("file:\\", "");
            try
            {
                if (Environment.GetCommandLineArgs().Length > 1)
                {
                    // Passes true so the user is asked to save a dirty active project before it is
                    // replaced.
                    ProjectOpen(System.Environment.GetCommandLineArgs()[1], true);
                    SetOnlineIcons();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns LocalApplicationData joined with layoutFullFileName, with backslashes swapped
        /// for the platform separator; in Powerconfig mode that is the local application data
        /// folder, then "SENTRON powerconfig", then Layout.xml. The parent folder is created if it
        /// is missing. A failure there is only logged and the path is still returned, so the
        /// FileStream in LoadLayout or SaveLayout fails inside their own catch.
        /// </summary>
        private string getLayoutFile()
        {
            string newPath = (Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) 
                + this.layoutFullFileName).Replace('\\', Path.DirectorySeparatorChar);

            DirectoryInfo oldDirectory = new DirectoryInfo(Path.GetDirectoryName(newPath));

            if (!oldDirectory.Exists)
            {
                try
                {
                    oldDirectory.Create();
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message.ToString());
                }
            }
            return newPath;
        }

        /// <summary>
        /// Returns the LocalApplicationData folder itself, not the mode-specific subfolder,
        /// creating it if needed; MainForm_FormClosed passes it to the content view's SaveSettings.
        /// </summary>
        public string getLayoutDir()
        {
            string newPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

            DirectoryInfo oldDirectory = new DirectoryInfo(newPath);

            if (!oldDirectory.Exists)
            {
                try
                {
                    oldDirectory.Create();
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message.ToString());
                }
            }
            return oldDirectory.FullName;
        }

        /// <summary>
        /// Returns false only when the user picks Cancel. It returns true with no prompt when there
        /// is no project or it is clean, true after saving on Yes, and true without saving on No;
        /// res stays None when nothing is asked.
        /// </summary>
        private Boolean AskToSaveProject()
        {
            DialogResult res = DialogResult.None;
            if (this.mainPresenter.ActiveProjectContainer.Project != null
                && this.mainPresenter.ActiveProjectContainer.Project.Dirty)
            
            {
                res = MessageBox.Show(
                    string.Format(
                        Siemens.Automation.PMC.Properties.Resources.msgProjectSaveChanges,
                        this.fileNameWOSuffix),
                    titleCaption,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning);
            }
            if (res == DialogResult.Yes)
            {
                // save project
                this.mainPresenter.ActiveProjectContainer.SaveProject();
            }
            if (res == DialogResult.Cancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Menu path for opening a project: it refuses while a download runs, prepares the dialog,
        /// asks to save the current project, then disconnects, opens the chosen file, resets the
        /// granted license points and subscribes to the new project's events.
        /// </summary>
        internal void ProjectOpen()
        {

            try
            {
                if (DownloadIsRunning)
                {
                    MessageBox.Show(
                        string.Format(
                            Siemens.Automation.PMC.Properties.Resources.msgCannotCloseApp,
                            fileNameWOSuffix),
                        titleCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                else
                {
                    UpdatePowerTagsDisplay(false);
                    // OpenDirectory is written by ProjectOpen(String, Boolean) on each open while
                    // createProjectPRM is true; if it is missing or empty, the dialog starts in
                    // the user's Personal (My Documents) folder.
                    String dirname = ConfigSettings.ReadSetting("OpenDirectory");

                    if (dirname == null || dirname.Equals(""))
                    {
                        dirname = System.Environment.GetFolderPath(
                            Environment.SpecialFolder.Personal);
                    }

                    openFileDialog.InitialDirectory = dirname;
                    openFileDialog.Filter = this.projectFilter;
                    openFileDialog.FilterIndex = 1;
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.Title =
                        resourceManager.GetString(
                            "cmdOpen.ToolTipText", currentUICulture);

                    // The save question comes before the file dialog, so Cancel abandons the open
                    // without showing the dialog.
                    if (AskToSaveProject())
                    {
                        if (openFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            DisconnectFromServer(false, false);

                            ProjectOpen(openFileDialog.FileName, false);
                            // ProjectClose also sets this value, so both opening and closing start
                            // from the same license-point state.
                            ServerConnectorMng.GrantedLicensePoints = -1;
                            if (this.mainPresenter.ActiveProjectContainer.Project != null)
                            {
                                // The handlers are attached to whatever project is active after
                                // the open; both set projectVersionWasModified and refresh the
                                // online icons.
                                this.mainPresenter.ActiveProjectContainer.Project.LicensePointsChangedEvent +=
                                    new EventHandler<EventArgs>(Project_LicensePointsChangedEvent);
                                this.mainPresenter.ActiveProjectContainer.Project.PropertyChanged +=
                                    new EventHandler<Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs>(Project_PropertyChanged);
                                UpdatePowerTagsDisplay(false); 
                            }
                        }
                    }
                    UpdatePowerTagsDisplay(false);
                }
            }
            catch (IOException ioe)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("the project " + this.fileNameWOSuffix + " allready exist!");
                }
                if (logger.IsErrorEnabled)
                {
                    logger.Error(ioe.Message);
                }
                LoadStartupView();
                MessageBox.Show(
                        Siemens.Automation.PMC.Properties.Resources.msgFileCouldNotBeOpened,
                        Siemens.Automation.PMC.Properties.Resources.msgFileCouldNotBeOpenedCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Marks the version as modified only when the project reports VersionHasBeenModified, then
        /// refreshes the icons and the power-tag display.
        /// </summary>
        void Project_LicensePointsChangedEvent(object sender, EventArgs e)
        {
            if (this.mainPresenter.ActiveProjectContainer.Project.VersionHasBeenModified)
            {
                this.projectVersionWasModified = true;
            }
            SetOnlineIcons();
            UpdatePowerTagsDisplay(false);
        }

        /// <summary>
        /// Any project property change marks the version as modified, without looking at which
        /// property changed.
        /// </summary>
        void Project_PropertyChanged(object sender,
                                     Siemens.Automation.PMC.Base.Datatypes.Events.PropertyChangedEventArgs e)
        {
            this.projectVersionWasModified = true;
            SetOnlineIcons();
        }

        /// <summary>
        /// Core open routine that the dialog, RunStartupProject and performCommandLineParameters
        /// share. Online display, the server connection and the runtime check are torn down and
        /// commands disabled before the suffix check. A file without projectSuffix therefore leaves
        /// the form offline with nothing opened. A matching file is opened, or created when it is
        /// missing and createProjectPRM is true, and then bound to the views.
        /// </summary>
        internal void ProjectOpen(String fullName, Boolean AskToSave)
        {
            String project = Path.GetFileName(fullName);
            this.pathName = Path.GetDirectoryName(fullName);
            fileNameWOSuffix = Path.GetFileNameWithoutExtension(fullName);
            // Shows the wait cursor while the project loads.
            Cursor.Current = Cursors.WaitCursor;

            UpdatePowerTagsDisplay(false);
            // Live values and the server connection must be stopped before the active project is
            // replaced, so nothing stays bound to the old project.
            StopOnlineValueDisplay(true);
            DisconnectFromServer(false, false);
            this.OnlineDisplayStarted = false;

            this.cmdRuntime.Checked = Janus.Windows.UI.InheritableBoolean.False;

            DisableCommands(false);
            SetOnlineIcons();

            // ignoreCase is true and the culture argument is null (current culture), so a name
            // ending in projectSuffix in any letter case is accepted.
            if (project.EndsWith(this.projectSuffix, true, null))
            {
                // In this mode the directory and MRU entry are recorded before the open; the
                // else-path further down records the MRU entry only after a successful open.
                if (this.createProjectPRM)
                {
                    ConfigSettings.WriteSetting("OpenDirectory", pathName);
                    ConfigSettings.SaveMruEntry(fullName);
                    UpdateMRUList();
                }
                // The project factory gets the current UI culture before the open, so loaded
                // objects use the selected language.
                this.mainPresenter.ActiveProjectContainer.Factory.ActualCultureInfo =
                    System.Threading.Thread.CurrentThread.CurrentUICulture;

                // Callers that already asked, such as the dialog path in ProjectOpen(), pass
                // false; Cancel here leaves the current project in place.
                if (AskToSave)
                {
                    if (!AskToSaveProject())
                    {
                        return;
                    }
                }

                // OpendProjectContainer is keyed by name; ProjectSave adds entries under
                // Project.Name, and here the file name without extension is used as the key.
                if (this.mainPresenter.OpendProjectContainer.ContainsKey(fileNameWOSuffix))
                {
                    DisconnectFromServer(false, false);
                    this.mainPresenter.ActiveProjectContainer.OpenProject(
                        fileNameWOSuffix, pathName);

                    if (!(this.mainPresenter.ActiveProjectContainer.Project == null))
                    {
                        this.LastMeasuringPointCount = this.mainPresenter.ActiveProjectContainer.Project.MeasuringPointList.Count;
                        UpdatePowerTagsDisplay(false);
                    }
                }
                else
                {
                    try
                    {
                        this.mainPresenter.ActiveProjectContainer.OpenProject(
                            fileNameWOSuffix, pathName);
                        // Remembers how many measuring points the opened project has.
                        LastMeasuringPointCount = this.mainPresenter.ActiveProjectContainer.Project.MeasuringPointList.Count;
                        if (!this.createProjectPRM)
                        {
                            ConfigSettings.SaveMruEntry(fullName);
                            UpdateMRUList();
                        }
                    }
                    catch (FileNotFoundException fnfe)
                    {
                        if (logger.IsWarnEnabled)
                        {
                            logger.Warn(fnfe.Message);
                        }
                        if (this.createProjectPRM)
                        {
                            DisconnectFromServer(false, false);


                            this.mainPresenter.ActiveProjectContainer.CreateProject(
                                fileNameWOSuffix, pathName);

                            if (!(this.mainPresenter.ActiveProjectContainer.Project == null))
                            {
                                UpdatePowerTagsDisplay(false);
                            }
                        }
                        else
                        {
                            MessageBox.Show(
                                    Siemens.Automation.PMC.Properties.Resources.msgFileNotFound,
                                    Siemens.Automation.PMC.Properties.Resources.msgFileNotFoundCaption,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                // The startup view is replaced by the project views; UIPresenterBinding receives
                // the file name including its extension.
                UnloadStartupView();
                UIPresenterBinding(project);
                UpdatePowerTagsDisplay(false);

                // Navigation state from the previous project is discarded.
                navigationManager.Reset();

            }
        }

        /// <summary>
        /// Does nothing without an active project. Otherwise it saves under the name picked in the
        /// dialog, updates fileNameWOSuffix and fullProjectFileName, adds an MRU entry and puts the
        /// new file name in the title.
        /// </summary>
        private void ProjectSaveAs()
        {
            if (!(this.mainPresenter.ActiveProjectContainer.Project == null))
            {
                String dirname = ConfigSettings.ReadSetting("OpenDirectory");

                if (dirname == null || dirname.Equals(""))
                {
                    // Falls back to the executable's folder when no directory has been remembered.
                    dirname = System.Windows.Forms.Application.StartupPath;
                }
                saveFileDialog.InitialDirectory = dirname;
                saveFileDialog.Filter = this.projectFilter;
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                // CheckFileExists is false so a new file name can be entered.
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.Title =
                    resourceManager.GetString(
                        "cmdSaveAs.ToolTipText", currentUICulture);
                // Pre-fills the dialog with the current project name without its extension.
                saveFileDialog.FileName = fileNameWOSuffix;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    String fullName = saveFileDialog.FileName;
                    fullProjectFileName = fullName;
                    String project = Path.GetFileName(fullName);
                    String newpathname = Path.GetDirectoryName(fullName);
                    // Updated before saving so later prompts show the new name.
                    fileNameWOSuffix = Path.GetFileNameWithoutExtension(fullName);
                    this.UpdatePowerTagsDisplay(false);

                    DisconnectFromServer(false, false);


                    // The container gets the name without extension and the folder as separate
                    // arguments.
                    this.mainPresenter.ActiveProjectContainer.SaveProjectAs(
                        fileNameWOSuffix, newpathname);

                    ConfigSettings.SaveMruEntry(fullName);
                    UpdateMRUList();

                    // For a chosen file named Plant plus the project extension, the title becomes
                    // that full file name, then " - ", then the mode caption.
                    this.Text = project + " - " + titleCaption;
                }
            }
        }

        /// <summary>
        /// Registers the active container in OpendProjectContainer under Project.Name if it is not
        /// there yet, saves it, then records the project's full path in the MRU list.
        /// </summary>
        internal void ProjectSave()
        {
            if (!(this.mainPresenter.ActiveProjectContainer.Project == null))
            {
                UpdatePowerTagsDisplay(false);
                if (!this.mainPresenter.OpendProjectContainer.ContainsKey(
                        this.mainPresenter.ActiveProjectContainer.Project.Name))
                {
                    this.mainPresenter.OpendProjectContainer.Add(
                        this.mainPresenter.ActiveProjectContainer.Project.Name,
                        this.mainPresenter.ActiveProjectContainer);
                }
            }
            this.mainPresenter.ActiveProjectContainer.SaveProject();

            // The path is StoragePath, a separator, StorageName, a dot and projectSuffix, made
            // absolute by GetFullPath; StoragePath C:\P and StorageName Plant give C:\P\Plant
            // followed by the dot and the suffix.
            String fullName =
             System.IO.Path.GetFullPath(
                this.mainPresenter.ActiveProjectContainer.Project.StoragePath +
                System.IO.Path.DirectorySeparatorChar +
                this.mainPresenter.ActiveProjectContainer.Project.StorageName + "." + this.projectSuffix);
            ConfigSettings.SaveMruEntry(fullName);
            UpdateMRUList();
        }

        /// <summary>
        /// Entry point for closing with a save prompt; in Powerconfig mode PconfController can veto
        /// the close first, which returns false without prompting.
        /// </summary>
        internal Boolean ProjectClose()
        {
            DisconnectFromServer(false, false);
            if (WorkbenchSingleton.ClientMode == WorkbenchSingleton.ClientModeEnum.Powerconfig)
            {
                if (WorkbenchSingleton.PconfController.PrepareForProjectClose() == false)
                {
                    return false;
                }
            }
            return ProjectClose(true);
        }

        /// <summary>
        /// Returns true when the project was closed or none was open, and false when a download is
        /// running or the user cancels the save prompt.
        /// </summary>
        internal Boolean ProjectClose(Boolean askToSave)
        {
            Boolean actionCanceled = false;
            UpdatePowerTagsDisplay(false);
            if (DownloadIsRunning)
            {
                MessageBox.Show(
                    string.Format(
                        Siemens.Automation.PMC.Properties.Resources.msgCannotCloseApp,
                        fileNameWOSuffix),
                    titleCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                actionCanceled = true;
            }
            else
            {
                // The prompt appears only when asked for and the project exists and is dirty;
                // otherwise the close goes ahead without saving.
                if (askToSave && !(this.mainPresenter.ActiveProjectContainer.Project == null)
                    && this.mainPresenter.ActiveProjectContainer.Project.Dirty)
                {
                    DialogResult res = MessageBox.Show(
                        string.Format(
                            Siemens.Automation.PMC.Properties.Resources.msgProjectSaveChanges,
                            fileNameWOSuffix),
                        titleCaption,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {
                        // Yes goes through ProjectSave, so the MRU list is updated as well.
                        ProjectSave();
                    }
                    if (res == DialogResult.Cancel)
                    {
                        actionCanceled = true;
                    }
                }
                if (!actionCanceled)
                {
                    // Sends a "nothing to undo or redo" state through the regular undo/redo
                    // handler so those commands are disabled after the close.
                    cmdManager_UndoRedoStatusChanged(
                        this, new UndoRedoStatusChangedEventArgs(false, false));
                    if (this.mainPresenter.ActiveProjectContainer.Project != null)
                    {
                        DisconnectFromServer(false, false);
                        this.mainPresenter.ActiveProjectContainer.CloseProject();
                        // The content view and the property and trace panels are cleared so no
                        // controls of the closed project remain.
                        if (this.currentContentView != null)
                        {
                            CurrentContentView = null;
                        }
                        uipPropertieContainer.Controls.Clear();
                        uipTraceContainer.Controls.Clear();

                        LoadStartupView();
                    }
                    // The title and license state are reset even when no project was open.
                    this.Text = titleCaption;

                    ServerConnectorMng.GrantedLicensePoints = -1;

                    UpdatePowerTagsDisplay(false);
                    SetOnlineIcons();
                }
            }
            return !actionCanceled;
        }
    
        /// <summary>
        /// Restores the docking layout from getLayoutFile only if that file exists; a failure is
        /// logged, the stream is closed and the designer layout stays in effect.
        /// </summary>
        private void LoadLayout()
        {
            String filename = getLayoutFile();
            FileInfo layoutInfo = new FileInfo(filename);
            Stream myFileStream = null;
            if (layoutInfo.Exists)
            {
                try
                {
                    // If LoadLayoutFile throws, the exception is logged and the stream is closed
                    // in the handler.
                    myFileStream = new FileStream(filename, FileMode.Open);
                    this.uiPanelManager.LoadLayoutFile(myFileStream);
                    myFileStream.Close();
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message.ToString());
                    if (myFileStream != null)
                    {
                        myFileStream.Close();
                    }
                }
                myFileStream = null;
            }
        }

        /// <summary>
        /// Writes the docking layout to getLayoutFile; FileMode.Create replaces an existing file.
        /// Errors are logged, and a failing Close in the handler is caught separately so nothing
        /// escapes into the closing form.
        /// </summary>
        private void SaveLayout()
        {
            String filename = getLayoutFile();
            FileInfo layoutInfo = new FileInfo(filename);
            Stream myFileStream = null;
            try
            {
                myFileStream = new FileStream(filename, FileMode.Create);
                this.uiPanelManager.SaveLayoutFile(myFileStream);
                myFileStream.Close();
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message.ToString());
                if (myFileStream != null)
                {
                    try
                    {
                        myFileStream.Close();
                    }
                    catch (Exception closeEx)
                    {
                        logger.Warn(closeEx.Message.ToString());
                    }
                }
            }
            myFileStream = null;
        }

        /// <summary>
        /// Reads each panel caption from the resource named after the panel plus ".Text", in
        /// currentUICulture.
        /// </summary>
        private void ReloadResources()
        {
            this.uipCC.Text = resourceManager.GetString("uipCC.Text", currentUICulture);
            this.uipLibrary.Text = resourceManager.GetString("uipLibrary.Text", currentUICulture);
            this.uipPropertie.Text = resourceManager.GetString("uipPropertie.Text", currentUICulture);
            this.uipProject.Text = resourceManager.GetString("uipProject.Text", currentUICulture);
            this.uipReporting.Text = resourceManager.GetString("uipReporting.Text", currentUICulture);
            this.uipUsers.Text = resourceManager.GetString("uipUsers.Text", currentUICulture);
            this.uipContent.Text = resourceManager.GetString("uipContent.Text", currentUICulture);
            this.uipTrace.Text = resourceManager.GetString("uipTrace.Text", currentUICulture);
            this.uipPconfPanel.Text = resourceManager.GetString("uipPconfPanel.Text", currentUICulture);
        }

        #region Event Handler
        /// <summary>
        /// Runs only while saveLayoutPRM is true: it saves the panel layout, lets the current
        /// content view save its settings into the LocalApplicationData folder, and unregisters
        /// MessageBoxManager, which MainForm_Load registered.
        /// </summary>
        private void MainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (this.saveLayoutPRM)
            {
                SaveLayout();
                ContentViewControl ctrl = this.CurrentContentView;
                if (ctrl != null)
                {
                    this.CurrentContentView.SaveSettings(getLayoutDir());
                }
                MessageBoxManager.Unregister();
            }
        }

        /// <summary>
        /// Runs the startup sequence: menu check states from configuration (false when a key is
        /// missing), layout restore or default side group, panel check states, MRU list and
        /// language buttons, then a project or the startup view, and finally command activation and
        /// captions.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (ConfigSettings.ReadBoolean("ShowFWUpdateDeviceMenu", false))
            {
                this.cmdShowFWUpdateDeviceMenu.Checked = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                this.cmdShowFWUpdateDeviceMenu.Checked = Janus.Windows.UI.InheritableBoolean.False;
            }

            if (ConfigSettings.ReadBoolean("ShowFWUpdateModuleMenu", false))
            {
                this.cmdShowFWUpdateModuleMenu.Checked = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                this.cmdShowFWUpdateModuleMenu.Checked = Janus.Windows.UI.InheritableBoolean.False;
            }

            if (ConfigSettings.ReadBoolean("ShowBootloaderUpdateMenu", false))
            {
                this.cmdShowBootloaderUpdateMenu.Checked = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                this.cmdShowBootloaderUpdateMenu.Checked = Janus.Windows.UI.InheritableBoolean.False;
            }

            // With SaveLayout on, the stored layout is loaded; otherwise the library and property
            // panels are grouped and docked on the right, with auto-hide tabs showing image and
            // text.
            if (ConfigSettings.ReadBoolean("SaveLayout", false))
            {
                LoadLayout();
                this.cmdRememberLayout.Checked = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                this.cmdRememberLayout.Checked = Janus.Windows.UI.InheritableBoolean.False;
                Janus.Windows.UI.Dock.UIPanelGroup sidePanelGroup = new Janus.Windows.UI.Dock.UIPanelGroup();
                sidePanelGroup.Panels.Add(this.uipLibrary);
                sidePanelGroup.Panels.Add(this.uipPropertie);
                sidePanelGroup.AutoHideTabDisplay = Janus.Windows.UI.Dock.TabDisplayMode.ShowImageAndText;
                sidePanelGroup.DockStyle = Janus.Windows.UI.Dock.PanelDockStyle.Right;
                this.uiPanelManager.Panels.Add(sidePanelGroup);
            }

            // The check states are read after the layout step, so they match the panels' actual
            // closed state.
            if (this.uipPropertie.Closed)
            {
                this.cmdShowProperties.Checked = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                this.cmdShowProperties.Checked = Janus.Windows.UI.InheritableBoolean.True;
            }
            if (this.uipTrace.Closed)
            {
                this.cmdShowTrace.Checked = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                this.cmdShowTrace.Checked = Janus.Windows.UI.InheritableBoolean.True;
            }
            if (this.uipLibrary.Closed)
            {
                this.cmdShowLibrary.Checked = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                this.cmdShowLibrary.Checked = Janus.Windows.UI.InheritableBoolean.True;
            }

            CreateMRUList();
            cmdManager_UndoRedoStatusChanged(
                this, new UndoRedoStatusChangedEventArgs(false, false));
            CheckLanguageButtons();
            // Registered before any project is opened, so the message boxes shown during startup
            // opening go through it.
            MessageBoxManager.Register();
            // With no parsed arguments, the first raw argument is tried as a project path and the
            // startup view is the fallback; otherwise the parsed options are applied.
            if (args.Length == 0)
            {
                if (!RunStartupProject())
                {
                    LoadStartupView();
                }
            }
            else
            {
                performCommandLineParameters();
            }
            // Activates commands for the navigation panel that is selected once the project state
            // is settled.
            this.CommandController.Activate(this.GetSelectedNavigationPanel());
            ReloadResources();
            //Workaround: to make the dynamic tooltip work
            this.uipPropertie.Show();
            this.uipLibrary.Show();
        }

        /// <summary>
        /// Applies command-line options in a fixed order: MaxArea closes the side panels, then the
        /// project opens, then the requested view, then the navigator is set to auto-hide, and
        /// finally an online connection is started.
        /// </summary>
        void performCommandLineParameters()
        {
            if (args.MaxArea)
            {
                this.saveLayoutPRM = false;
                this.cmdRememberLayout.Checked = Janus.Windows.UI.InheritableBoolean.False;

                this.uipPropertie.Closed = true;
                this.uipTrace.Closed = true;
                this.uipLibrary.Closed = true;

                this.cmdShowProperties.Checked = Janus.Windows.UI.InheritableBoolean.False;
                this.cmdShowTrace.Checked = Janus.Windows.UI.InheritableBoolean.False;
                this.cmdShowLibrary.Checked = Janus.Windows.UI.InheritableBoolean.False;
            }

            if (args.isProjectSet())
            {
                try
                {
                    String proj = Path.GetFullPath(args.Project);
                    // createProjectPRM is cleared so a missing file is reported, not created, and
                    // it is set back to true on both the success and the exception path.
                    this.createProjectPRM = false;
                    ProjectOpen(proj, true);
                    SetOnlineIcons();
                    this.createProjectPRM = true;
                }
                catch (Exception)
                {
                    this.createProjectPRM = true;
                    MessageBox.Show(
                            Siemens.Automation.PMC.Properties.Resources.msgFileNotFound,
                            Siemens.Automation.PMC.Properties.Resources.msgFileNotFoundCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                }

                // The startup view is shown whenever no project ended up active.
                if (this.mainPresenter.ActiveProjectContainer.Project == null)
                {
                    LoadStartupView();
                }
            }
            else
            {
                LoadStartupView();
            }

            // The view is opened by sending a command click for a new UICommand built from
            // args.View, and only when a project is open.
            if (args.isViewSet() && this.mainPresenter.ActiveProjectContainer.Project != null)
            {
                // open specified content
                uiCommandManager_CommandClick(null,
                    new Janus.Windows.UI.CommandBars.CommandEventArgs(new Janus.Windows.UI.CommandBars.UICommand(args.View)));
            }

            if (args.MaxArea)
            {
                this.uipNavigator.AutoHide = true;
            }

            // Server, user and port are copied into the download form only when given; the connect
            // command is then clicked with onlinePRM cleared for that click.
            if (args.isOnlineModeSet())
            {
                if (args.isServerSet())
                {
                    this.FrmDownload.Address = args.Server;
                }
                if (args.isUserSet())
                {
                    this.FrmDownload.UserName = args.User;
                }
                if (args.isPortSet())
                {
                    this.FrmDownload.Port = args.Port;
                }
                this.onlinePRM = false;
                cmdConnect.InvokeOnClick();
                this.onlinePRM = true;
            }
        }
        #endregion
    }
}
