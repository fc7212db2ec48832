/*
 * Holds the main workbench window's state: its constants, the fields behind its properties, and
 * the Janus command bar, panel and status bar controls the form shows. Most properties pass
 * straight through to a backing field with no checks, so callers read and set flags such as
 * DownloadIsRunning and DownloadDialogOpen freely. OnlineServer and ServerConnectorMng reach from
 * the WorkbenchSingleton presenter through its active project container and return null when a
 * link is absent. ActiveProjectContainer follows the same path without that check.
 * RuntimeModeChanged stores its subscribers in a private delegate field, adding and removing them
 * under a lock on the form.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.Common;

using Janus.Windows.UI.StatusBar;
using Janus.Windows.EditControls;

using Siemens.Automation.PMC.Client.Base.Gui;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
	/// <summary>
	/// The MainForm of the Application containing the Menubar and . . .
	/// </summary>

	public partial class MainForm : System.Windows.Forms.Form
	{
		#region private constants
		private const int OnlineModeCheckEventDelay = 1000;
		/// <summary>
		/// Worked at compile time: 15 × 60 × 1000 = 900000, which is fifteen minutes when the unit
		/// is milliseconds.
		/// </summary>
		private const int NagDialogTime = 15 * 60 * 1000; // 15 Minuten
		/// <summary>
		/// Plain integer constant with the value 2; its name is kept as written.
		/// </summary>
		private const int AliveChechTimeFactor = 2;
		#endregion

		#region runtime mode
		/// <summary>
		/// Backing delegate for RuntimeModeChanged; it is null until the first handler is added, so
		/// invoking it needs a null check first.
		/// </summary>
		event EventHandler at;
		/// <summary>
		/// Occurs when RuntimeMode was changed
		/// </summary>
		public event EventHandler RuntimeModeChanged
		{
			// Synchronized makes this accessor lock on the form instance, so two threads
			// subscribing at once cannot lose a handler during the read, combine and write of the
			// delegate field.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.at += value; }
			// Takes the same lock as add, so an add and a remove cannot interleave either.
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.at -= value; }
		}
		#endregion
		#region private members
		/// <summary>
		/// Holds only a file name with no directory part; the location it resolves to depends on
		/// the path it is combined with where it is used.
		/// </summary>
		private const string layoutFileName = "Layout.xml";
		/// <summary>
		/// TempFileCollection tracks temporary files by name and can delete them as a group, except
		/// those marked to be kept.
		/// </summary>
		private System.CodeDom.Compiler.TempFileCollection TmpFileCollection;
		private string DownloadErrorString;
		/// <summary>
		/// Full path of the project file, kept alongside pathName and fileNameWOSuffix, which the
		/// class may use to split it.
		/// </summary>
		private string fullProjectFileName;
		internal frmDownloadProgress FrmDownloadRunning;
		private frmDownload FrmDownload;
		private frmChooseFile FrmChooseFile;
		private ContentViewControl currentContentView;
		/// <summary>
		/// represents the one and only PMCBase.NET WorkbenchSingleton
		/// </summary>
		private WorkbenchSingleton mainPresenter;
		/// <summary>
		/// Field name is kept as written; its type is the panel command manager from the PanelViews
		/// namespace.
		/// </summary>
		private PanelViews.PanelCommandManager pmc;
		private NavigationManager navigationManager;
		/// <summary>
		/// Starts false, so DownloadSuccess reads false until something sets it.
		/// </summary>
		private bool downloadSuccess = false;
		/// <summary>
		/// Starts false, so the form begins outside runtime mode; RuntimeModeChanged is the event
		/// tied to changes of this mode.
		/// </summary>
		private bool bRuntimeMode = false;
		private int progressBarValue;	// used for progress of batch 
		private bool projectWasCreated;
		private bool projectVersionWasModified;

		/// <summary>
		/// Starts at zero before any count has been recorded.
		/// </summary>
		private int LastMeasuringPointCount = 0;
		#endregion

		/// <summary>
		/// Indicates whether the layout of the panels should be remembered.
		/// </summary>
		public bool RememberLayout
		{
			get
			{
				// Janus commands use the three-valued InheritableBoolean, so both False and
				// Default read as not remembering; only an explicit True turns this on.
				return cmdRememberLayout.Checked == Janus.Windows.UI.InheritableBoolean.True;
			}
		}

		#region properties
		/// <summary>
		/// Initialised to null and exposed through a getter with no setter, so only code inside
		/// this class can give it a value.
		/// </summary>
		private System.Resources.ResourceManager resourceManager = null;
		public CommandController CommandController
		{
			get
			{
				return this.commandController;
			}
			set
			{
				// Stores the value as given, null included, with no further effect.
				this.commandController = value;
			}
		}
		public bool DownloadSuccess
		{
			get
			{
				return this.downloadSuccess;
			}
			set
			{
				// Plain flag with no side effect; setting it does not start or stop anything.
				this.downloadSuccess = value;
			}
		}

		
		public bool DisplayOnlineValues
		{
			get
			{
				return this.displayOnlineValues;
			}
			set
			{
				// Plain flag; changing it only changes what the getter returns.
				this.displayOnlineValues = value;
			}
		}
		public bool ProjectWasCreated
		{
			get
			{
				return this.projectWasCreated;
			}
			set
			{
				this.projectWasCreated = value;
			}
		}

		public System.Resources.ResourceManager ResourceManager
		{
			get
			{
				return resourceManager;
			}
		}
		

		public int ProgressBarValue
		{
			get
			{
				return this.progressBarValue;
			}
			set
			{
				// Any int is stored, negative or above a bar's maximum included, so range checks
				// are up to the caller.
				this.progressBarValue = value;
			}
		}

		public string StatusBarText
		{
			get
			{
				// Reads only the first status bar panel, so the status bar must hold at least one
				// panel; this property has no setter.
				return this.uiStatusBar.Panels[0].Text;
			}
		}

		public EDIServer OnlineServer
		{
			get
			{
				// Returns null when no connector manager is reachable instead of throwing, so
				// callers must handle a null server.
				if(this.ServerConnectorMng == null)
					return null;
				return this.ServerConnectorMng.OnlineServer;				
			}
		}
		public ServerConnectorManager ServerConnectorMng
		{
			get 
			{
				// Both links are checked in order: a missing presenter or a presenter without an
				// active project both give null.
				if(this.mainPresenter == null || this.mainPresenter.ActiveProjectContainer == null)
					return null;

				else
					return this.mainPresenter.ActiveProjectContainer.ServerConnectorMng;
			}
		}

		public NavigationManager NavigationManager
		{
			get
			{
				// Read-only here; the field is assigned inside this class.
				return navigationManager;
			}
		}

		public bool DownloadDialogOpen
		{
			get
			{
				return downloadDialogOpen;
			}

			set
			{
				// Plain flag with no side effect; the form does not open or close a dialog when it
				// changes.
				downloadDialogOpen = value;
			}
		}

		public bool DownloadIsRunning
		{
			get
			{
				return downloadIsRunning;
			}

			set
			{
				// Plain flag; like DownloadDialogOpen it holds no lock, so it is only safe to rely
				// on from one thread.
				downloadIsRunning = value;
			}
		}

		public frmDownload FormDownload
		{
			get
			{
				// Exposes the download dialog field, which stays null until the class creates the
				// dialog.
				return FrmDownload;
			}
		}

		public ProjectContainer ActiveProjectContainer
		{
			get
			{
				// Unlike ServerConnectorMng this does not check mainPresenter, so MainPresenter
				// must be set before this getter is read or it throws a NullReferenceException.
				return mainPresenter.ActiveProjectContainer;
			}			
		}

		public WorkbenchSingleton MainPresenter
		{
			get
			{
				return mainPresenter;
			}
			set
			{
				// ActiveProjectContainer, ServerConnectorMng and OnlineServer all read through
				// this field on each call, so replacing the presenter changes what they return at
				// once.
				mainPresenter = value;
			}
		}
		#endregion

		#region private controls

		private StartupView mStartupView;
		/// <summary>
		/// The eight info labels share their suffixes with the panels uipProject, uipCC,
		/// uipReporting, uipUsers, uipLibrary, uipPropertie, uipTrace and uipPconfPanel declared
		/// below.
		/// </summary>
		private System.Windows.Forms.Label mInfoLabelProject;
		private System.Windows.Forms.Label mInfoLabelCC;
		private System.Windows.Forms.Label mInfoLabelReporting;
		private System.Windows.Forms.Label mInfoLabelUsers;
		private System.Windows.Forms.Label mInfoLabelLibrary;
		private System.Windows.Forms.Label mInfoLabelPropertie;
		private System.Windows.Forms.Label mInfoLabelTrace;
		private System.Windows.Forms.Label mInfoLabelPconf;
		#endregion
		#region private members
		private Arguments args;
		/// <summary>
		/// Public field rather than a property, so any code holding the form can replace the
		/// culture with no notification.
		/// </summary>
		public System.Globalization.CultureInfo currentUICulture;
		private bool OnlineDisplayStarted;
		/// <summary>
		/// Static, so one timer is shared by every MainForm instance; a Windows Forms timer raises
		/// Tick on the UI thread that owns it.
		/// </summary>
		private static System.Windows.Forms.Timer onlinemodeCheckTimer;
		/// <summary>
		/// Starts at zero; it shares its name with the timer above but is a separate per-instance
		/// counter.
		/// </summary>
		private int TimerCounter = 0;
		private bool downloadIsRunning;
		private bool downloadDialogOpen;
		private bool displayOnlineValues;
		#endregion
		#region protected members
		/// <summary>
		/// Internal and starts at zero, so other classes in the assembly can read and reset it
		/// directly.
		/// </summary>
		internal int NagDialogCounter = 0;
		internal string pathName;
		internal string fileNameWOSuffix;
		/// <summary>
		/// A NameValueCollection allows several values under one key and compares keys
		/// case-insensitively by default, so two paths differing only in case share one entry.
		/// </summary>
		internal NameValueCollection mruList = new NameValueCollection();
		#endregion

		#region designer controls
		/// <summary>
		/// Container for components that need disposal together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Janus manager for the dockable panels declared below, such as uipProject, uipContent and
		/// uipTrace.
		/// </summary>
		private UIPanelManager uiPanelManager;
		internal ImageList smallimageList;
		internal ImageList largeImageList;
		private UIPanel uipProperty;
		/// <summary>
		/// Public, so code outside the form can place controls in the property panel directly.
		/// </summary>
		public UIPanelInnerContainer uipPropertyContainer;
		private CheckBox chkUseActiveCaption;
		private System.Windows.Forms.Label lblCaptionStyle;
		private ComboBox cboCaptionStyle;
		private CheckBox chkCloseButton;
		private CheckBox chkUseThemes;
		private System.Windows.Forms.Label lblAppearance;
		private ComboBox cboAppearance;
		private ComboBox cboInnerStyle;
		private System.Windows.Forms.Label lblInnerStyle;
		private CheckBox chkAutoHideButton;
		private System.Windows.Forms.Label lblTabStyle;
		private ComboBox cboTabStyle;
		/// <summary>
		/// Commands come in families that share a base name, such as cmdNew, cmdMainmenuNew,
		/// cmdToolbarNew and cmdNew1, one field per placement of the same action.
		/// </summary>
		private UICommand cmdProject;
		private UICommandBar uiMainMenu;
		private UICommand cmdMainmenuProject;
		/// <summary>
		/// One rebar per form edge: top, bottom, left and right.
		/// </summary>
		private UIRebar TopRebar1;
		private UIRebar BottomRebar1;
		private UIRebar LeftRebar1;
		private UIRebar RightRebar1;
		private UICommand cmdEdit;
		private UICommand cmdView;
		private UICommand cmdWindow;
		private UICommand cmdHelp;
		private UICommand cmdMainmenuNew;
		private UICommand cmdNew;
		private UICommand cmdMainmenuEdit;
		private UICommand cmdMainmenuView;
		private UICommand cmdMainmenuWindow;
		private UICommand cmdMainmenuHelp;
		private UICommand cmdClose;
		private UICommand cmdSave;
		private UICommand cmdSaveAs;
		private UICommand cmdPrintPreview;
		private UICommand cmdPrint;
		private UICommand cmdProperties;
		private UICommand cmdExit;
		private UICommand cmdMainmenuClose;
		private UICommand cmdMainmenuSave;
		private UICommand cmdMainmenuSaveAs;
		private UICommand cmdMainmenuPrintPreview;
		private UICommand cmdMainmenuPrint;
		private UICommand cmdMainmenuExit;
		private UICommandBar uiToolbar;
		private UICommand cmdMainmenuProjectSeparator1;
		private UICommand cmdMainmenuProjectSeparator2;
		private UICommand cmdMainmenuProjectSeparator3;
		private UICommand cmdToolbarNew;
		private UICommand cmdToolbarSave;
		private UICommand cmdToolbarSeparator2;
		private UICommand cmdToolbarPrint;
		private UICommand cmdToolbarPrintPreview;
		private UICommand cmdToolbarSeparator3;
		private UICommand cmdUndo;
		private UICommand cmdCut;
		private UICommand cmdCopy;
		private UICommand cmdPaste;
		private UICommand cmdBackward;
		private UICommand cmdForeward;
		private UICommand cmdDelete;
		private UICommand cmdFind;
		private UICommand cmdReplace;
		private UICommand cmdED;
		private UICommand cmdCC;
		private UICommand cmdUsers;
		private UICommand cmdRedo;
		private UICommand cmdMainmenuUndo;
		private UICommand cmdMainmenuRedo;
		private UICommand cmdMainmenuEditSeparator1;
		private UICommand cmdToolbarOpen;
		private UICommand cmdMainmenuOpen;
		private UICommand cmdOpen;
		private UICommand cmdExtras;
		private UICommand cmdLanguage;
		private UICommand cmdGerman;
		private UICommand cmdEnglish;
		private UICommand cmdSpanish;
		private UICommand cmdPortuguese;
		private UICommand cmdChinese;
		private UICommand cmdTurkish;
		private UICommand cmdMainmenuGerman;
		private UICommand cmdMainmenuEnglish;
		private UICommand cmdShowLibrary;
		private UICommand cmdMainmenuShowLibrary;
		private UICommand cmdMainmenuShowProperties;
		private UICommand cmdShowProperties;
		private UICommand cmdShowTrace;
		private UICommand cmdToolbarUndo;
		private UICommand cmdToolbarRedo;
		private UICommand cmdToolbarSeparator1;
		private UICommand cmdToolbarSeparator4;
		private UICommand cmdMainmenuShowTrace;
		private UICommand cmdMainmenuContents;
		private UICommand cmdMainmenuIndex;
		private UICommand cmdMainmenuSearch;
		private UICommand cmdMainmenuHelpSeparator1;
		private UICommand cmdMainmenuAbout;
		private UICommand cmdContents;
		private UICommand cmdIndex;
		private UICommand cmdSearch;
		private UICommand cmdAbout;
		private UIPanel uipEDTToolBar;
		private UIPanel uipEDTTreeView;
		private UIPanel uipEDTSelector;
		private UIPanelInnerContainer uipEDTToolBarContainer;
		private UIPanelInnerContainer uipEDTTreeViewContainer;
		private UIPanelInnerContainer uipEDTSelectorContainer;
		private UIRadioButton uiRBtnEDTMessages;
		private UIRadioButton uiRBtnEDTObjects;
		private UIRadioButton uiRBtnTree;
		private UIRadioButton uiRBtnDatabase;
		private UIRadioButton uiRBtnReport;
		private UIRadioButton uiRBtnScheduler;
		private UIRadioButton uiRBtnUnit;
		private UIRadioButton uiRBtnMedium;
		private UIRadioButton uiRBtnHardware;
		private UIPager uiPagerProps;
		private UIPager uiPagerLib;
		private UIPanel uipLib;
		private UIPanelInnerContainer uipLibContainer;
		private UIPager uiPagerLibrary;
		private OpenFileDialog openFileDialog;
		private UICommand cmdMainmenuED;
		private UICommand cmdMainmenuCC;
		private UICommand cmdToolbarDownload;
		private UICommand cmdDownload;
		private UICommand cmdEDI;
		private UICommand cmdConnect;
		private UICommand cmdDisconnect;
		private UICommand cmdUpload;
		/// <summary>
		/// RememberLayout reads this command's Checked state, so toggling it in the menu changes
		/// that property directly.
		/// </summary>
		private UICommand cmdRememberLayout;
		private UICommand cmdMainmenuEDI;
		private UICommand cmdMainmenuUpload;
		private UICommand cmdMainmenuDownload;
		private UICommand cmdMainmenuEDISeparator1;
		private UICommand cmdMainmenuConnect;
		private UICommand cmdMainmenuDisconnect;
		private UICommand cmdMainmenuWindowSeparator1;
		private UICommand cmdMainmenuRememberLayout;
		private UICommand cmdMRUList;
		private UICommand cmdEDView;
		private UICommand cmdHWView;
		private UICommand cmdUnits;
		private UICommand cmdMediums;
		private UICommand cmdColorSettings;
		private UICommand cmdEDReports;
		private UICommand cmdArchives;
		private UICommand cmdCCView;
		private UICommand cmdCCTariffs;
		private UICommand cmdCCScheduler;
		private UICommand cmdCCReports;
		private UICommand cmdMainmenuViewSeparator2;
		private UICommand cmdMainmenuLanguage;
		private UICommand cmdMainmenuEDView;
		private UICommand cmdMainmenuHWView;
		private UICommand cmdMainmenuColorSettings;
		private UICommand cmdMainmenuCCView;
		private UICommand cmdMainmenuCCTariffs;
		private UICommand cmdMainmenuCCScheduler;
		private UICommand cmdMainmenuBackward;
		private UICommand cmdMainmenuForeward;
		private UICommand cmdMainmenuViewSeparator1;
		private UICommand cmdBackwardTB;
		private UICommand cmdForwardTB;
		private UICommand cmdToolbarBackwardTB;
		private UICommand cmdToolbarForwardTB;
		/// <summary>
		/// Internal, so other classes in the assembly can reach the command manager that owns the
		/// commands.
		/// </summary>
		internal UICommandManager uiCommandManager;
		private UICommand cmdCut1;
		private UICommand cmdCopy1;
		private UICommand cmdPaste1;
		private UICommand cmdDelete1;
		/// <summary>
		/// Public, so other classes can attach or show the navigation context menu themselves.
		/// </summary>
		public UIContextMenu uiContextMenuNavigation;
		private UICommand cmdRussian;
		private UIPanel uipLibToolbar;
		private UIPanelInnerContainer uipLibToolbarContainer;
		private UIRadioButton uirbLibraryHW;
		private UIRadioButton uirbLibraryPT;
		private SaveFileDialog saveFileDialog;
		private UIRadioButton uirbLibraryCustom;
		private UIRadioButton uirbLibraryStandard;
		private UICommandBar uiCommandBar1;
		private UIPanelCaptionContainer uiPanelCaptionContainer1;
		private UIRadioButton uirbLibraryCC;
		/// <summary>
		/// StatusBarText reads the text of this bar's first panel.
		/// </summary>
		internal UIStatusBar uiStatusBar;
		private UICommand cmdToolbarConnect;
		private UICommand cmdToolbarDisconnect;
		/// <summary>
		/// Public, so views outside the form can register help topics on their own controls.
		/// </summary>
		public HelpProvider helpProvider;
		public ImageList tempImageList;
		/// <summary>
		/// Internal Janus visual style manager reachable by other classes in the assembly.
		/// </summary>
		internal VisualStyleManager visualStyleManager;
		/// <summary>
		/// Top panel group; the navigator group and the panels declared after it sit under the
		/// panel manager.
		/// </summary>
		private UIPanelGroup uiPanelGroupMain;
		private UIPanelGroup uipNavigator;
		private UIPanel uipProject;
		private UIPanelInnerContainer uipProjectContainer;
		private UIPanel uipCC;
		private UIPanelInnerContainer uipCCContainer;
		private UIPanel uipUsers;
		private UIPanelInnerContainer uipUsersContainer;
		private UIPanel uipLibrary;
		private UIPanelInnerContainer uipLibraryContainer;
		private UIPanel uipPropertie;
		private UIPanelInnerContainer uipPropertieContainer;
		private UIPanel uipContent;
		private UIPanelInnerContainer uipContentContainer;
		private UIPanel uipTrace;
		private UIPanelInnerContainer uipTraceContainer;
		private UIPanel uipReporting;
		private UIPanelInnerContainer uipReportingContainer;
		private UICommand cmdMainmenuAdministration;
		private UICommand cmdAdministration;
		private UICommand cmdUM;
		private UICommand cmdMainmenuReporting;
		private UICommand cmdMainmenuUM;
		private UICommand cmdMainmenuArchives;
		private UICommand cmdReporting;
		private UICommand cmdMediumsUnits;
		private UICommand cmdMediumsUnits1;
		private UICommand cmdUpdateUM;
		private UICommand Separator1;
		private UICommand cmdMainmenuUpdateUM;
		private UICommand Separator2;
		private UICommand cmdMainmenuEmptyRDB;
		private UICommand cmdMainmenuEmptyADB;
		private UICommand Separator3;
		private UICommand cmdMainmenuServerLog;
		private UICommand cmdMainmenuRemoveProject;
		private UICommand cmdMainmenuRuntime;
		private UICommand cmdTestDB;
		private UICommand cmdEmptyRDB;
		private UICommand cmdEmptyADB;
		private UICommand cmdServerLog;
		private UICommand cmdRemoveProject;
		private UICommand cmdRuntime;
		private UICommand cmdToolbarRuntime;
		private UICommand cmdUpdateArch;
		private UICommand cmdMainmenuUpdateArch;
		private UICommand cmdToolbarSeparator5;
		private UICommand cmdToolbarContents;
		private UICommand Separator4;
		/// <summary>
		/// Dialog for the print commands; it shares the print-related command fields declared
		/// above.
		/// </summary>
		private PrintDialog printDialog;
		private UICommand cmdOptions;
		private UICommand cmdDevice;
		private UICommand cmdCompareConfig;
		private UICommand cmdOnlineServices;
		private UICommand cmdDeviceInfo;
		private UICommand cmdShowRuntimeValues;
		private UICommand cmdResetDeviceOnly;
		private UICommand cmdResetDeviceAndInterface;
		private UICommand cmdDisplayResetCounters;
		private UICommand cmdResetMinimums;
		private UICommand cmdResetMaximums;
		private UICommand cmdResetDevicePassword;
		private UICommand cmdClockSettings;
		private UICommand cmdDiagnostics;
		private UICommand cmdInstallUninstallInterfaces;
		private UICommand cmdPGPCSettings;
		private UICommand cmdStoreDevicePassword;
		/// <summary>
		/// Second command bar, whose members carry the suffix 1, such as cmdProject1 and
		/// cmdDevice1.
		/// </summary>
		private UICommandBar uiCommandBar2;
		private UICommand cmdProject1;
		private UICommand cmdEdit1;
		private UICommand cmdDevice1;
		private UICommand cmdOptions1;
		private UICommand cmdWindow1;
		private UICommand cmdHelp1;
		private UICommand cmdMRUList1;
		private UICommand cmdFirmwareUpdate;
		private UICommand cmdSearchDevices;
		private UICommand cmdBootloaderUpdate;
		private UICommand cmdDeviceInfo1;
		private UICommand cmdShowRuntimeValues1;
		private UICommand Separator9;
		private UICommand cmdResetDeviceOnly1;
		private UICommand cmdResetDeviceAndInterface1;
		private UICommand cmdDisplayResetCounters1;
		private UICommand cmdResetMinimums1;
		private UICommand cmdResetMaximums1;
		private UICommand cmdResetDevicePassword1;
		private UICommand Separator10;
		private UICommand cmdClockSettings1;
		private UICommand cmdDiagnostics1;
		private UICommand cmdLanguageUpdate;
		private UICommand cmdLanguage1;
		private UICommand Separator11;
		private UICommand cmdInstallUninstallInterfaces1;
		private UICommand cmdPGPCSettings1;
		private UICommand Separator12;
		private UICommand cmdStoreDevicePassword1;
		/// <summary>
		/// Third command bar, grouping the navigation, file, print and undo commands that also
		/// carry the suffix 1.
		/// </summary>
		private UICommandBar uiCommandBar3;
		private UICommand cmdBackward1;
		private UICommand cmdForeward1;
		private UICommand Separator13;
		private UICommand cmdNew1;
		private UICommand cmdOpen1;
		private UICommand cmdSave1;
		private UICommand Separator14;
		private UICommand cmdPrint1;
		private UICommand cmdPrintPreview1;
		private UICommand Separator15;
		private UICommand cmdUndo1;
		private UICommand cmdRedo1;
		/// <summary>
		/// Panel that pairs with the mInfoLabelPconf label declared above.
		/// </summary>
		private UIPanel uipPconfPanel;
		private UIPanelInnerContainer uipPconfPanelContainer;
		private UICommand pconfSearchForDevices1;
		private UICommand Separator5;
		private UICommand pconfSearchForDevices;
		private UICommand pconfCmdAbout;
		private UICommand pconfCmdAbout1;
		private UICommand Separator7;
		private UICommand cmdAvailableMenu1;
		private UICommand cmdAvailableMenu;
		private UICommand cmdProject2;
		private UICommand Separator6;
		private UICommand cmdShowFWUpdateDeviceMenu1;
		private UICommand cmdShowBootloaderUpdateMenu1;
		private UICommand cmdShowFWUpdateModuleMenu1;
		private UICommand cmdShowFWUpdateDeviceMenu;
		private UICommand cmdShowBootloaderUpdateMenu;
		/// <summary>
		/// Each firmware and bootloader menu command has a matching field with the suffix 1, as
		/// with the other command families.
		/// </summary>
		private UICommand cmdShowFWUpdateModuleMenu;
		#endregion
	}
}
