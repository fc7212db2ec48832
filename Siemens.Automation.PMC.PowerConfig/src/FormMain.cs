/*
 * Declares the state of the application's main window, a partial DevExpress XtraForm that also
 * implements IApplication, IApplicationCulture, IApplicationTpf and INavigationContext. The fields
 * fall into two groups: helper objects and flags that the form's own logic keeps, and the WinForms
 * and DevExpress controls, bars, menu items, docking panels, grids, tree lists and binding sources
 * that make up the window. The helpers marked readonly can be set only by FormMain's field
 * initializers or constructors, so each stays bound to one object for the form's lifetime, while
 * the other fields can be replaced at any time. Fields without an initializer start as null, false
 * or zero until code assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Ipc;
using Siemens.Automation.PMC.PowerConfig.Properties;

namespace Siemens.Automation.PMC.PowerConfig
{
	public partial class FormMain : XtraForm, IApplication, IApplicationCulture, IApplicationTpf, INavigationContext
	{
		#region fields 

		#region delegated fields

		/// <summary>
		/// Because the fields in this group are readonly, none of them can be swapped for a new
		/// helper outside a constructor or field initializer. Replacing one means changing
		/// construction, not an event handler. The objects they point to can still change their own
		/// state.
		/// </summary>
		private readonly FormMainTitle m_FormMainTitle;
		private readonly BarStateHandler m_BarStateHandler;
		private readonly DeviceMenu m_DeviceMenu;
		private readonly ViewsMenu m_ViewsMenu;
		private readonly DockPanelHandler m_DockPanelHandler;
		/// <summary>
		/// The library, project and gateway topology views each have their own controller type. In
		/// the designer group below, the library view is a plain DevExpress TreeList, while the
		/// project and gateway views are declared as BaseTreeList, so a controller change may need
		/// to respect that difference in control type.
		/// </summary>
		private readonly TreeListLibraryController m_TreeListLibraryController;
		private readonly TreeListProjectController m_TreeListProjectController;
		private readonly TreeListGatewayTopologyController m_TreeListGatewayTopologyController;
		private readonly GridViewSystemTraceController m_GridViewSystemTraceController;
		private readonly GridViewChecksController m_GridViewChecksController;
		private readonly GridViewQuickSearchResultsController m_GridViewQuickSearchResultsController;
		/// <summary>
		/// This field holds a WinForms MouseEventArgs, which carries the pressed button, click
		/// count, X and Y position and wheel delta. It is neither readonly nor initialized, so it
		/// is null until assigned and can be overwritten by each new assignment.
		/// </summary>
		private MouseEventArgs m_GatewayLastMouseState;
		/// <summary>
		/// Like the controllers above, these two handlers are readonly and fixed after
		/// construction.
		/// </summary>
		private readonly ProjectHandler m_ProjectHandler;
		private readonly NavigationHandler m_NavigationHandler;
		/// <summary>
		/// This field is not readonly and has no initializer, so it is null until some method
		/// creates the server. Any code path that runs before that point, or after the field is
		/// cleared, must not assume it is set.
		/// </summary>
		private IpcServer m_IpcServer;
		/// <summary>
		/// Two separate SubscriptionDisposers references are kept. Because neither is readonly, the
		/// second can be replaced or cleared on its own without disturbing whatever the first one
		/// holds.
		/// </summary>
		private SubscriptionDisposers m_SubscriptionDisposers;
		private SubscriptionDisposers m_SubscriptionDisposersCurrentHandle;
		/// <summary>
		/// Both fields are mutable and null until assigned, unlike the readonly helpers above.
		/// </summary>
		private FormLocationAndSizeHandler m_FormLocationAndSizeHandler;
		private ConsistencyChecker m_ConsistencyChecker;
		/// <summary>
		/// There are six separate IDelayDo references, and none is readonly or initialized here.
		/// Each is null until assigned, and each can be replaced independently of the others.
		/// </summary>
		private IDelayDo m_DelayOnAfterItemChanged;
		private IDelayDo m_DelayOnAfterItemLinkChanged;
		private IDelayDo m_DelayOnAfterItemValueChanged;
		private IDelayDo m_DelayOnAfterItemCommunicationValueChanged;
		private IDelayDo m_DelayUpdateOnlineDevices;
		private IDelayDo m_DelayWmDeviceChange;
		/// <summary>
		/// This flag is declared as an int rather than a bool, so it can hold values other than 0
		/// and 1. It starts at 0, the default for an int field.
		/// </summary>
		private int m_IsIgnoreFocusChanged;
		/// <summary>
		/// The three flags start false, the default for bool fields, and no initializer here
		/// changes that.
		/// </summary>
		private bool m_IsBusy;
		private bool m_ClearNavigation;
		private bool m_IsClosing;
		/// <summary>
		/// This DockPanel reference is null until assigned, so code that reads it must handle the
		/// case where no panel has been stored yet.
		/// </summary>
		private DockPanel m_PreviousActiveDockPanel;
		private bool m_IsDocumentFloating;
		/// <summary>
		/// This TreeListNode reference also starts null until a node is assigned to it.
		/// </summary>
		private TreeListNode m_HoveredLibraryNode;
		/// <summary>
		/// The stack is created inline, and because the field is readonly, only a constructor could
		/// replace it. Items come back in last-in, first-out order. For example, if disposers A,
		/// then B, then C are pushed, popping yields C, then B, then A, so nested scopes are
		/// unwound in reverse order of entry.
		/// </summary>
		private readonly Stack<IDisposable> m_HandlesUpdateDisposers = new Stack<IDisposable>();
		/// <summary>
		/// This list is not initialized here, so it is null rather than empty until a list is
		/// assigned.
		/// </summary>
		private List<IProjectItemHandle> m_DevicesToPrint;

		#endregion delegated fields

		#region designer fields

		/// <summary>
		/// In the standard WinForms designer pattern, this container collects the non-visual
		/// components created in InitializeComponent.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// A DevExpress DockManager hosts DockPanel instances. Each DockPanel places its content in
		/// a ControlContainer, which is why most panel fields below are paired with a container
		/// field.
		/// </summary>
		private DockManager dockManager;
		private DockPanel dockPanelChecks;
		private ControlContainer dockPanelSystemTraceContainer;
		private DockPanel dockPanelProject;
		private ControlContainer dockPanelProject_Container;
		private DockPanel dockPanelGatewayTopology;
		private ControlContainer dockPanelGatewayTopology_Container;
		private DockPanel dockPanelLibrary;
		private ControlContainer dockPanelLibrary_Container;
		/// <summary>
		/// The DocumentManager presents documents through a view. Here a TabbedView is declared,
		/// with a DocumentGroup and a Tabbed.Document further down. The three document fields typed
		/// as NoDocuments.Document belong to a different view type than that tabbed document.
		/// </summary>
		private DevExpress.XtraBars.Docking2010.DocumentManager documentManager;
		private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedViewWorkspace;
		/// <summary>
		/// The four BarDockControl fields are the top, bottom, left and right edges of the form
		/// where a BarManager docks its bars.
		/// </summary>
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlTop;
		/// <summary>
		/// In DevExpress, bar items are registered with a BarManager and shown through links in
		/// bars, sub menus and popup menus. The same item can therefore appear in several places,
		/// and enabling, disabling or checking it affects every link.
		/// </summary>
		private BarManager barManager;
		private Bar barMainMenu;
		private Bar barStatus;
		private BarButtonItem barButtonItemNew;
		private BarButtonItem barButtonItemOpen;
		private BarButtonItem barButtonItemSave;
		private BarButtonItem barButtonItemSaveAs;
		private BarButtonItem barButtonItemPrintPreview;
		private BarButtonItem barButtonItemPrint;
		private BarButtonItem barButtonItemSearchDevices;
		private BarButtonItem barButtonItemExit;
		private BarSubItem barSubItemProject;
		private BarSubItem barSubItemRecentProjects;
		/// <summary>
		/// Unlike treeListProject and treeListGatewayHierarchy, which are declared as BaseTreeList,
		/// this view is declared as a DevExpress TreeList.
		/// </summary>
		private TreeList treeListLibrary;
		private WorkspaceControl workspaceControl;
		private ImageList imageList;
		private BarSubItem barSubItemViews;
		private ControlContainer controlContainer1;
		private BarSubItem barSubItemEdit;
		private BarButtonItem barButtonItemUndo;
		private BarButtonItem barButtonItemRedo;
		private BarButtonItem barButtonItemCut;
		private BarButtonItem barButtonItemCopy;
		private BarButtonItem barButtonItemPaste;
		private BarButtonItem barButtonItemDelete;
		private BarButtonItem barButtonItemImportDevice;
		private BarButtonItem barButtonItemExportDevice;
		private BarSubItem barSubItemDevice;
		private BarSubItem barSubItemOptions;
		private BarSubItem barSubItemLanguage;
		private BarCheckItem barCheckItemGerman;
		private BarCheckItem barCheckItemEnglish;
		private BarSubItem barSubItemPhaseIdentifier;
		private BarSubItem barSubItemTemperatureUnit;
		private BarCheckItem barCheckItemIEC;
		private BarCheckItem barCheckItemUL;
		private BarCheckItem barCheckItemCelsius;
		private BarCheckItem barCheckItemFahrenheit;
		private BarCheckItem barCheckItemOpenLastProject;
		private BarCheckItem barCheckItemActivateOnlineView;
		private BarSubItem barSubItemHelp;
		private BarButtonItem barButtonItemHelpContents;
		private BarButtonItem barButtonItemHelpIndex;
		private BarButtonItem barButtonItemHelpSearch;
		private BarButtonItem barButtonItemHelpSupportService;
		private BarButtonItem barButtonItemHelpAbout;
		/// <summary>
		/// A DevExpress PopupMenu is a context menu built from links to bar items of the same
		/// BarManager.
		/// </summary>
		private PopupMenu popupMenuLibrary;
		/// <summary>
		/// A WinForms HelpProvider attaches help strings or help topics to controls so they can be
		/// shown when help is requested.
		/// </summary>
		private HelpProvider helpProvider;
		private BarListItem barListItemRecentProjects;
		/// <summary>
		/// A DevExpress AlertControl shows small transient alert windows that are separate from the
		/// main form layout.
		/// </summary>
		private DevExpress.XtraBars.Alerter.AlertControl alertControl;
		private BarButtonItem barButtonItemRename;
		private BarSubItem barSubItemAdd;
		private PopupMenu popupMenuProject;
		/// <summary>
		/// A DefaultToolTipController sets tooltip behavior for the DevExpress controls on the
		/// form.
		/// </summary>
		private DevExpress.Utils.DefaultToolTipController defaultToolTipController;
		/// <summary>
		/// A DevExpress GridControl displays data through a view. Here the view is gridViewChecks,
		/// and the columns declared after it belong to that view, not to the grid control.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControlChecks;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewChecks;
		private DevExpress.XtraGrid.Columns.GridColumn colChecksTime;
		private DevExpress.XtraGrid.Columns.GridColumn colChecksMessage;
		private Bar barTools;
		private ImageList imageListEditStatus;
		private BarSubItem barSubItemWindows;
		private BarButtonItem barButtonItemRestoreLayout;
		/// <summary>
		/// A WinForms BindingSource sits between a data source and the controls bound to it and
		/// tracks the current item. This form declares several of them, one for each set of bound
		/// data.
		/// </summary>
		private BindingSource bindingSourceDevice;
		private BarButtonItem barButtonItemSetPGPCInterface;
		private ControlContainer dockPanel1_Container;
		private ControlContainer controlContainer2;
		private DevExpress.XtraBars.Docking2010.Views.NoDocuments.Document document1;
		private BindingSource bindingSourceProjectItemHandle;
		private TreeListColumn colNameProject;
		private TreeListColumn colNameGatewayHierarchy;
		private DevExpress.XtraBars.Docking2010.Views.NoDocuments.Document document2;
		private BindingSource bindingSourceProjectItemHandleGatewayHierarchy;
		/// <summary>
		/// A repository item holds editor settings that a grid column uses through its ColumnEdit
		/// property, so one repository item can be shared by several columns.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditChecksTime;
		private DockPanel dockPanelSearchDevices;
		private ControlContainer controlContainer3;
		private DevExpress.XtraBars.Docking2010.Views.NoDocuments.Document document3;
		private Bar barSearch;
		private DockPanel panelContainerDetails;
		private DockPanel dockPanelQuickSearch;
		private ControlContainer controlContainerQuickSearch;
		private DevExpress.XtraGrid.GridControl gridControlQuickSearchResults;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewQuickSearchResults;
		private BindingSource bindingSourceQuickSearchResults;
		private DevExpress.XtraGrid.Columns.GridColumn colName;
		private DevExpress.XtraGrid.Columns.GridColumn colIpAddress;
		/// <summary>
		/// A BarEditItem embeds an editor in a bar, with the editor's type and settings taken from
		/// a repository item. The MRU edit on the next line keeps a list of previously entered
		/// values to pick from.
		/// </summary>
		private BarEditItem barEditItemMRUEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit repositoryItemMRUEditQuickSearch;
		private BarButtonItem barButtonItemBackward;
		private BarButtonItem barButtonItemForward;
		private DevExpress.XtraGrid.Columns.GridColumn colDeviceType;
		private DevExpress.XtraGrid.Columns.GridColumn colOrderNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colSerialNumber;
		private DevExpress.XtraGrid.Columns.GridColumn colLocationIdentifier;
		private DevExpress.XtraGrid.Columns.GridColumn colPlantIdentifier;
		private DevExpress.XtraGrid.Columns.GridColumn colModbusAddress;
		private DevExpress.XtraGrid.Columns.GridColumn colProfibusAddress;
		private DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup documentGroup;
		private DevExpress.XtraBars.Docking2010.Views.Tabbed.Document documentWorkspace;
		private BarButtonItem barButtonItemResetDialogDisplay;
		/// <summary>
		/// These two views use the BaseTreeList type rather than DevExpress's TreeList, so any
		/// members called on them must exist on BaseTreeList.
		/// </summary>
		private BaseTreeList treeListProject;
		private BaseTreeList treeListGatewayHierarchy;
		private BarButtonItem barButtonItemLibrary;
		private BarButtonItem barButtonItemProject;
		private BarButtonItem barButtonItemGatewayHierarchy;
		private BarButtonItem barButtonItemSystemTrace;
		private BarButtonItem barButtonItemQuickSearchResults;
		private SelectorFrame selectorFrame1;
		private SearchDevices searchDevices;
		private BarButtonItem barButtonItemImportSimarisDevices;
		private BarCheckItem barCheckItemShowVersion;
		private DockPanel dockPanelSystemTrace;
		private ControlContainer controlContainer4;
		private DevExpress.XtraGrid.GridControl gridControlSystemTrace;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewSystemTrace;
		private BindingSource bindingSourceTraceMessage;
		private DevExpress.XtraGrid.Columns.GridColumn colSystemTraceTime;
		private DevExpress.XtraGrid.Columns.GridColumn colSystemTraceMessage;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditSytemTraceTime;
		/// <summary>
		/// A StandaloneBarDockControl lets a bar dock inside a panel instead of at the form's
		/// edges, so a toolbar can sit within a docked panel.
		/// </summary>
		private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControlSystemTrace;
		private BarButtonItem barButtonItemClearSystemTrace;
		private PopupMenu popupMenuSystemTrace;
		private BarButtonItem barButtonItemChecks;
		private BarButtonItem barButtonItemCheckForUpdates;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditTraceMessage;
		private BarStaticItem barStaticItemMain;
		private BarStaticItem barStaticItemNumberOfSelItems;
		private BarStaticItem barStaticItemOnlineState;
		private BarSubItem barSubItemDeviceToken;
		private BindingSource bindingSourceLibraryItem;
		private TreeListColumn colText;
		private DevExpress.XtraGrid.Columns.GridColumn colSystemTraceType;
		/// <summary>
		/// An image combo box repository item shows an image chosen from an image list for each
		/// value. The ImageList declared on the next line is of the kind it can use.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxSystemTraceType;
		private ImageList imageListTraceTypes;
		private BarButtonItem barButtonItemDigitalOutputControl;
		private BarSubItem barSubItemReset;
		private BarButtonItem barButtonItemResetToFactoryDefaults;
		private BarButtonItem barButtonItemResetDevice;
		private BarButtonItem barButtonItemResetMaximums;
		private BarButtonItem barButtonItemResetMinimums;
		private BarButtonItem barButtonItemResetDiagStati;
		private BarCheckItem barCheckItemCockpitProperties;
		private BarCheckItem barCheckItemCockpitCommunication;
		private BarCheckItem barCheckItemCockpitOnlineValue;
		private BarCheckItem barCheckItemCockpitOverview;
		private BarCheckItem barCheckItemCockpitDigitalIO;
		private BarCheckItem barCheckItemCockpitVoltage;
		private BarCheckItem barCheckItemCockpitCurrent;
		private BarCheckItem barCheckItemCockpitPower;
		private BarCheckItem barCheckItemCockpitEnergy;
		private BarCheckItem barCheckItemCockpitHarmonicVoltage;
		private BarCheckItem barCheckItemCockpitHarmonicCurrent;
		private BarCheckItem barCheckItemCockpitMessageLog;
		private BarCheckItem barCheckItemCockpitLoadProfile;
		private BarCheckItem barCheckItemCockpitTrips;
		private BarCheckItem barCheckItemCockpitWarnings;
		private BarCheckItem barCheckItemCockpitThresholdWarnings;
		private BarCheckItem barCheckItemCockpitMaintenanceAndStatistic;
		private BarCheckItem barCheckItemStatisticalData;
		private BarCheckItem barCheckItemCockpitWaveform;
		private BarCheckItem barCheckItemCockpitTripLog;
		private BarCheckItem barCheckItemCockpitTripCurve;
		private BarCheckItem barCheckItemCockpitBreakerTests;
		private BarSubItem barSubItemAccessProtection;
		private BarButtonItem barButtonItemEnableDisable;
		private BarButtonItem barButtonItemChangePassword;
		private BarSubItem barSubItemUpdate;
		private BarButtonItem barButtonItemUpdateDeviceFirmware;
		private BarButtonItem barButtonItemUpdateBootloader;
		private BarButtonItem barButtonItemUpdateLanguagePack;
		private BarButtonItem barButtonItemSetBlinkingMode;
		private BarButtonItem barButtonItemTarifSwitch;
		private BarButtonItem barButtonItemResetEnergyCounters;
		private BarButtonItem barButtonItemUpdateModulePACProfibusFirmware;
		private BarButtonItem barButtonItemUpdateModulePACProfinetFirmware;
		private BarButtonItem barButtonItemDateAndTimeSettings;
		private BarButtonItem barButtonItemReadLoadProfile;
		private BarButtonItem barButtonItemReadDailyEnergyCounters;
		private BarSubItem barSubItemProcessEnergy;
		private BarButtonItem barButtonItemProcessEnergyStart;
		private BarButtonItem barButtonItemProcessEnergyStop;
		private BarButtonItem barButtonItemProcessEnergySaveReset;
		private BarButtonItem barButtonItemProcessEnergyReset;
		private BarButtonItem barButtonItemRCDTest;
		private BarButtonItem barButtonItemExportDiagnosticData;
		private BarSubItem barSubItemEFBCommands;
		private BarButtonItem barButtonItemActivateEFBTest;
		private BarButtonItem barButtonItemDeactivateEFBTest;
		private BarButtonItem barButtonItemResetExtrema;
		private BarButtonItem barButtonItemResetLoadProfile;
		private BarButtonItem barButtonItemUpdateComAccCanFirmwareZip;
		private BarButtonItem barButtonItemUpdateModuleDidoFirmware;
		private BarButtonItem barButtonItemCommParamsAutoDetection;
		private BarButtonItem barButtonItemSynchDevice;
		private BarSubItem barSubItemSwitch;
		private BarButtonItem barButtonItemSetUserOutput;
		private BarButtonItem barButtonItemResetUserOutput;
		private BarButtonItem barButtonItemSwitchUserOutModeTrip;
		private BarButtonItem barButtonItemReboot;
		private BarButtonItem barButtonItemDelMinMaxTemps;
		private BarButtonItem barButtonItemDelMaintCounters;
		private BarButtonItem barButtonItemLastTripMessage;
		private BarButtonItem barButtonItemActivateETU;
		private BarButtonItem barButtonItemDeactivateETU;
		private Bar barViews;
		private BarCheckItem barCheckItemStatus;
		private DockPanel panelContainer1;
		private BarButtonItem barButtonItemResetSavedPasswords;
		/// <summary>
		/// A DevExpress ImageCollection is an indexed set of images. Controls that use it refer to
		/// images by index, so reordering its images changes what every such index shows.
		/// </summary>
		private DevExpress.Utils.ImageCollection imageCollectionGWStatus;
		private BarSubItem barSubItemDcpInterface;
		private DevExpress.Utils.ImageCollection imageCollectionExpand;
		private DevExpress.Utils.ImageCollection imageCollectionCollapse;
		private BarButtonItem barButtonItemCheckForInternalUpdates;
		private DevExpress.XtraGrid.Columns.GridColumn colFirmwareVersion;
		private BarButtonItem barButtonItemMassExportDiagnosticData;
		private BarButtonItem barButtonItemRestoreEnergyCounters;
		private BarButtonItem barButtonItemOSSTexts;
		private BarButtonItem barButtonItemManagePasswords;
		private DevExpress.Utils.ImageCollection imageCollectionWorkspace;
		private BarButtonItem barButtonItemMassOperations;
		private DockPanel dockPanelMassOperations;
		private ControlContainer controlContainer5;
		/// <summary>
		/// This field is fully qualified rather than resolved through a using directive.
		/// </summary>
		private Siemens.Automation.PMC.Controls.MassOperations.MassOperationsControl massOperations;
		private BarButtonItem barButtonRescanSensorBus;
		private BarButtonItem barButtonItem1;
		private BarButtonItem barButtonItemOpenDevice;
		/// <summary>
		/// There are two instances of RepositoryItemCustomIconTextEdit, declared here and below.
		/// The type name resolves through this file's using directives, since it is not
		/// namespace-qualified.
		/// </summary>
		private RepositoryItemCustomIconTextEdit repositoryItemCustomIconTextEditOff;
		private DevExpress.Utils.ImageCollection imageCollectionLibrary;
		private BarButtonItem barButtonItemUpdateBlueModuleDeviceFirmware;
		private RepositoryItemCustomIconTextEdit repositoryItemCustomIconTextEditOn;
		private BarButtonItem barButtonItemUpdateModuleNConductorFirmware;
		private BarButtonItem barButtonItem2;
		private BarButtonItem barButtonItemPrintParameter;
		/// <summary>
		/// A DevExpress PopupControlContainer is a panel that can be shown as a drop-down, for
		/// example from a bar button.
		/// </summary>
		private PopupControlContainer popupControlContainerProject;
		private DeviceSelectionPopupContainer deviceSelectionForMultiPrint;
		private BarButtonItem barButtonItemPrintParameters;
		private BarButtonItem barButtonItemReadFw;
		private BarButtonItem barButtonItem3;
		private BarButtonItem barButtonSetWriteProtection;
		private BarButtonItem barButtonItem4;
		private BarButtonItem barButtonItemSubnetFirewall;
		private BarCheckItem barCheckItemCockpitSecurity;
		private BarCheckItem barCheckItem1;
		private BarSubItem barSubItem1;
		private BarCheckItem barCheckItemAggregationLog;
		private BarCheckItem barCheckItemCockpitWebAdministration;
		private BarCheckItem barCheckItem2;
		private BarCheckItem barCheckItemCockpitWebAdministration_;
		private BarButtonItem barButtonItemTripTest;
		private BarButtonItem barButtonItemRemoteOutput;
		private BarButtonItem barButtonItem5;
		private BarCheckItem barCheckItemCockpitDailyMonthlyEnergyCounter;
		private BarCheckItem barCheckItemOfflineCheckWarning;
		private BarSubItem barSubItemAutomaticVersionCheck;
		private BarCheckItem barCheckItemDeviceFirmwareCheck;
		private BarCheckItem barCheckItemPowerconfigVersionCheck;
		private BarButtonItem barButtonItemActivateRemoteVariable;
		private BarButtonItem barButtonItemDeactivateRemoteVariable;
		private BarButtonItem barButtonItemMassOperationOptions;
		private BarButtonItem barButtonItem6;
		private BarSubItem barSubItemRemoteVariable;
		private BarCheckItem barCheckItemCockpitMeasureHistory;
		private BarButtonItem barButtonItemResetAlarms;
		private BarButtonItem barButtonItemResetLimits;
		private BarButtonItem barButtonItemResetPartialHour;
		private BarButtonItem barButtonItemAllHourCounters;
		private BarButtonItem barButtonItemTarifSwitchPAC1600;
		private BarButtonItem barButtonItem7;
		private BarStaticItem barStaticItem1;
		private BarButtonItem barButtonItem8;
		private BarButtonItem barButtonItemExportProject;
		private BarButtonItem barButtonItemImportProject;
		private BarCheckItem barCheckItemCockpitCloud;
		private BarButtonItem barButtonItem9;
		private BarCheckItem barCheckItem3;
		private BarButtonItem barButtonItem10;
		private BarSubItem barSubItem2;
		private BarButtonItem barButtonItemDisableParameterSetOnUserInput;
		private BarButtonItem barButtonItemEnableParameterSetonUserInput;
		private BarButtonItem barButtonItemSetUserOutputtoParameterSet;
		private BarButtonItem barButtonItemUpdateCom35DeviceFirmware;
		private BarButtonItem barButtonItem11;
		private BarSubItem barSubItem3;
		private BarButtonItem ResetStatusMaintenanceWarning;
		private BarCheckItem barCheckItemCockpitITICCurve;
		private BarCheckItem barCheckItemCockpitITIC;
		private BarButtonItem barButtonItemRecoverUpdateMode;
		private BarCheckItem barCheckItemCockpitAggregationLog;
		private BarSubItem barSubItem4;
		private BarSubItem barSubItem5;
		private BarButtonItem barButtonItemInternalWebServerState;
		private BarSubItem barSubItem6;
		private BarButtonItem barButtonItem12;
		private BarSubItem barSubItemStartStopServices;
		private BarButtonItem barButtonItem13;
		private BarSubItem barSubItem8;
		private BarSubItem barSubItemInternal;
		private BarButtonItem barButtonItemWebServerService;
		private BarButtonItem barButtonItemIdentification;
		private BarButtonItem barButtonItemMonitoring;
		private BarButtonItem barButtonItemArchive;
		private BarButtonItem barButtonItemIGateway;
		private BarSubItem barSubItemExternal;
		private BarButtonItem barButtonItemExWebServer;
		private BarButtonItem barButtonItemExIdentification;
		private BarButtonItem barButtonItemExGateway;
		private BarButtonItem barButtonItemMindsphere;
		private BarButtonItem barButtonItemDeleteSecurityDatabase;
		private BarSubItem barSubItemBluetooth;
		private BarButtonItem barButtonItemEnableBluetooth;
		private BarButtonItem barButtonItemDisableBluetooth;
		private BarButtonItem barButtonItemBluetoothLock;
		private BarButtonItem barButtonItemBluetoothUnlock;
		private BarButtonItem barButtonItemResetPasskey;
		private BarButtonItem barButtonItem14;
		private BarButtonItem barButtonItem17;
		private BarButtonItem barButtonItem19;
		private BarCheckItem barCheckItem4;
		private BarCheckItem barCheckItemServiceCockpit;
		private BarButtonItem barButtonItemEnergyValueReport;
		private BarCheckItem barCheckItemPowerQualityCockpit;
		private BarCheckItem barCheckItemCockpitFeatures;
		private BarButtonItem barButtonItemResetTripCounter;
		private BarButtonItem barButtonItemResetLogEtu;
		private BarButtonItem barButtonItemResetLogBss;
		private BarButtonItem barButtonItemResetWearLeveling;
		private BarButtonItem barButtonItemResetErrorFlags;
		private BarButtonItem barButtonItemResetMaintenanceData;
		private BarButtonItem barButtonItemResetInspectionDiag;
		private BarSubItem barSubItemSetBlinkingModes;
		/// <summary>
		/// The identify buttons are five IO module items numbered 0 to 4 plus two COM role items, A
		/// and B, each declared as a separate bar button.
		/// </summary>
		private BarButtonItem barButtonItemIdentifyIoModule0;
		private BarButtonItem barButtonItemIdentifyIoModule1;
		private BarButtonItem barButtonItemIdentifyIoModule2;
		private BarButtonItem barButtonItemIdentifyIoModule3;
		private BarButtonItem barButtonItemIdentifyIoModule4;
		private BarButtonItem barButtonItemIdentifyComRoleA;
		private BarButtonItem barButtonItemIdentifyComRoleB;
		private BarButtonItem barButtonItemSetParameterSet;
		private BarButtonItem barButtonItemSetDasPlus;
		private BarCheckItem barCheckItemCockpitAlarms;
		private BarSubItem barSubItemOutput;
		private BarSubItem barSubItemFirmwareUpdate;
		/// <summary>
		/// There are ten firmware update buttons. Five of them are IOM230 entries numbered 1 to 5,
		/// so adding or removing a module means editing this list and every menu that links to it.
		/// </summary>
		private BarButtonItem barButtonItemUpdateFirmETU600;
		private BarButtonItem barButtonItemUpdateFirmBSS200;
		private BarButtonItem barButtonItemUpdateFirmTUI600;
		private BarButtonItem barButtonItemUpdateFirmComA;
		private BarButtonItem barButtonItemUpdateFirmComB;
		private BarButtonItem barButtonItemUpdateFirmIOM230_1;
		private BarButtonItem barButtonItemUpdateFirmIOM230_2;
		private BarButtonItem barButtonItemUpdateFirmIOM230_3;
		private BarButtonItem barButtonItemUpdateFirmIOM230_4;
		private BarButtonItem barButtonItemUpdateFirmIOM230_5;
		private BarButtonItem barButtonItemResetEnergyCounter;
		/// <summary>
		/// The set-output menu holds five sub items, one per module numbered 1 to 5, each followed
		/// by three output buttons numbered 0 to 2, for fifteen buttons in all.
		/// </summary>
		private BarSubItem barSubItemIOM230_1;
		private BarButtonItem barButtonItemIOM_1_Output0;
		private BarButtonItem barButtonItemIOM_1_Output1;
		private BarButtonItem barButtonItemIOM_1_Output2;
		private BarSubItem barSubItemIOM230_2;
		private BarButtonItem barButtonItemIOM_2_Output0;
		private BarButtonItem barButtonItemIOM_2_Output1;
		private BarButtonItem barButtonItemIOM_2_Output2;
		private BarSubItem barSubItemIOM230_3;
		private BarButtonItem barButtonItemIOM_3_Output0;
		private BarButtonItem barButtonItemIOM_3_Output1;
		private BarButtonItem barButtonItemIOM_3_Output2;
		private BarSubItem barSubItemIOM230_4;
		private BarButtonItem barButtonItemIOM_4_Output0;
		private BarButtonItem barButtonItemIOM_4_Output1;
		private BarButtonItem barButtonItemIOM_4_Output2;
		private BarSubItem barSubItemIOM230_5;
		private BarButtonItem barButtonItemIOM_5_Output0;
		private BarButtonItem barButtonItemIOM_5_Output1;
		private BarButtonItem barButtonItemIOM_5_Output2;
		/// <summary>
		/// The reset-output menu mirrors the set-output menu, with five sub items and fifteen
		/// buttons. The module sub items are declared out of numeric order, 1, 2, 4, 5, 3, so look
		/// them up by name rather than by position.
		/// </summary>
		private BarSubItem barSubItemResetOutput;
		private BarSubItem barSubItemResetIOM230_1;
		private BarSubItem barSubItemResetIOM230_2;
		private BarSubItem barSubItemResetIOM230_4;
		private BarSubItem barSubItemResetIOM230_5;
		private BarSubItem barSubItemResetIOM230_3;
		private BarButtonItem barButtonItemResetIOM_1_Output0;
		private BarButtonItem barButtonItemResetIOM_1_Output1;
		private BarButtonItem barButtonItemResetIOM_1_Output2;
		private BarButtonItem barButtonItemResetIOM_2_Output0;
		private BarButtonItem barButtonItemResetIOM_2_Output1;
		private BarButtonItem barButtonItemResetIOM_2_Output2;
		private BarButtonItem barButtonItemResetIOM_3_Output0;
		private BarButtonItem barButtonItemResetIOM_3_Output1;
		private BarButtonItem barButtonItemResetIOM_3_Output2;
		private BarButtonItem barButtonItemResetIOM_4_Output0;
		private BarButtonItem barButtonItemResetIOM_4_Output1;
		private BarButtonItem barButtonItemResetIOM_4_Output2;
		private BarButtonItem barButtonItemResetIOM_5_Output0;
		private BarButtonItem barButtonItemResetIOM_5_Output1;
		private BarButtonItem barButtonItemResetIOM_5_Output2;

		#endregion designer fields
		#endregion fields
	}
}
