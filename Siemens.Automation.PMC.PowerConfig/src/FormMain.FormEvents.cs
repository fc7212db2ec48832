using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Layout;
using log4net;
using log4net.Appender;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Conversion;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MassOperationOptions;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Update;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.PowerConfig.Commands;
using Siemens.Automation.PMC.PowerConfig.Helpers;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.ModbusLogger;
using TreeListNodeExtensions = Siemens.Automation.PMC.Utils.TreeListNodeExtensions;

namespace Siemens.Automation.PMC.PowerConfig
{
  public partial class FormMain : XtraForm,
    IApplication, IApplicationCulture, IApplicationTpf, INavigationContext
  {
    #region IApplication Members

    private void OnOpenItem(IProjectItemHandle[] handles)
    {
      Document[] documents = documentManager.View.Documents.Concat(
        documentManager.View.FloatDocuments).Cast<Document>().ToArray();

      foreach (IProjectItemHandle handle in handles)
      {
        // if item is already open, unpin the docment of the item
        Document document = documents.FirstOrDefault(x =>
        {
          var control = x.Control as WorkspaceControl;
          return control != null && control.SelectedItem.GetHandle() == handle;
        });

        if (document != null)
        {
          document.UnPinAll();
        }
        else
        {
          // create new tab page
          var ws = new WorkspaceControl()
          {
            SelectedItem = handle.GetBody<Device>()
          };
          documentManager.View.AddDocument(ws);
        }
      }

      CommandProcessor.Instance.Do(new CommandSetCurrentItem(
        new NavigationContext()
        {
          Handle = handles.First(),
          IsSetFocus = true,
          IsSetFocusDelayed = false
        }, NavigationCommand.Navigation));
    }

    private void OnMarkHandles(object sender, HandlesEventArgs e)
    {
      m_MarkedItemIds.Clear();

      foreach (IProjectItemHandle handle in e.Handles)
      {
        m_MarkedItemIds.Add(handle.ObjectId);

        treeListProject.FindNodeByFieldValue("ObjectId", handle.ObjectId).ExpandParentNode();
        treeListGatewayHierarchy.FindNodeByFieldValue("ObjectId", handle.ObjectId).ExpandParentNode();
      }

      treeListProject.Refresh();
      treeListGatewayHierarchy.Refresh();
    }

    private void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
    {
      ControlExtensions.Invoke(this, new Action(() =>
      {
        barCheckItemActivateOnlineView.Checked = e.Running;
        m_IsBusy = e.Running;
        UpdateOnlineText(e.Running);
        UpdateDocumentHeaders();
      }));
    }

    private void OnBeforeRuntimeModeChanged(object sender, RuntimeEventArgs e)
    {
      ControlExtensions.Invoke(this, new Action(() =>
      {
        UpdateOnlineText(Runtime.Runtime.Running);
      }));
    }

    private void OnRecentProjectsEntriesChanged(object sender, EventArgs e)
    {
      barListItemRecentProjects.Strings.Clear();

      foreach (var entry in ((RecentProjects)sender).GetEntries())
      {
        string text = string.Format("{0} ({1})", entry.Key, entry.Value.ShrinkPath(80));
        barListItemRecentProjects.Strings.Add(text);
      }
    }

    private void OnUndoStateChanged(object sender, UndoStateChangedEventArgs e)
    {
      barButtonItemUndo.Caption = e.Text;
      barButtonItemUndo.Enabled = !e.IsEmpty;
      ((IApplication)this).IsDirty = !e.IsEmpty;
    }

    private void OnRedoStateChanged(object sender, UndoStateChangedEventArgs e)
    {
      barButtonItemRedo.Caption = e.Text;
      barButtonItemRedo.Enabled = !e.IsEmpty;
    }

    #endregion

    #region Events

    private void FormMain_Load(object sender, EventArgs e)
    {
      ToolStripManager.Renderer = new SiemensRenderer();

      Languages.Instance.InitFromDirectory();

      repositoryItemImageComboBoxSystemTraceType.Items.AddEnumWithImageIndex<TraceMessageType>();
      bindingSourceTraceMessage.DataSource = m_TraceMessages;

      if (Properties.Settings.Default.LastKnownSerialParameters == null)
      {
        Properties.Settings.Default.LastKnownSerialParameters =
          new SerialCommunicationParametersCollection();
      }

      searchDevices.LastKnownSerialCommunicationParameters = Properties.Settings.Default.LastKnownSerialParameters;

      if (Properties.Settings.Default.DeviceSearchSettings == null)
      {
        Properties.Settings.Default.DeviceSearchSettings =
          new global::Siemens.Automation.PMC.Controls.DeviceSearch.SearchDevices.Settings();
      }

      searchDevices.UserSettings = Properties.Settings.Default.DeviceSearchSettings;

      // hook up events
      INotificationHandlerApplication handler = NotificationHandler.Instance.GetService<INotificationHandlerApplication>();
      handler.AfterProjectOpen += OnAfterProjectOpen;
      handler.BeforeProjectClose += OnBeforeProjectClose;

      // TPF handling
      var appState = new ApplicationState(this, () => m_ProjectHandler.Project);
      appState.SetToForegound();
      m_IpcServer = new IpcServer(new TpfHandler(appState));
      m_IpcServer.Run(60000);

      var cmdLine = new CommandLinePowerConfig();
      cmdLine.Parse(Environment.GetCommandLineArgs().Skip(1).ToArray());

#if !DEBUG
      // detect DCP interface at first start
      if (Properties.Settings.Default.DcpInterface.IsNullOrEmpty())
      {
        Tuple<string, string> first = GetDcpInterfaces().FirstOrDefault();
        if (first != null)
        {
          Properties.Settings.Default.DcpInterface = first.Item2;
        }
      }
#endif

      InitializeKernel();

      barCheckItemOpenLastProject.Checked = Properties.Settings.Default.OpenLastProject;
      barCheckItemShowVersion.Checked = Properties.Settings.Default.ShowVersion;
      barCheckItemDeviceFirmwareCheck.Checked = Properties.Settings.Default.DeviceFwCheck;
      barCheckItemPowerconfigVersionCheck.Checked = Properties.Settings.Default.PcfgVersionCheck;
      barCheckItemOfflineCheckWarning.Glyph = GetSmallWarningIcon();

      m_ProjectHandler.RecentProjects.Load(Properties.Settings.Default.RecentProjects);

      CommandMacro cmd = new CommandMacro();
      cmd.Add(new CommandClearUndo());
      cmd.Add(new CommandSetPhaseIdentifier(this, cmdLine.IsPhaseIdentifier
        ? cmdLine.GetPhaseIdentifierType() : Properties.Settings.Default.PhaseIdentifier, true));
      cmd.Add(new CommandSetTemperatureUnit(this, Properties.Settings.Default.TemperatureUnit, true));
      CommandProcessor.Instance.Do(cmd);

      PerformLayout();
      barManager.ForceInitialize();

      SubscribeToggles();
      UpdateDynamicallyAddedMenus();
      m_GridViewQuickSearchResultsController.RestoreLayout();
      m_GridViewChecksController.RestoreLayout();
      m_GridViewSystemTraceController.RestoreLayout();
      m_BarStateHandler.Initialize();
      m_DockPanelHandler.Initialize();

      if (cmdLine.IsNoLayout)
      {
        m_BarStateHandler.ResetToDefaults();
        m_DockPanelHandler.ResetToDefaults();
      }

      m_DockPanelHandler.CloseAll();

      m_FormLocationAndSizeHandler = new FormLocationAndSizeHandler(this,
        Properties.Settings.Default.WindowLocation,
        Properties.Settings.Default.WindowSize,
        Properties.Settings.Default.WindowIsMaximized);

      if (!FormLocationAndSizeHandler.IsLocationCorrect(Location, this))
      {
        CenterToScreen();
      }

      documentManager.View.RemoveDocument(workspaceControl);
      workspaceControl.Dispose();

      documentManager.Images = StaticImageList.Instance.GlobalImageList;

      Device.DeviceFactory.Enabled = true;

      QueryUpdates();

      if (FeatureToggle.LogModbusSend.IsActive ||
        FeatureToggle.LogModbusReceive.IsActive)
      {
        ModbusLogger.Start();
      }

      appState.SetToForegound();
    }

    private void QueryUpdates()
    {
      try
      {
        UpdateCheckerPublic.QueryLatestFirmwares();

        if (KernelSettings.Default.DeviceFwCheck)
        {
          UpdateCheckerPublic.RunUpdateCheckAsync();
        }
      }
      catch (Exception)
      {
        s_Logger.Info("Query update failed.");
      }
    }

    private static void InitializeKernel()
    {
      KernelSettings.Default.CommunicationDelayForBreaker = Properties.Settings.Default.CommunicationDelayForBreaker;
      KernelSettings.Default.CommunicationDelayForFlexibleAccess = Properties.Settings.Default.CommunicationDelayForFlexibleAccess;
      KernelSettings.Default.DialogsToIgnore = new DialogIdSettings(Properties.Settings.Default.DialogsToIgnore);
      KernelSettings.Default.MaxNavigationStackSize = Properties.Settings.Default.MaxNavigationStackSize;
      KernelSettings.Default.MaxNumberOfLoadedBodies = Properties.Settings.Default.MaxNumberOfLoadedBodies;
      KernelSettings.Default.MaxNumberOfRecentMenuEntries = Properties.Settings.Default.MaxNumberOfRecentMenuEntries;
      KernelSettings.Default.MaxUndoStackSize = Properties.Settings.Default.MaxUndoStackSize;
      KernelSettings.Default.TestDeviceComPortName = Properties.Settings.Default.TestDeviceComPortName;
      KernelSettings.Default.TestDevice400ComPortName = Properties.Settings.Default.TestDevice400ComPortName;
      KernelSettings.Default.TimeoutForModbusRtu = Properties.Settings.Default.TimeoutForModbusRtu;
      KernelSettings.Default.TimeoutForModbusTcp = Properties.Settings.Default.TimeoutForModbusTcp;
      KernelSettings.Default.TimeoutForStep7Response = Properties.Settings.Default.TimeoutForStep7Response;
      KernelSettings.Default.TimeoutForS7Dos = Properties.Settings.Default.TimeoutForS7Dos;
      KernelSettings.Default.TimeoutForTFTPCom = Properties.Settings.Default.TimeoutForTFTPCom;
      KernelSettings.Default.TimeoutForIPLess = Properties.Settings.Default.TimeoutForIPLess;
      KernelSettings.Default.TimeoutForBLE = Properties.Settings.Default.TimeoutForBLE;
      KernelSettings.Default.LastProject = Properties.Settings.Default.LastProject;
      KernelSettings.Default.TimoutForSngFirmwareCommands = Properties.Settings.Default.TimoutForSngFirmwareCommands;
      KernelSettings.Default.DownloadLocation = Properties.Settings.Default.DownloadLocation;
      KernelSettings.Default.UpdateXmlLocation = Properties.Settings.Default.UpdateXmlLocation;
      KernelSettings.Default.UpdateXmlLocationInternal = Properties.Settings.Default.UpdateXmlLocationInternal;
      S7PGPCInterface.DefaultAccessPoint = Properties.Settings.Default.ProfibusAccessPoint;
      KernelSettings.Default.DcpInterface = Properties.Settings.Default.DcpInterface;

      KernelSettings.Default.DeviceFwCheck = Properties.Settings.Default.DeviceFwCheck;
      KernelSettings.Default.PcfgVersionCheck = Properties.Settings.Default.PcfgVersionCheck;

      SetMassOperationCompareOptionKernelSettings();
    }

    private static void SetMassOperationCompareOptionKernelSettings()
    {
      var massOperationConsistencyCheckerOptionFactory = new MassOperationConsistencyCheckerOptionFactory();

      KernelSettings.Default.MassOperationOptionCompareConfigurationBeforeUpdate = massOperationConsistencyCheckerOptionFactory.Create(Properties.Settings.Default.MassOperationOptionCompareConfigurationBeforeUpdate);
      KernelSettings.Default.MassOperationOptionCompareConfigurationAfterUpdate = massOperationConsistencyCheckerOptionFactory.Create(Properties.Settings.Default.MassOperationOptionCompareConfigurationAfterUpdate);
    }

    private void FormMain_Shown(object sender, EventArgs e)
    {
      UpdateOnlineText(false);

      var cmdLine = new CommandLinePowerConfig();
      cmdLine.Parse(Environment.GetCommandLineArgs().Skip(1).ToArray());

      bool openLastProject = cmdLine.IsOpenProject ? cmdLine.OpenProject.Value :
        Properties.Settings.Default.OpenLastProject;
      var prj = cmdLine.Project;

      Tpf tpf = null;
      if (cmdLine.IsTpfMode)
      {
        tpf = new Tpf().Parse(cmdLine.Tpf);
        openLastProject = false;
      }

      FormAbout.CloseIt();

      // open project
      if (string.IsNullOrEmpty(prj))
      {
        if (openLastProject)
        {
          var lastProject = Properties.Settings.Default.LastProject;
          if (!string.IsNullOrEmpty(lastProject) &&
            File.Exists(lastProject))
          {
            m_ProjectHandler.OpenProject(lastProject);
          }
        }
      }
      else
      {
        m_ProjectHandler.OpenProject(prj);
      }

      if (cmdLine.IsTpfMode && tpf != null)
      {
        var projectFile = tpf.GetProjectFileName();

        if (projectFile.Length >= 260)
        {
          FeedbackHandler.Show(new ProjectErrorCode(
            ProjectErrorCode.ErrorCode.InvalidSwitchCommandLine,
            projectFile.Substring(0, 260),
            string.Empty).ErrorText);

          Application.Exit();
          return;
        }

        var projectInfo = new ProjectInfoTci(projectFile, tpf.GetProjectRoot(), tpf.PlcId);
        var success = projectInfo.ProjectExists
          ? m_ProjectHandler.OpenTciProject(projectInfo)
          : CommandProcessor.Instance.Do(new CommandCreateProject(m_ProjectHandler, tpf)).IsSuccess();

        if (!success)
        {
          FeedbackHandler.Show(String.Format(global::Siemens.Automation.PMC.PowerConfig.Properties.Resources.ErrorMsgStep7Request_CAT_MESSAGE, projectFile),
            "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
          Application.Exit();
          return;
        }

        // multi CPU support
        if (!SyncProject(tpf))
        {
          Application.Exit();
        }
      }

      // create new project
      if (m_ProjectHandler.Project == null)
      {
        CommandProcessor.Instance.Do(new CommandCreateProject(m_ProjectHandler, new NewProject()));
      }
    }

    private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      e.Cancel = false;

      // search services must be cancelled before saving project
      // because searches may block the close process
      searchDevices.CancelSearch();

      Runtime.Runtime.Instance.AbortPollingCyclesOnStop = true;

      if (CommandProcessor.Instance.Do(new CommandSaveProject(
          m_ProjectHandler, CommandSaveProject.Query.WithCancel)).IsCanceled())
      {
        e.Cancel = true;
        Runtime.Runtime.Instance.AbortPollingCyclesOnStop = false;
        return;
      }

      m_ProjectHandler.CloseProject();

      m_GridViewQuickSearchResultsController.StoreLayout(false);
      m_GridViewChecksController.StoreLayout(false);
      m_GridViewSystemTraceController.StoreLayout(false);

      SetSettings();
      SaveSettings();

      m_IpcServer.Dispose();

      m_IsClosing = true;

      if (FeatureToggle.LogModbusSend.IsActive ||
        FeatureToggle.LogModbusReceive.IsActive)
      {
        ModbusLogger.Stop();
      }

      ModbusFactory.Shutdown();
    }

    private void barManager_ItemClick(object sender, ItemClickEventArgs e)
    {
      HideWorkspaceControlEditors();
    }

    private void barManager_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
    {
      if (e.Item == barButtonItemUndo ||
          e.Item == barButtonItemRedo ||
          e.Item == barCheckItemActivateOnlineView ||
          e.Item == barButtonItemNew ||
          e.Item == barButtonItemOpen)
      {
        HideWorkspaceControlEditors();
        return;
      }

      // do not use edit functions if editing in controls
      if (e.Item.CategoryGuid == barSubItemEdit.CategoryGuid)
      {
        e.Cancel = true;

        if (treeListLibrary.ContainsFocus ||
          (treeListProject.ContainsFocus && treeListProject.ActiveEditor == null) ||
          (treeListGatewayHierarchy.ContainsFocus && treeListGatewayHierarchy.ActiveEditor == null))
        {
          e.Cancel = false;
        }

        // special delete scenario
        if (massOperations.ContainsFocus && e.Item == barButtonItemDelete)
        {
          e.Cancel = false;
        }
      }
    }

    private void dockManager_ActivePanelChanged(object sender, ActivePanelChangedEventArgs e)
    {
      m_PreviousActiveDockPanel = e.OldPanel;
    }

    private void tabbedViewWorkspace_BeginFloating(object sender, DocumentCancelEventArgs e)
    {
      m_IsDocumentFloating = true;
    }

    private void tabbedViewWorkspace_DocumentActivated(object sender, DocumentEventArgs e)
    {
      var ws = e.Document.Control as WorkspaceControl;
      if (ws != null)
      {
        // fixes issue that, at start-up, a tab will not be set back to the 
        // right unit after having click once to select another one
        ws.CockpitControl.FormatDisplays();

        // tell PLC manager current project item
        var item = ws.SelectedItem;
        if (item != null)
        {
          CommandProcessor.Instance.Do(new CommandSetCurrentItem(item.Handle));
        }
      }
    }

    private void tabbedViewWorkspace_DocumentAdded(object sender, DocumentEventArgs e)
    {
      var ws = e.Document.Control as WorkspaceControl;
      var doc = ((Document)e.Document);
      if (ws != null)
      {
        ws.DockManager = dockManager;
        ws.ProjectHandler = m_ProjectHandler;

        helpProvider.SetHelpKeyword(ws, "7210014731/17135279627.htm");
        helpProvider.SetHelpNavigator(ws, HelpNavigator.Topic);
        helpProvider.SetShowHelp(ws, true);

        UpdateDocumentHeader(doc, ws.SelectedItem as Device);

        // this is the point in handling lifetime of cockpits where we can ensure NO remaining marks are present
        doc.UnPinAll();

        UpdateOnlineDevices();
      }
      else
      {
        doc.Properties.AllowPin = DefaultBoolean.False;
      }
    }

    private void tabbedViewWorkspace_DocumentClosing(
      object sender, DocumentCancelEventArgs e)
    {
      var ws = e.Document.Control as WorkspaceControl;
      if (ws != null)
      {
        ws.Clear();
      }
    }

    private void tabbedViewWorkspace_DocumentClosed(object sender, DocumentEventArgs e)
    {
      // one tab needs to stay, if the last one is closed
      // order of these lines is important:
      // 1) update context
      // 2) update connected nodes
      var doc = tabbedViewWorkspace.Documents.FirstOrDefault(x => x.IsVisible);
      if (doc != null)
      {
        var workspaceCtrl = doc.Control as WorkspaceControl;
        if (workspaceCtrl != null &&
          workspaceCtrl.SelectedItem != null)
        {
          m_ExecutionQueue.Execute(new Action(() => OnSetCurrentContext(
            new NavigationContext() { Handle = workspaceCtrl.SelectedItem.Handle }, NavigationCommand.Navigation)));
        }
      }

      UpdateOnlineDevices();
    }

    private void tabbedViewWorkspace_EndDocking(object sender, DocumentEventArgs e)
    {
      // called after tab was removed from here, e.g. dropped somewhere
      UpdateOnlineDevices();
    }

    private void tabbedViewWorkspace_EndFloating(object sender, DocumentEventArgs e)
    {
      ((Document)e.Document).UnPinAll();

      m_IsDocumentFloating = false;

      UpdateOnlineDevices();
    }

    private void tabbedViewWorkspace_DocumentUnpinned(object sender, DocumentEventArgs e)
    {
      ((Document)e.Document).UnPinAll();
    }

    #endregion
  }
}
