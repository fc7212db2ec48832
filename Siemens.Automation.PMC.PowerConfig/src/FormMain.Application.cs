/*
 * Builds and runs the main application window: the constructor sets the saved culture, loads
 * feature toggles, invokes static type initializers and starts packet capture before any designer
 * control exists, then wires handlers, controllers and menus around one shared ProjectHandler.
 * WndProc closes the form when the session ends, refreshes ports and workspaces on device changes,
 * and raises a non-top-level feedback box when message 0x0006 arrives. The explicit interface
 * members expose dirty state, unit and culture switching, TPF foreground and busy hooks, and
 * navigation context to other components. Unit and culture changes reset every type's parameter
 * set and then refresh each workspace control, and they save the chosen value to Settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.Native;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Controls.Reports;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.Protocols.Dcp;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Logging.Logger;
using Siemens.Automation.PMC.PowerConfig.Properties;
using TraceMessage = Siemens.Automation.PMC.Business.TraceMessage;

namespace Siemens.Automation.PMC.PowerConfig
{
   public partial class FormMain : XtraForm, IApplication, IApplicationCulture, IApplicationTpf, INavigationContext
   {
      /// <summary>
      /// Passed, together with the system trace dock panel and grid, to the SystemTrace registered
      /// in the constructor.
      /// </summary>
      readonly BindingList<TraceMessage> m_TraceMessages = new BindingList<TraceMessage>();
      readonly HashSet<ObjectId> m_MarkedItemIds = new HashSet<ObjectId>();
      readonly ExecutionQueue m_ExecutionQueue = new ExecutionQueue();
      /// <summary>
      /// Read only by the constructor, so it must be set before FormMain is created. When true,
      /// FeatureToggle.Load runs even if the registry flag is off, but IsEnabled still takes the
      /// registry value.
      /// </summary>
      public static bool s_FeatureToggleOverParameters { get; set; }

      /// <summary>
      /// Returns the controller of the focused gateway or project tree, checking gateway first. A
      /// focused library tree yields null. With no tree focused, it falls back to the previously
      /// active dock panel, and as a side effect activates and focuses that panel.
      /// </summary>
      private TreeListControllerEditable ActiveEditableTreeListController
      {
         get
         {
            if (treeListGatewayHierarchy.ContainsFocus)
            {
               return m_TreeListGatewayTopologyController;
            }
            if (treeListProject.ContainsFocus)
            {
               return m_TreeListProjectController;
            }
            // Example: the project panel was last active and focus is now on a toolbar, so the
            // project panel is reactivated and its controller returned. Null results when there is
            // no previous panel or it is some other panel.
            if (!treeListLibrary.ContainsFocus && m_PreviousActiveDockPanel != null)
            {
               if (m_PreviousActiveDockPanel == dockPanelGatewayTopology)
               {
                  dockManager.ActivePanel = dockPanelGatewayTopology;
                  dockPanelGatewayTopology.Focus();
                  return m_TreeListGatewayTopologyController;
               }
               if (m_PreviousActiveDockPanel == dockPanelProject)
               {
                  dockManager.ActivePanel = dockPanelProject;
                  dockPanelProject.Focus();
                  return m_TreeListProjectController;
               }
            }

            return null;
         }
      }

      public FormMain()
      {
         m_NavigationHandler = new NavigationHandler();

         // change culture as very first : in Initialize, might be already localized singletons created.
         if (!string.IsNullOrEmpty(Settings.Default.Culture))
         {
            // Skipped when the saved culture is empty, so the current language is left unchanged.
            Languages.SetCurrentLanguage(Languages.Instance.GetLanguage(Settings.Default.Culture));
         }
         var reg = new RegistrySettings().LoadFromRegistry();
         // Load first to Toggle, because LoadInternalType needs typed ressource invariant.
         if (reg.AllowInternalFlag || s_FeatureToggleOverParameters)
         {
            // IsEnabled follows the registry flag even when only the static parameter triggered
            // loading, so parameter-only loading reads the toggle settings string while leaving
            // toggles disabled.
            FeatureToggle.IsEnabled = reg.AllowInternalFlag;
            FeatureToggle.Load(Siemens.Automation.PMC.PowerConfig.Properties.Settings.Default.FeatureToggle);
         }

         // Every type that declares a public method named Initialize must make it static and
         // parameterless, because it is invoked with no target and no arguments. Several public
         // overloads with that name would make GetMethod throw AmbiguousMatchException.
         foreach (TypeId typeId in TypeId.GetAll())
         {
            var init = typeId.ToType().GetMethod("Initialize");
            // singletons might have Initialize.
            if (init != null)
            {
               init.Invoke(null, null);
            }
         }

         // PcapDotNet must be initialized very early !!!
         PcapDotNet.Instance.Init();

         // The container must exist before InitializeComponent so that the designer code can use
         // it. The following calls register the managers, bindings, menus, image lists and
         // tooltips in it.
         components = new Container();
         InitializeComponent();
         
         components.AddIfNotExists(barManager);
         components.AddIfNotExists(dockManager);
         components.AddIfNotExists(documentManager);
         components.AddIfNotExists(documentGroup);
         components.AddIfNotExists(documentWorkspace);
         components.AddIfNotExists(document1);
         components.AddIfNotExists(document2);
         components.AddIfNotExists(document3);
         components.AddIfNotExists(tabbedViewWorkspace);
         components.AddIfNotExists(imageList);
         components.AddIfNotExists(imageListTraceTypes);
         components.AddIfNotExists(imageListEditStatus);
         components.AddIfNotExists(bindingSourceLibraryItem);
         components.AddIfNotExists(bindingSourceProjectItemHandle);
         components.AddIfNotExists(bindingSourceProjectItemHandleGatewayHierarchy);
         components.AddIfNotExists(bindingSourceTraceMessage);
         components.AddIfNotExists(bindingSourceQuickSearchResults);
         components.AddIfNotExists(bindingSourceDevice);
         components.AddIfNotExists(popupMenuLibrary);
         components.AddIfNotExists(popupMenuProject);
         components.AddIfNotExists(popupMenuSystemTrace);
         components.AddIfNotExists(alertControl);
         components.AddIfNotExists(defaultToolTipController);

         // Both panels start hidden whatever the designer or restored layout says. The check
         // avoids reassigning a panel that is already hidden.
         if (dockPanelSearchDevices.Visibility != DockVisibility.Hidden)
         {
            dockPanelSearchDevices.Visibility = DockVisibility.Hidden;
         }

         if (dockPanelMassOperations.Visibility != DockVisibility.Hidden)
         {
            dockPanelMassOperations.Visibility = DockVisibility.Hidden;
         }

         // build a document after all others for being last - workaround for DevExpress 15.1 layout-load-exception.
         documentManager.View.AddDocument(workspaceControl);
         
         // for <control name="xyz" BackgroundImage="dlc.png"/> in xyz.resx !!!
         treeListProject.SelectImageList = StaticImageList.Instance.GlobalImageList;
         // All three trees share one global image list, so image indexes mean the same in each.
         treeListLibrary.SelectImageList = StaticImageList.Instance.GlobalImageList;
         treeListGatewayHierarchy.SelectImageList = StaticImageList.Instance.GlobalImageList;

         // notifcations must be thread syncrhonized for messageboxes
         NotificationHandler.Instance.SetContext(SynchronizationContext.Current);
         // Captured after InitializeComponent, when the WinForms synchronization context of the UI
         // thread is installed, so notifications and commands can be posted back to this thread.
         CommandProcessor.Instance.MainContext = SynchronizationContext.Current;

         // A counter rather than a flag, so nested keep-focus creator commands stay balanced. Each
         // BeforeDo increment is paired with an AfterDo decrement for the same command kind.
         CommandProcessor.Instance.BeforeDo +=
            (s, e) =>
            {
               var commandAbstract = e.Command as ICreatorCommand;
               if (commandAbstract != null && commandAbstract.IsKeepFocus)
               {
                  ++m_IsIgnoreFocusChanged;
               }
            };
         CommandProcessor.Instance.AfterDo +=
            (s, e) =>
            {
               var commandAbstract = e.Command as ICreatorCommand;
               if (commandAbstract != null && commandAbstract.IsKeepFocus)
               {
                  --m_IsIgnoreFocusChanged;
               }
            };

         FeedbackHandler.Init.AddTrace(new SystemTrace(m_TraceMessages, dockPanelSystemTrace, gridControlSystemTrace));

         // The form passes itself as the application, and the same handler is shared below with
         // the workspace, search, mass-operation and multi-print controls. It must exist before
         // the library controller and the bar state handler are built.
         m_ProjectHandler = new ProjectHandler(this);

         workspaceControl.ProjectHandler = m_ProjectHandler;
         searchDevices.ProjectHandler = m_ProjectHandler;
         massOperations.ProjectHandler = m_ProjectHandler;
         deviceSelectionForMultiPrint.ProjectHandler = m_ProjectHandler;
         deviceSelectionForMultiPrint.HideGWTab = true;

         // all other items not longer WorkspaceControl needed ! (more and more issues with strict dependencies)
         m_FormMainTitle = new FormMainTitle(this);
         m_DeviceMenu = new DeviceMenu(barSubItemDevice);
         m_ViewsMenu = new ViewsMenu(barSubItemViews);
         m_DockPanelHandler = new DockPanelHandler(dockManager, documentManager);
         m_TreeListProjectController = new TreeListProjectController(treeListProject, treeListLibrary, popupMenuProject, this);
         m_TreeListGatewayTopologyController = new TreeListGatewayTopologyController(treeListGatewayHierarchy, treeListLibrary, popupMenuProject, this);
         m_TreeListLibraryController = new TreeListLibraryController(treeListLibrary, m_ProjectHandler);
         m_GridViewSystemTraceController = new GridViewSystemTraceController(gridViewSystemTrace);
         m_GridViewChecksController = new GridViewChecksController(gridViewChecks);
         m_GridViewQuickSearchResultsController = new GridViewQuickSearchResultsController(gridViewQuickSearchResults);
         // Created last because it takes every controller and menu built above.
         m_BarStateHandler = new BarStateHandler(barManager, this, m_TreeListLibraryController, m_TreeListProjectController, m_TreeListGatewayTopologyController, m_ViewsMenu, m_DeviceMenu, popupMenuProject);

         // Pairs each toolbar button with the dock panel it shows or hides. Only this local
         // variable holds the handler.
         var checkButtonDockHandler = new CheckButtonDockHandler();
         checkButtonDockHandler.Add(barButtonItemLibrary, dockPanelLibrary);
         checkButtonDockHandler.Add(barButtonItemProject, dockPanelProject);
         checkButtonDockHandler.Add(barButtonItemGatewayHierarchy, dockPanelGatewayTopology);
         checkButtonDockHandler.Add(barButtonItemSystemTrace, dockPanelSystemTrace);
         checkButtonDockHandler.Add(barButtonItemChecks, dockPanelChecks);
         checkButtonDockHandler.Add(barButtonItemQuickSearchResults, dockPanelQuickSearch);
         checkButtonDockHandler.Add(barButtonItemSearchDevices, dockPanelSearchDevices);
         checkButtonDockHandler.Add(barButtonItemMassOperations, dockPanelMassOperations);
         
         // m_IsBusy is true while a modal dialog runs on this thread, and IApplicationTpf.IsBusy
         // reports it.
         Application.EnterThreadModal += (s, e) =>
         {
            m_IsBusy = true;
         };
         Application.LeaveThreadModal += (s, e) =>
         {
            m_IsBusy = false;
         };
         m_ProjectHandler.RecentProjects.EntriesChanged += OnRecentProjectsEntriesChanged;

         Logger.IsAllFinished();
      }

      /// <summary>
      /// WS_EX_COMPOSITED makes Windows paint the form and all child controls bottom to top with
      /// double buffering, which reduces flicker across the docked panels.
      /// </summary>
      protected override CreateParams CreateParams
      {
         get
         {
            var cp = base.CreateParams;
            cp.ExStyle |= 0x2000000;  // Turn on WS_EX_COMPOSITED
            return cp;
         }
      }
      
      protected override void WndProc(ref Message m)
      {
         // Default processing runs first, so the reactions below come after the normal handling of
         // each message.
         base.WndProc(ref m);

         // WM_QUERYENDSESSION
         if (m.Msg == 0x0011)
         {
            // Close raises the usual closing events, so closing logic also runs at session end.
            Close();
         }
         else if (m.Msg == 0x219) // WM_DEVICECHANGE
         {
            // Each device-change message registers a delayed action under the same key with a
            // delay argument of 2000 and starts it. The action rescans PCI ports, reinitializes
            // packet capture and refreshes every workspace control.
            m_DelayWmDeviceChange = NotificationHandler.Instance.RegisterDelay("FormMain.WM_DEVICECHANGE", 2000, "FormMain.WM_DEVICECHANGE", () =>
            {
               PCIPort.Instance.RefreshPortsPost();
               PcapDotNet.Instance.Init();

               // refresh all: mainly online refresh is triggered
               foreach (WorkspaceControl workspaceControl in GetWorkspaceControls())
               {
                  workspaceControl.RefreshData();
               }
            });
            m_DelayWmDeviceChange.Do();
         }

         // feedbackbox always behind PowerConfig on mouse-click : so, some flickering on mousemove possible.
         if (m.Msg == 0x0006)
         {
            // Exceptions here are only logged, so window activation never fails because of the
            // feedback box.
            try
            {
               // workaround for a feedback box that is not top-level
               if (PmcFeedbackBox.Actual != null)
               {
                  s_Logger.InfoFormat("FormMain - FeedbackBox: (toplevel:{0}) (x,y:{1},{2})", PmcFeedbackBox.Actual.TopLevel, PmcFeedbackBox.Actual.Location.X, PmcFeedbackBox.Actual.Location.Y);
                  if (!PmcFeedbackBox.Actual.TopLevel)
                  {
                     PmcFeedbackBox.Actual.BringToFront();
                  }
               }
            }
            catch (Exception e)
            {
               s_Logger.InfoFormat("FormMain - FeedbackBox: exception - {0}", e);
            }
         }
      }

      #region Implementation of IApplication

      bool IApplication.IsDirty
      {
         // Reports not dirty when no project is loaded.
         get => m_ProjectHandler.Project != null && m_ProjectHandler.Project.IsDirty;
         // The save button follows the dirty value. The title is refreshed even with no project,
         // so it always shows the current state.
         set
         {
            // do not set any state if Project === null e.g. during Initialization phase, eventhough to be dirty
            if (m_ProjectHandler.Project != null)
            {
               m_ProjectHandler.Project.IsDirty = value;
               barButtonItemSave.Enabled = value;
            }
            m_FormMainTitle.Refresh();
         }
      }

      bool IApplication.IsShowVersions => barCheckItemShowVersion.Checked;
      INotificationHandler IApplication.NotificationHandler => NotificationHandler.Instance;
      /// <summary>
      /// Null-conditional, so the property returns null instead of throwing if the handler is not
      /// yet created.
      /// </summary>
      IProject IApplication.Project => m_ProjectHandler?.Project;
      ProjectHandler IApplication.ProjectHandler => m_ProjectHandler;

      /// <summary>
      /// Exactly one of the IEC and UL menu checks is set. Example: UL checks barCheckItemUL and
      /// clears barCheckItemIEC. When loading, parameter sets are not reset and workspaces are not
      /// refreshed, but the choice is still saved to settings.
      /// </summary>
      void IApplication.SetPhaseIdentifier(PhaseIdentifierType phaseIdentifierType, bool isLoading)
      {
         PowerManagement.PhaseIdentifierType = phaseIdentifierType;

         barCheckItemIEC.Checked = phaseIdentifierType == PhaseIdentifierType.IEC;
         barCheckItemUL.Checked = phaseIdentifierType == PhaseIdentifierType.UL;

         if (!isLoading)
         {
            TypeId.GetAll().ForEach((typeId) =>
            {
               // all parametersets must be reinitialized
               typeId.GetParameterSet().Reset();
            });

            // refresh all: mainly offline changes has to be done
            foreach (WorkspaceControl workspaceControl in GetWorkspaceControls())
            {
               workspaceControl.RefreshData();
            }
         }

         Settings.Default.PhaseIdentifier = phaseIdentifierType;
      }

      /// <summary>
      /// Same scheme as SetPhaseIdentifier: Celsius or Fahrenheit is checked exclusively, and the
      /// reset and refresh run only when not loading.
      /// </summary>
      void IApplication.SetTemeratureUnit(TemperatureUnitType temeratureUnitType, bool isLoading)
      {
         PowerManagement.TemperatureUnitType = temeratureUnitType;

         barCheckItemCelsius.Checked = temeratureUnitType == TemperatureUnitType.Celsius;
         barCheckItemFahrenheit.Checked = temeratureUnitType == TemperatureUnitType.Fahrenheit;

         if (!isLoading)
         {
            TypeId.GetAll().ForEach((typeId) =>
            {
               typeId.GetParameterSet().Reset(); // all parametersets must be reinitialized
            });

            // refresh all: mainly offline changes has to be done
            foreach (WorkspaceControl workspaceControl in GetWorkspaceControls())
            {
               workspaceControl.RefreshData();
            }
         }

         Settings.Default.TemperatureUnit = temeratureUnitType;
      }

      #endregion

      #region Implementation of IApplicationCulture

      /// <summary>
      /// Sets the language, installs fresh DevExpress resource localizers, and saves the culture
      /// name to settings. Then, with layout suspended, it relocalizes parameter sets, the runtime,
      /// tooltips, resources, workspaces, menus and report fonts.
      /// </summary>
      void IApplicationCulture.SetCulture(Business.Language language, bool isInitializing)
      {
         Languages.SetCurrentLanguage(language);

         // new might be broken from devexpress resx - if yes, then review several devexpress resx french items.
         BarLocalizer.Active = new BarResLocalizer();
         DevExpress.XtraCharts.Localization.ChartLocalizer.Active = new DevExpress.XtraCharts.Localization.ChartResLocalizer();
         DevExpress.XtraEditors.Controls.Localizer.Active = new DevExpress.XtraEditors.Controls.EditResLocalizer();
         DevExpress.XtraGrid.Localization.GridLocalizer.Active = new DevExpress.XtraGrid.Localization.GridResLocalizer();
         DevExpress.XtraLayout.Localization.LayoutLocalizer.Active = new DevExpress.XtraLayout.Localization.LayoutResLocalizer();
         DevExpress.XtraPrinting.Localization.PreviewLocalizer.Active = new DevExpress.XtraPrinting.Localization.PreviewResLocalizer();
         DevExpress.XtraTreeList.Localization.TreeListLocalizer.Active = new DevExpress.XtraTreeList.Localization.TreeListResLocalizer();

         CultureInfo cultureInfo = language.CultureInfoUi;

         Settings.Default.Culture = cultureInfo.Name;

         try
         {
            SuspendLayout();
            TypeId.GetAll().ForEach((typeId) =>
            {
               // all parametersets must be reinitialized
               typeId.GetParameterSet().SetCulture(language);
            }
            );

            Runtime.Runtime.Instance.ChangeCulture(cultureInfo.Name);

            var resources = new ComponentResourceManager(GetType());

            // some tooltip hack because layout is restored from user installation

            // for some reason, there are 2 entries not localized, thereforce 'hack' of going back once
            // I cared for doing this by a little complicated enum instead of just a 2 loops.
            // in the hope we get rid off this some time.
            var buttonIndex = 5;
            // Resource keys step by 15 per button, starting at 5. If a key is missing, the
            // previous index is used and the step shrinks by one. Example: key 5 found gives next
            // 20; if 20 is missing, 19 is used and the next key is 19+14=34.
            foreach (IButton ibutton in dockPanelGatewayTopology.CustomHeaderButtons)
            {
               // negative offset is a generic hack.
               var offset = 0;
               var tooltip = resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons" + (buttonIndex + offset)) as string;
               if (tooltip == null)
               {
                  offset--;
                  tooltip = resources.GetObject("dockPanelGatewayTopology.CustomHeaderButtons" + (buttonIndex + offset)) as string;
               }
               if (tooltip != null)
               {
                  ibutton.Properties.ToolTip = tooltip;
               }
               buttonIndex += 15 + offset;
            }

            // Each StoreLayout returns an IDisposable scope around ApplyResources, taking
            // isInitializing. The scopes are disposed in reverse order, dock panel handler first.
            using (m_GridViewQuickSearchResultsController.StoreLayout(isInitializing))
            using (m_GridViewChecksController.StoreLayout(isInitializing))
            using (m_GridViewSystemTraceController.StoreLayout(isInitializing))
            using (m_DockPanelHandler.StoreLayout(isInitializing))
            {
               new ApplyResources(this).Do(cultureInfo);
            }

            foreach (WorkspaceControl workspaceControl in GetWorkspaceControls())
            {
               workspaceControl.ChangeCulture(cultureInfo);
               workspaceControl.RefreshData();
            }

            deviceSelectionForMultiPrint.ChangeCulture(cultureInfo);

            UpdateLanguageMenuItems(language);

            // First throws on an empty sequence, so both text lists must always contain at least
            // one entry.
            barButtonItemUndo.Caption = CommandProcessor.Instance.GetUndoCommandTexts().First();
            barButtonItemRedo.Caption = CommandProcessor.Instance.GetRedoCommandTexts().First();

            CreateAddDeviceMenuItems(m_ProjectHandler.GetLibraryTree());
            UpdateOnlineText(Runtime.Runtime.Running);

            // Calls the selection handler directly so that selection-dependent state is rebuilt
            // with the new language.
            treeList_SelectionChanged(this, new EventArgs());
            documentWorkspace.Caption = Siemens.Automation.PMC.Properties.Resource.Workspace;

            repositoryItemImageComboBoxSystemTraceType.Items.Clear();
            repositoryItemImageComboBoxSystemTraceType.Items.AddEnumWithImageIndex<TraceMessageType>();

            // Text report properties take the font family suited to the new language. Size is
            // kept, and only bold and italic carry over into the new style.
            string foundFont = ReportFontMap.GetLanguageAppropriateFont(Languages.GetCurrentLanguage());
            if (m_ProjectHandler.Project != null)
            {
               foreach (ReportProperty reportProperty in m_ProjectHandler.Project.ReportProperties)
               {
                  ReportPropertyTextBase reportPropertyText = reportProperty as ReportPropertyTextBase;
                  if (reportPropertyText != null)
                  {
                     var fontStyle = FontStyle.Regular;

                     if (reportPropertyText.Font.Bold)
                     {
                        fontStyle |= FontStyle.Bold;
                     }
                     if (reportPropertyText.Font.Italic)
                     {
                        fontStyle |= FontStyle.Italic;
                     }
                     reportPropertyText.Font = new ReportFont(new Font(foundFont, reportPropertyText.Font.Size, fontStyle));
                  }
               }
            }
         }
         finally
         {
            // Runs even if relocalization throws, so layout is never left suspended.
            ResumeLayout(false);
            PerformLayout();
            Refresh();
         }
      }
      #endregion

      #region Implementation of IApplicationTpf

      bool IApplicationTpf.IsBusy => m_IsBusy;

      void IApplicationTpf.InformUser()
      {
         // The alert, the hand sound and five flashes tell the user that a TPF call was blocked
         // while busy.
         var alertInfo = new AlertInfo(Siemens.Automation.PMC.PowerConfig.Properties.Resources.BlockedCallFromTPF_Title, Siemens.Automation.PMC.PowerConfig.Properties.Resources.BlockedCallFromTPF_Message, Siemens.Automation.PMC.PowerConfig.Properties.Resources.powerconfig);
         alertControl.Show(this, alertInfo);
         SystemSounds.Hand.Play();
         FlashWindow.Flash(this, 5); // seems, not working.
      }

      /// <summary>
      /// Restores a minimized window before activating it. Toggling TopMost on and off lifts the
      /// form to the top of the z-order without leaving it topmost.
      /// </summary>
      void IApplicationTpf.SetToForeground()
      {
         if (WindowState == FormWindowState.Minimized)
         {
            WindowState = FormWindowState.Normal;
         }

         Activate();

         BringToFront();
         Focus();
         TopMost = true;
         TopMost = false;
      }

      void IApplicationTpf.SyncProject(Tpf tpf)
      {
         // Forwards to the form's own SyncProject method.
         SyncProject(tpf);
      }

      #endregion

      #region Implementation of INavigationContext

      /// <summary>
      /// Prefers the active docked document and falls back to the active floating one. The context
      /// is left unchanged when neither exists or the control does not implement
      /// INavigationContext.
      /// </summary>
      void INavigationContext.GetContext(NavigationContext context)
      {
         var document = documentManager.View.ActiveDocument ?? documentManager.View.ActiveFloatDocument;
         if (document != null)
         {
            (document.Control as INavigationContext)?.GetContext(context);
         }
      }

      #endregion
   }
}
