namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench
{
    /// <summary>
    /// MainForm Class
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            Janus.Windows.Common.JanusColorScheme janusColorScheme1 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme2 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme3 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme4 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme5 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.Common.JanusColorScheme janusColorScheme6 = new Janus.Windows.Common.JanusColorScheme();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel1 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel2 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel3 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel4 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            this.tempImageList = new System.Windows.Forms.ImageList( this.components );
            this.uiPanelManager = new Janus.Windows.UI.Dock.UIPanelManager( this.components );
            this.largeImageList = new System.Windows.Forms.ImageList( this.components );
            this.visualStyleManager = new Janus.Windows.Common.VisualStyleManager( this.components );
            this.uipPropertie = new Janus.Windows.UI.Dock.UIPanel();
            this.uipPropertieContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipNavigator = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uipProject = new Janus.Windows.UI.Dock.UIPanel();
            this.uipProjectContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipCC = new Janus.Windows.UI.Dock.UIPanel();
            this.uipCCContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipReporting = new Janus.Windows.UI.Dock.UIPanel();
            this.uipReportingContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipUsers = new Janus.Windows.UI.Dock.UIPanel();
            this.uipUsersContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipPconfPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.uipPconfPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipLibrary = new Janus.Windows.UI.Dock.UIPanel();
            this.uipLibraryContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiPanelGroupMain = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uipContent = new Janus.Windows.UI.Dock.UIPanel();
            this.uipContentContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipTrace = new Janus.Windows.UI.Dock.UIPanel();
            this.uipTraceContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipLibToolbar = new Janus.Windows.UI.Dock.UIPanel();
            this.uipLibToolbarContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uirbLibraryCC = new Janus.Windows.EditControls.UIRadioButton();
            this.uirbLibraryCustom = new Janus.Windows.EditControls.UIRadioButton();
            this.uirbLibraryStandard = new Janus.Windows.EditControls.UIRadioButton();
            this.uirbLibraryHW = new Janus.Windows.EditControls.UIRadioButton();
            this.uirbLibraryPT = new Janus.Windows.EditControls.UIRadioButton();
            this.uipLib = new Janus.Windows.UI.Dock.UIPanel();
            this.uipLibContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiPagerLibrary = new Janus.Windows.UI.Dock.UIPager();
            this.uipEDTToolBar = new Janus.Windows.UI.Dock.UIPanel();
            this.uipEDTToolBarContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiRBtnDatabase = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRBtnReport = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRBtnScheduler = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRBtnUnit = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRBtnMedium = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRBtnHardware = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRBtnTree = new Janus.Windows.EditControls.UIRadioButton();
            this.uipEDTTreeView = new Janus.Windows.UI.Dock.UIPanel();
            this.uipEDTTreeViewContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uipEDTSelector = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanelCaptionContainer1 = new Janus.Windows.UI.Dock.UIPanelCaptionContainer();
            this.uipEDTSelectorContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiRBtnEDTMessages = new Janus.Windows.EditControls.UIRadioButton();
            this.uiRBtnEDTObjects = new Janus.Windows.EditControls.UIRadioButton();
            this.smallimageList = new System.Windows.Forms.ImageList( this.components );
            this.uiPagerLib = new Janus.Windows.UI.Dock.UIPager();
            this.uipProperty = new Janus.Windows.UI.Dock.UIPanel();
            this.uipPropertyContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiPagerProps = new Janus.Windows.UI.Dock.UIPager();
            this.chkUseActiveCaption = new System.Windows.Forms.CheckBox();
            this.lblCaptionStyle = new System.Windows.Forms.Label();
            this.cboCaptionStyle = new System.Windows.Forms.ComboBox();
            this.chkCloseButton = new System.Windows.Forms.CheckBox();
            this.chkUseThemes = new System.Windows.Forms.CheckBox();
            this.lblAppearance = new System.Windows.Forms.Label();
            this.cboAppearance = new System.Windows.Forms.ComboBox();
            this.cboInnerStyle = new System.Windows.Forms.ComboBox();
            this.lblInnerStyle = new System.Windows.Forms.Label();
            this.chkAutoHideButton = new System.Windows.Forms.CheckBox();
            this.lblTabStyle = new System.Windows.Forms.Label();
            this.cboTabStyle = new System.Windows.Forms.ComboBox();
            this.uiStatusBar = new Janus.Windows.UI.StatusBar.UIStatusBar();
            this.uiCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager( this.components );
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiMainMenu = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdMainmenuProject = new Janus.Windows.UI.CommandBars.UICommand( "cmdProject" );
            this.cmdMainmenuEdit = new Janus.Windows.UI.CommandBars.UICommand( "cmdEdit" );
            this.cmdMainmenuView = new Janus.Windows.UI.CommandBars.UICommand( "cmdView" );
            this.cmdMainmenuEDI = new Janus.Windows.UI.CommandBars.UICommand( "cmdEDI" );
            this.cmdMainmenuWindow = new Janus.Windows.UI.CommandBars.UICommand( "cmdWindow" );
            this.cmdMainmenuHelp = new Janus.Windows.UI.CommandBars.UICommand( "cmdHelp" );
            this.uiToolbar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdToolbarBackwardTB = new Janus.Windows.UI.CommandBars.UICommand( "cmdBackwardTB" );
            this.cmdToolbarForwardTB = new Janus.Windows.UI.CommandBars.UICommand( "cmdForwardTB" );
            this.cmdToolbarSeparator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdToolbarNew = new Janus.Windows.UI.CommandBars.UICommand( "cmdNew" );
            this.cmdToolbarOpen = new Janus.Windows.UI.CommandBars.UICommand( "cmdOpen" );
            this.cmdToolbarSave = new Janus.Windows.UI.CommandBars.UICommand( "cmdSave" );
            this.cmdToolbarSeparator2 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdToolbarPrint = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrint" );
            this.cmdToolbarPrintPreview = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrintPreview" );
            this.cmdToolbarSeparator3 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdToolbarUndo = new Janus.Windows.UI.CommandBars.UICommand( "cmdUndo" );
            this.cmdToolbarRedo = new Janus.Windows.UI.CommandBars.UICommand( "cmdRedo" );
            this.cmdToolbarSeparator4 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdToolbarConnect = new Janus.Windows.UI.CommandBars.UICommand( "cmdConnect" );
            this.cmdToolbarDisconnect = new Janus.Windows.UI.CommandBars.UICommand( "cmdDisconnect" );
            this.cmdToolbarDownload = new Janus.Windows.UI.CommandBars.UICommand( "cmdDownload" );
            this.cmdToolbarRuntime = new Janus.Windows.UI.CommandBars.UICommand( "cmdRuntime" );
            this.cmdToolbarSeparator5 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdToolbarContents = new Janus.Windows.UI.CommandBars.UICommand( "cmdContents" );
            this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.uiCommandBar2 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdProject1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdProject" );
            this.cmdEdit1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdEdit" );
            this.cmdDevice1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdDevice" );
            this.cmdOptions1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdOptions" );
            this.cmdWindow1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdWindow" );
            this.cmdHelp1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdHelp" );
            this.uiCommandBar3 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.cmdBackward1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdBackward" );
            this.cmdForeward1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdForeward" );
            this.Separator13 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdNew1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdNew" );
            this.cmdOpen1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdOpen" );
            this.cmdSave1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdSave" );
            this.Separator14 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdPrint1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrint" );
            this.cmdPrintPreview1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrintPreview" );
            this.Separator15 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdUndo1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdUndo" );
            this.cmdRedo1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdRedo" );
            this.cmdProject = new Janus.Windows.UI.CommandBars.UICommand( "cmdProject" );
            this.cmdMainmenuNew = new Janus.Windows.UI.CommandBars.UICommand( "cmdNew" );
            this.cmdMainmenuOpen = new Janus.Windows.UI.CommandBars.UICommand( "cmdOpen" );
            this.cmdMainmenuClose = new Janus.Windows.UI.CommandBars.UICommand( "cmdClose" );
            this.cmdMRUList1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdMRUList" );
            this.cmdMainmenuProjectSeparator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuSave = new Janus.Windows.UI.CommandBars.UICommand( "cmdSave" );
            this.cmdMainmenuSaveAs = new Janus.Windows.UI.CommandBars.UICommand( "cmdSaveAs" );
            this.cmdMainmenuProjectSeparator2 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuPrintPreview = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrintPreview" );
            this.cmdMainmenuPrint = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrint" );
            this.cmdMainmenuProjectSeparator3 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.pconfSearchForDevices1 = new Janus.Windows.UI.CommandBars.UICommand( "pconfSearchForDevices" );
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuExit = new Janus.Windows.UI.CommandBars.UICommand( "cmdExit" );
            this.cmdEdit = new Janus.Windows.UI.CommandBars.UICommand( "cmdEdit" );
            this.cmdMainmenuUndo = new Janus.Windows.UI.CommandBars.UICommand( "cmdUndo" );
            this.cmdMainmenuRedo = new Janus.Windows.UI.CommandBars.UICommand( "cmdRedo" );
            this.cmdMainmenuEditSeparator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdView = new Janus.Windows.UI.CommandBars.UICommand( "cmdView" );
            this.cmdMainmenuBackward = new Janus.Windows.UI.CommandBars.UICommand( "cmdBackward" );
            this.cmdMainmenuForeward = new Janus.Windows.UI.CommandBars.UICommand( "cmdForeward" );
            this.cmdMainmenuViewSeparator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuED = new Janus.Windows.UI.CommandBars.UICommand( "cmdED" );
            this.cmdMainmenuCC = new Janus.Windows.UI.CommandBars.UICommand( "cmdCC" );
            this.cmdMainmenuReporting = new Janus.Windows.UI.CommandBars.UICommand( "cmdReporting" );
            this.cmdMainmenuAdministration = new Janus.Windows.UI.CommandBars.UICommand( "cmdAdministration" );
            this.cmdMainmenuViewSeparator2 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuLanguage = new Janus.Windows.UI.CommandBars.UICommand( "cmdLanguage" );
            this.cmdEDI = new Janus.Windows.UI.CommandBars.UICommand( "cmdEDI" );
            this.cmdMainmenuConnect = new Janus.Windows.UI.CommandBars.UICommand( "cmdConnect" );
            this.cmdMainmenuDisconnect = new Janus.Windows.UI.CommandBars.UICommand( "cmdDisconnect" );
            this.cmdMainmenuEDISeparator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuUpload = new Janus.Windows.UI.CommandBars.UICommand( "cmdUpload" );
            this.cmdMainmenuDownload = new Janus.Windows.UI.CommandBars.UICommand( "cmdDownload" );
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuRuntime = new Janus.Windows.UI.CommandBars.UICommand( "cmdRuntime" );
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuUpdateUM = new Janus.Windows.UI.CommandBars.UICommand( "cmdUpdateUM" );
            this.cmdMainmenuUpdateArch = new Janus.Windows.UI.CommandBars.UICommand( "cmdUpdateArch" );
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuRemoveProject = new Janus.Windows.UI.CommandBars.UICommand( "cmdRemoveProject" );
            this.cmdMainmenuEmptyRDB = new Janus.Windows.UI.CommandBars.UICommand( "cmdEmptyRDB" );
            this.cmdMainmenuEmptyADB = new Janus.Windows.UI.CommandBars.UICommand( "cmdEmptyADB" );
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuServerLog = new Janus.Windows.UI.CommandBars.UICommand( "cmdServerLog" );
            this.cmdExtras = new Janus.Windows.UI.CommandBars.UICommand( "cmdExtras" );
            this.cmdWindow = new Janus.Windows.UI.CommandBars.UICommand( "cmdWindow" );
            this.cmdMainmenuShowLibrary = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowLibrary" );
            this.cmdMainmenuShowProperties = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowProperties" );
            this.cmdMainmenuShowTrace = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowTrace" );
            this.cmdMainmenuWindowSeparator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuRememberLayout = new Janus.Windows.UI.CommandBars.UICommand( "cmdRememberLayout" );
            this.cmdHelp = new Janus.Windows.UI.CommandBars.UICommand( "cmdHelp" );
            this.cmdMainmenuContents = new Janus.Windows.UI.CommandBars.UICommand( "cmdContents" );
            this.cmdMainmenuIndex = new Janus.Windows.UI.CommandBars.UICommand( "cmdIndex" );
            this.cmdMainmenuSearch = new Janus.Windows.UI.CommandBars.UICommand( "cmdSearch" );
            this.cmdMainmenuHelpSeparator1 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdMainmenuAbout = new Janus.Windows.UI.CommandBars.UICommand( "cmdAbout" );
            this.pconfCmdAbout1 = new Janus.Windows.UI.CommandBars.UICommand( "pconfCmdAbout" );
            this.cmdNew = new Janus.Windows.UI.CommandBars.UICommand( "cmdNew" );
            this.cmdOpen = new Janus.Windows.UI.CommandBars.UICommand( "cmdOpen" );
            this.cmdClose = new Janus.Windows.UI.CommandBars.UICommand( "cmdClose" );
            this.cmdSave = new Janus.Windows.UI.CommandBars.UICommand( "cmdSave" );
            this.cmdSaveAs = new Janus.Windows.UI.CommandBars.UICommand( "cmdSaveAs" );
            this.cmdPrintPreview = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrintPreview" );
            this.cmdPrint = new Janus.Windows.UI.CommandBars.UICommand( "cmdPrint" );
            this.cmdProperties = new Janus.Windows.UI.CommandBars.UICommand( "cmdProperties" );
            this.cmdExit = new Janus.Windows.UI.CommandBars.UICommand( "cmdExit" );
            this.cmdUndo = new Janus.Windows.UI.CommandBars.UICommand( "cmdUndo" );
            this.cmdRedo = new Janus.Windows.UI.CommandBars.UICommand( "cmdRedo" );
            this.cmdCut = new Janus.Windows.UI.CommandBars.UICommand( "cmdCut" );
            this.cmdCopy = new Janus.Windows.UI.CommandBars.UICommand( "cmdCopy" );
            this.cmdPaste = new Janus.Windows.UI.CommandBars.UICommand( "cmdPaste" );
            this.cmdBackward = new Janus.Windows.UI.CommandBars.UICommand( "cmdBackward" );
            this.cmdForeward = new Janus.Windows.UI.CommandBars.UICommand( "cmdForeward" );
            this.cmdDelete = new Janus.Windows.UI.CommandBars.UICommand( "cmdDelete" );
            this.cmdFind = new Janus.Windows.UI.CommandBars.UICommand( "cmdFind" );
            this.cmdReplace = new Janus.Windows.UI.CommandBars.UICommand( "cmdReplace" );
            this.cmdED = new Janus.Windows.UI.CommandBars.UICommand( "cmdED" );
            this.cmdMainmenuEDView = new Janus.Windows.UI.CommandBars.UICommand( "cmdEDView" );
            this.cmdMainmenuHWView = new Janus.Windows.UI.CommandBars.UICommand( "cmdHWView" );
            this.cmdMediumsUnits1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdMediumsUnits" );
            this.cmdMainmenuColorSettings = new Janus.Windows.UI.CommandBars.UICommand( "cmdColorSettings" );
            this.cmdCC = new Janus.Windows.UI.CommandBars.UICommand( "cmdCC" );
            this.cmdMainmenuCCView = new Janus.Windows.UI.CommandBars.UICommand( "cmdCCView" );
            this.cmdMainmenuCCTariffs = new Janus.Windows.UI.CommandBars.UICommand( "cmdCCTariffs" );
            this.cmdMainmenuCCScheduler = new Janus.Windows.UI.CommandBars.UICommand( "cmdCCScheduler" );
            this.cmdUsers = new Janus.Windows.UI.CommandBars.UICommand( "cmdUsers" );
            this.cmdLanguage = new Janus.Windows.UI.CommandBars.UICommand( "cmdLanguage" );
            this.cmdMainmenuGerman = new Janus.Windows.UI.CommandBars.UICommand( "cmdGerman" );
            this.cmdMainmenuEnglish = new Janus.Windows.UI.CommandBars.UICommand( "cmdEnglish" );
            this.cmdGerman = new Janus.Windows.UI.CommandBars.UICommand( "cmdGerman" );
            this.cmdEnglish = new Janus.Windows.UI.CommandBars.UICommand( "cmdEnglish" );
            this.cmdSpanish = new Janus.Windows.UI.CommandBars.UICommand( "cmdSpanish" );
            this.cmdPortuguese = new Janus.Windows.UI.CommandBars.UICommand( "cmdPortuguese" );
            this.cmdChinese = new Janus.Windows.UI.CommandBars.UICommand( "cmdChinese" );
            this.cmdTurkish = new Janus.Windows.UI.CommandBars.UICommand( "cmdTurkish" );
            this.cmdShowLibrary = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowLibrary" );
            this.cmdShowProperties = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowProperties" );
            this.cmdShowTrace = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowTrace" );
            this.cmdContents = new Janus.Windows.UI.CommandBars.UICommand( "cmdContents" );
            this.cmdIndex = new Janus.Windows.UI.CommandBars.UICommand( "cmdIndex" );
            this.cmdSearch = new Janus.Windows.UI.CommandBars.UICommand( "cmdSearch" );
            this.cmdAbout = new Janus.Windows.UI.CommandBars.UICommand( "cmdAbout" );
            this.cmdDownload = new Janus.Windows.UI.CommandBars.UICommand( "cmdDownload" );
            this.cmdUpload = new Janus.Windows.UI.CommandBars.UICommand( "cmdUpload" );
            this.cmdConnect = new Janus.Windows.UI.CommandBars.UICommand( "cmdConnect" );
            this.cmdDisconnect = new Janus.Windows.UI.CommandBars.UICommand( "cmdDisconnect" );
            this.cmdRememberLayout = new Janus.Windows.UI.CommandBars.UICommand( "cmdRememberLayout" );
            this.cmdMRUList = new Janus.Windows.UI.CommandBars.UICommand( "cmdMRUList" );
            this.cmdEDView = new Janus.Windows.UI.CommandBars.UICommand( "cmdEDView" );
            this.cmdHWView = new Janus.Windows.UI.CommandBars.UICommand( "cmdHWView" );
            this.cmdUnits = new Janus.Windows.UI.CommandBars.UICommand( "cmdUnits" );
            this.cmdMediums = new Janus.Windows.UI.CommandBars.UICommand( "cmdMediums" );
            this.cmdColorSettings = new Janus.Windows.UI.CommandBars.UICommand( "cmdColorSettings" );
            this.cmdEDReports = new Janus.Windows.UI.CommandBars.UICommand( "cmdEDReports" );
            this.cmdArchives = new Janus.Windows.UI.CommandBars.UICommand( "cmdArchives" );
            this.cmdCCView = new Janus.Windows.UI.CommandBars.UICommand( "cmdCCView" );
            this.cmdCCTariffs = new Janus.Windows.UI.CommandBars.UICommand( "cmdCCTariffs" );
            this.cmdCCScheduler = new Janus.Windows.UI.CommandBars.UICommand( "cmdCCScheduler" );
            this.cmdCCReports = new Janus.Windows.UI.CommandBars.UICommand( "cmdCCReports" );
            this.cmdBackwardTB = new Janus.Windows.UI.CommandBars.UICommand( "cmdBackwardTB" );
            this.cmdForwardTB = new Janus.Windows.UI.CommandBars.UICommand( "cmdForwardTB" );
            this.cmdRussian = new Janus.Windows.UI.CommandBars.UICommand( "cmdRussian" );
            this.cmdAdministration = new Janus.Windows.UI.CommandBars.UICommand( "cmdAdministration" );
            this.cmdMainmenuUM = new Janus.Windows.UI.CommandBars.UICommand( "cmdUM" );
            this.cmdMainmenuArchives = new Janus.Windows.UI.CommandBars.UICommand( "cmdArchives" );
            this.cmdUM = new Janus.Windows.UI.CommandBars.UICommand( "cmdUM" );
            this.cmdReporting = new Janus.Windows.UI.CommandBars.UICommand( "cmdReporting" );
            this.cmdMediumsUnits = new Janus.Windows.UI.CommandBars.UICommand( "cmdMediumsUnits" );
            this.cmdUpdateUM = new Janus.Windows.UI.CommandBars.UICommand( "cmdUpdateUM" );
            this.cmdTestDB = new Janus.Windows.UI.CommandBars.UICommand( "cmdTestDB" );
            this.cmdEmptyRDB = new Janus.Windows.UI.CommandBars.UICommand( "cmdEmptyRDB" );
            this.cmdEmptyADB = new Janus.Windows.UI.CommandBars.UICommand( "cmdEmptyADB" );
            this.cmdServerLog = new Janus.Windows.UI.CommandBars.UICommand( "cmdServerLog" );
            this.cmdRemoveProject = new Janus.Windows.UI.CommandBars.UICommand( "cmdRemoveProject" );
            this.cmdRuntime = new Janus.Windows.UI.CommandBars.UICommand( "cmdRuntime" );
            this.cmdUpdateArch = new Janus.Windows.UI.CommandBars.UICommand( "cmdUpdateArch" );
            this.cmdOptions = new Janus.Windows.UI.CommandBars.UICommand( "cmdOptions" );
            this.cmdLanguage1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdLanguage" );
            this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdInstallUninstallInterfaces1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdInstallUninstallInterfaces" );
            this.cmdPGPCSettings1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdPGPCSettings" );
            this.Separator12 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdStoreDevicePassword1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdStoreDevicePassword" );
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdAvailableMenu1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdAvailableMenu" );
            this.cmdDevice = new Janus.Windows.UI.CommandBars.UICommand( "cmdDevice" );
            this.cmdCompareConfig = new Janus.Windows.UI.CommandBars.UICommand( "cmdCompareConfig" );
            this.cmdOnlineServices = new Janus.Windows.UI.CommandBars.UICommand( "cmdOnlineServices" );
            this.cmdDeviceInfo1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdDeviceInfo" );
            this.cmdShowRuntimeValues1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowRuntimeValues" );
            this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdResetDeviceOnly1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetDeviceOnly" );
            this.cmdResetDeviceAndInterface1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetDeviceAndInterface" );
            this.cmdDisplayResetCounters1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdDisplayResetCounters" );
            this.cmdResetMinimums1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetMinimums" );
            this.cmdResetMaximums1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetMaximums" );
            this.cmdResetDevicePassword1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetDevicePassword" );
            this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            this.cmdClockSettings1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdClockSettings" );
            this.cmdDiagnostics1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdDiagnostics" );
            this.cmdDeviceInfo = new Janus.Windows.UI.CommandBars.UICommand( "cmdDeviceInfo" );
            this.cmdShowRuntimeValues = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowRuntimeValues" );
            this.cmdResetDeviceOnly = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetDeviceOnly" );
            this.cmdResetDeviceAndInterface = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetDeviceAndInterface" );
            this.cmdDisplayResetCounters = new Janus.Windows.UI.CommandBars.UICommand( "cmdDisplayResetCounters" );
            this.cmdResetMinimums = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetMinimums" );
            this.cmdResetMaximums = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetMaximums" );
            this.cmdResetDevicePassword = new Janus.Windows.UI.CommandBars.UICommand( "cmdResetDevicePassword" );
            this.cmdClockSettings = new Janus.Windows.UI.CommandBars.UICommand( "cmdClockSettings" );
            this.cmdDiagnostics = new Janus.Windows.UI.CommandBars.UICommand( "cmdDiagnostics" );
            this.cmdInstallUninstallInterfaces = new Janus.Windows.UI.CommandBars.UICommand( "cmdInstallUninstallInterfaces" );
            this.cmdPGPCSettings = new Janus.Windows.UI.CommandBars.UICommand( "cmdPGPCSettings" );
            this.cmdStoreDevicePassword = new Janus.Windows.UI.CommandBars.UICommand( "cmdStoreDevicePassword" );
            this.cmdFirmwareUpdate = new Janus.Windows.UI.CommandBars.UICommand( "cmdFirmwareUpdate" );
            this.cmdSearchDevices = new Janus.Windows.UI.CommandBars.UICommand( "cmdSearchDevices" );
            this.cmdBootloaderUpdate = new Janus.Windows.UI.CommandBars.UICommand( "cmdBootloaderUpdate" );
            this.cmdLanguageUpdate = new Janus.Windows.UI.CommandBars.UICommand( "cmdLanguageUpdate" );
            this.pconfSearchForDevices = new Janus.Windows.UI.CommandBars.UICommand( "pconfSearchForDevices" );
            this.pconfCmdAbout = new Janus.Windows.UI.CommandBars.UICommand( "pconfCmdAbout" );
            this.cmdAvailableMenu = new Janus.Windows.UI.CommandBars.UICommand( "cmdAvailableMenu" );
            this.cmdShowFWUpdateDeviceMenu1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowFWUpdateDeviceMenu" );
            this.cmdShowBootloaderUpdateMenu1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowBootloaderUpdateMenu" );
            this.cmdShowFWUpdateModuleMenu1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowFWUpdateModuleMenu" );
            this.cmdShowFWUpdateDeviceMenu = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowFWUpdateDeviceMenu" );
            this.cmdShowBootloaderUpdateMenu = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowBootloaderUpdateMenu" );
            this.cmdShowFWUpdateModuleMenu = new Janus.Windows.UI.CommandBars.UICommand( "cmdShowFWUpdateModuleMenu" );
            this.uiContextMenuNavigation = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.cmdCut1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdCut" );
            this.cmdCopy1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdCopy" );
            this.cmdPaste1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdPaste" );
            this.cmdDelete1 = new Janus.Windows.UI.CommandBars.UICommand( "cmdDelete" );
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.cmdProject2 = new Janus.Windows.UI.CommandBars.UICommand( "cmdProject" );
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand( "Separator" );
            ( (System.ComponentModel.ISupportInitialize)( this.uiPanelManager ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uipPropertie ) ).BeginInit();
            this.uipPropertie.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipNavigator ) ).BeginInit();
            this.uipNavigator.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipProject ) ).BeginInit();
            this.uipProject.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipCC ) ).BeginInit();
            this.uipCC.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipReporting ) ).BeginInit();
            this.uipReporting.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipUsers ) ).BeginInit();
            this.uipUsers.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipPconfPanel ) ).BeginInit();
            this.uipPconfPanel.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipLibrary ) ).BeginInit();
            this.uipLibrary.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uiPanelGroupMain ) ).BeginInit();
            this.uiPanelGroupMain.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipContent ) ).BeginInit();
            this.uipContent.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipTrace ) ).BeginInit();
            this.uipTrace.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipLibToolbar ) ).BeginInit();
            this.uipLibToolbar.SuspendLayout();
            this.uipLibToolbarContainer.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipLib ) ).BeginInit();
            this.uipLib.SuspendLayout();
            this.uipLibContainer.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipEDTToolBar ) ).BeginInit();
            this.uipEDTToolBar.SuspendLayout();
            this.uipEDTToolBarContainer.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipEDTTreeView ) ).BeginInit();
            this.uipEDTTreeView.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipEDTSelector ) ).BeginInit();
            this.uipEDTSelector.SuspendLayout();
            this.uipEDTSelectorContainer.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uipProperty ) ).BeginInit();
            this.uipProperty.SuspendLayout();
            this.uipPropertyContainer.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandManager ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.BottomRebar1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiMainMenu ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiToolbar ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandBar1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandBar2 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandBar3 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiContextMenuNavigation ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.LeftRebar1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.RightRebar1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.TopRebar1 ) ).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tempImageList
            // 
            this.tempImageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "tempImageList.ImageStream" ) ) );
            this.tempImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.tempImageList.Images.SetKeyName( 0, "" );
            this.tempImageList.Images.SetKeyName( 1, "New.bmp" );
            this.tempImageList.Images.SetKeyName( 2, "Open.bmp" );
            this.tempImageList.Images.SetKeyName( 3, "Save.bmp" );
            this.tempImageList.Images.SetKeyName( 4, "Print_Preview.bmp" );
            this.tempImageList.Images.SetKeyName( 5, "Print.bmp" );
            this.tempImageList.Images.SetKeyName( 6, "Properties.bmp" );
            this.tempImageList.Images.SetKeyName( 7, "" );
            this.tempImageList.Images.SetKeyName( 8, "Undo.bmp" );
            this.tempImageList.Images.SetKeyName( 9, "Redo.bmp" );
            this.tempImageList.Images.SetKeyName( 10, "Cut.bmp" );
            this.tempImageList.Images.SetKeyName( 11, "Copy.bmp" );
            this.tempImageList.Images.SetKeyName( 12, "Paste.bmp" );
            this.tempImageList.Images.SetKeyName( 13, "Delete.bmp" );
            this.tempImageList.Images.SetKeyName( 14, "Backward.bmp" );
            this.tempImageList.Images.SetKeyName( 15, "Forward.bmp" );
            this.tempImageList.Images.SetKeyName( 16, "Energy_Distribution.bmp" );
            this.tempImageList.Images.SetKeyName( 17, "Project_View.bmp" );
            this.tempImageList.Images.SetKeyName( 18, "Hardware_View.bmp" );
            this.tempImageList.Images.SetKeyName( 19, "" );
            this.tempImageList.Images.SetKeyName( 20, "" );
            this.tempImageList.Images.SetKeyName( 21, "" );
            this.tempImageList.Images.SetKeyName( 22, "Reporting.bmp" );
            this.tempImageList.Images.SetKeyName( 23, "Archives.bmp" );
            this.tempImageList.Images.SetKeyName( 24, "Cost_Centers_View.bmp" );
            this.tempImageList.Images.SetKeyName( 25, "Cost_Management.bmp" );
            this.tempImageList.Images.SetKeyName( 26, "Tariffs.bmp" );
            this.tempImageList.Images.SetKeyName( 27, "User_Management.bmp" );
            this.tempImageList.Images.SetKeyName( 28, "Flag_DE.bmp" );
            this.tempImageList.Images.SetKeyName( 29, "Flag_EN.bmp" );
            this.tempImageList.Images.SetKeyName( 30, "Flag_ES.bmp" );
            this.tempImageList.Images.SetKeyName( 31, "Flag_PT.bmp" );
            this.tempImageList.Images.SetKeyName( 32, "Flag_RU.bmp" );
            this.tempImageList.Images.SetKeyName( 33, "Flag_TR.bmp" );
            this.tempImageList.Images.SetKeyName( 34, "Flag_ZH.bmp" );
            this.tempImageList.Images.SetKeyName( 35, "Upload.bmp" );
            this.tempImageList.Images.SetKeyName( 36, "Download.bmp" );
            this.tempImageList.Images.SetKeyName( 37, "Connect.bmp" );
            this.tempImageList.Images.SetKeyName( 38, "Disconnect.bmp" );
            this.tempImageList.Images.SetKeyName( 39, "Window_Library.bmp" );
            this.tempImageList.Images.SetKeyName( 40, "Window_Properties.bmp" );
            this.tempImageList.Images.SetKeyName( 41, "Window_System_Trace.bmp" );
            this.tempImageList.Images.SetKeyName( 42, "Help_Contents.bmp" );
            this.tempImageList.Images.SetKeyName( 43, "Help_Index.bmp" );
            this.tempImageList.Images.SetKeyName( 44, "Help_Search.bmp" );
            this.tempImageList.Images.SetKeyName( 45, "Library_Standard.bmp" );
            this.tempImageList.Images.SetKeyName( 46, "Library_Custom.bmp" );
            this.tempImageList.Images.SetKeyName( 47, "Licenses.bmp" );
            this.tempImageList.Images.SetKeyName( 48, "Administration.bmp" );
            this.tempImageList.Images.SetKeyName( 49, "Mediums_Units.bmp" );
            this.tempImageList.Images.SetKeyName( 50, "Runtime.bmp" );
            this.tempImageList.Images.SetKeyName( 51, "Project.bmp" );
            this.tempImageList.Images.SetKeyName( 52, "Message_Categories.bmp" );
            // 
            // uiPanelManager
            // 
            resources.ApplyResources( this.uiPanelManager, "uiPanelManager" );
            this.uiPanelManager.ColorScheme = "Memphis";
            this.uiPanelManager.ContainerControl = this;
            this.uiPanelManager.DefaultPanelSettings.InnerAreaStyle = ( ( Janus.Windows.UI.Dock.PanelInnerAreaStyle )( Janus.Windows.UI.Dock.PanelInnerAreaStyle.FlatBorder | Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlsContainer ) );
            this.uiPanelManager.DefaultPanelSettings.TabStateStyles.FormatStyle.FontBold = ( ( Janus.Windows.UI.TriState )( Janus.Windows.UI.TriState.True ) );
            this.uiPanelManager.ImageList = this.tempImageList;
            this.uiPanelManager.LargeImageList = this.largeImageList;
            this.uiPanelManager.VisualStyleManager = this.visualStyleManager;
            this.uiPanelManager.DraggingPanel += new Janus.Windows.UI.Dock.PanelDragDropEventHandler( this.uiPanelManager_DraggingPanel );
            this.uiPanelManager.GroupSelectedPanelChanged += new Janus.Windows.UI.Dock.GroupSelectedPanelChangedEventHandler( this.uiPanelManager_GroupSelectedPanelChanged );
            this.uiPanelManager.PanelClosedChanged += new Janus.Windows.UI.Dock.PanelActionEventHandler( this.uiPanelManager_PanelClosedChanged );
            this.uipPropertie.Id = new System.Guid( "9e6ee35c-9011-4e85-866a-3c3937f4577c" );
            this.uiPanelManager.Panels.Add( this.uipPropertie );
            this.uipNavigator.Id = new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" );
            this.uipNavigator.StaticGroup = true;
            this.uipProject.Id = new System.Guid( "90286252-ff21-43b5-b276-e37f3113d280" );
            this.uipNavigator.Panels.Add( this.uipProject );
            this.uipCC.Id = new System.Guid( "b2eb483b-6ae7-440e-b0be-0afd8422f016" );
            this.uipNavigator.Panels.Add( this.uipCC );
            this.uipReporting.Id = new System.Guid( "0d34f59f-8591-4545-80ce-e36e32cf9e6a" );
            this.uipNavigator.Panels.Add( this.uipReporting );
            this.uipUsers.Id = new System.Guid( "c20a3203-c246-4a08-a677-9a53b7c82afa" );
            this.uipNavigator.Panels.Add( this.uipUsers );
            this.uipPconfPanel.Id = new System.Guid( "12073ed0-6b7c-4ea7-9c06-acaa21a4dc21" );
            this.uipNavigator.Panels.Add( this.uipPconfPanel );
            this.uiPanelManager.Panels.Add( this.uipNavigator );
            this.uipLibrary.Id = new System.Guid( "68bb1847-b281-478b-bef9-8acc29889ce7" );
            this.uiPanelManager.Panels.Add( this.uipLibrary );
            this.uiPanelGroupMain.Id = new System.Guid( "c8bae292-d2d7-43a8-9e6d-d8dc7bada931" );
            this.uipContent.Id = new System.Guid( "96effdb8-b984-44a6-bb25-21a2dab84428" );
            this.uiPanelGroupMain.Panels.Add( this.uipContent );
            this.uipTrace.Id = new System.Guid( "df54bf17-2d30-4429-a6d8-0fb35859b88c" );
            this.uiPanelGroupMain.Panels.Add( this.uipTrace );
            this.uiPanelManager.Panels.Add( this.uiPanelGroupMain );
            this.uiPanelManager.BeginPanelInfo();
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "9e6ee35c-9011-4e85-866a-3c3937f4577c" ), ( (Janus.Windows.UI.Dock.PanelDockStyle)( Janus.Windows.UI.Dock.PanelDockStyle.Right ) ), new System.Drawing.Size( 132, 483 ), true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" ), ( (Janus.Windows.UI.Dock.PanelGroupStyle)( Janus.Windows.UI.Dock.PanelGroupStyle.Tab ) ), ( (Janus.Windows.UI.Dock.PanelDockStyle)( Janus.Windows.UI.Dock.PanelDockStyle.Left ) ), true, new System.Drawing.Size( 197, 483 ), true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "90286252-ff21-43b5-b276-e37f3113d280" ), new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" ), -1, true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "b2eb483b-6ae7-440e-b0be-0afd8422f016" ), new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" ), -1, true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "0d34f59f-8591-4545-80ce-e36e32cf9e6a" ), new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" ), -1, true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "c20a3203-c246-4a08-a677-9a53b7c82afa" ), new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" ), -1, true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "12073ed0-6b7c-4ea7-9c06-acaa21a4dc21" ), new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" ), -1, true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "68bb1847-b281-478b-bef9-8acc29889ce7" ), ( (Janus.Windows.UI.Dock.PanelDockStyle)( Janus.Windows.UI.Dock.PanelDockStyle.Right ) ), new System.Drawing.Size( 137, 483 ), true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "dd33e3ac-31f8-45b7-b013-6620503b7638" ), ( (Janus.Windows.UI.Dock.PanelGroupStyle)( Janus.Windows.UI.Dock.PanelGroupStyle.Default ) ), ( (Janus.Windows.UI.Dock.PanelDockStyle)( Janus.Windows.UI.Dock.PanelDockStyle.Right ) ), false, new System.Drawing.Size( 200, 535 ), false );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "1d638741-2971-4b6b-bd7c-21652d180b7e" ), new System.Guid( "dd33e3ac-31f8-45b7-b013-6620503b7638" ), 267, false );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "f895d401-5cb7-40e9-bcf0-cee43c890f9e" ), new System.Guid( "dd33e3ac-31f8-45b7-b013-6620503b7638" ), 267, false );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "c8bae292-d2d7-43a8-9e6d-d8dc7bada931" ), ( (Janus.Windows.UI.Dock.PanelGroupStyle)( Janus.Windows.UI.Dock.PanelGroupStyle.Default ) ), ( (Janus.Windows.UI.Dock.PanelDockStyle)( Janus.Windows.UI.Dock.PanelDockStyle.Fill ) ), false, new System.Drawing.Size( 443, 483 ), true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "96effdb8-b984-44a6-bb25-21a2dab84428" ), new System.Guid( "c8bae292-d2d7-43a8-9e6d-d8dc7bada931" ), 288, true );
            this.uiPanelManager.AddDockPanelInfo( new System.Guid( "df54bf17-2d30-4429-a6d8-0fb35859b88c" ), new System.Guid( "c8bae292-d2d7-43a8-9e6d-d8dc7bada931" ), 102, true );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "c64f93e0-1ed1-4c4d-aceb-d1b0f0d73621" ), ( (Janus.Windows.UI.Dock.PanelGroupStyle)( Janus.Windows.UI.Dock.PanelGroupStyle.Tab ) ), true, new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "4a4884f8-b39a-45df-a4e9-3bf63c4dc3f4" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "bb799814-b296-4ef1-8720-474228f2ba2f" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "c9dc631c-6361-4382-a5f4-519a18cfa241" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "0c1b957f-6191-49f2-af8f-4a03405376c5" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "55e48e3a-44ad-4283-8f29-465d26e3060c" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "b4c21137-f490-44a9-8eb2-1d559e45fff2" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "03d444f7-c629-4803-9dc0-50ed2183a976" ), ( (Janus.Windows.UI.Dock.PanelGroupStyle)( Janus.Windows.UI.Dock.PanelGroupStyle.OutlookNavigator ) ), true, new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "ff0fedcf-6331-4f01-afef-88378d8d191a" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "c51ea463-d9bf-427b-9d13-2994b1114cdc" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "7a074d46-288f-4770-a033-4adaa303aa6b" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "df54bf17-2d30-4429-a6d8-0fb35859b88c" ), new System.Drawing.Point( 366, 524 ), new System.Drawing.Size( 200, 200 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "96effdb8-b984-44a6-bb25-21a2dab84428" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "f749b010-d118-42ae-ab63-c20680da022f" ), new System.Drawing.Point( 957, 460 ), new System.Drawing.Size( 200, 200 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "dacd0012-8f4d-4d69-8979-35f71c85fcea" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "b2eb483b-6ae7-440e-b0be-0afd8422f016" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "c20a3203-c246-4a08-a677-9a53b7c82afa" ), new System.Drawing.Point( -1, -1 ), new System.Drawing.Size( -1, -1 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "09614779-7fda-436f-9471-8d9c0d3ce495" ), ( (Janus.Windows.UI.Dock.PanelGroupStyle)( Janus.Windows.UI.Dock.PanelGroupStyle.Default ) ), true, new System.Drawing.Point( 2048, 427 ), new System.Drawing.Size( 200, 200 ), false );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "c99f9459-7b6d-4c69-950c-b05920828ffe" ), new System.Guid( "09614779-7fda-436f-9471-8d9c0d3ce495" ), 21, true );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "b00c59e2-6d77-4ea3-be9f-abec00635e78" ), new System.Guid( "09614779-7fda-436f-9471-8d9c0d3ce495" ), 218, true );
            this.uiPanelManager.AddFloatingPanelInfo( new System.Guid( "9e6ee35c-9011-4e85-866a-3c3937f4577c" ), new System.Drawing.Point( 1099, 431 ), new System.Drawing.Size( 192, 252 ), false );
            this.uiPanelManager.EndPanelInfo();
            // 
            // largeImageList
            // 
            this.largeImageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "largeImageList.ImageStream" ) ) );
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.largeImageList.Images.SetKeyName( 0, "Energy_Distribution_24.bmp" );
            this.largeImageList.Images.SetKeyName( 1, "Cost_Management_24.bmp" );
            this.largeImageList.Images.SetKeyName( 2, "Reporting_24.bmp" );
            this.largeImageList.Images.SetKeyName( 3, "Administration_24.bmp" );
            // 
            // janusColorScheme1
            // 
            janusColorScheme1.ActiveCaptionColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 93 ) ) ) ) );
            janusColorScheme1.ControlColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ) );
            janusColorScheme1.ControlDarkColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 187 ) ) ) ), ( (int)( ( (byte)( 187 ) ) ) ), ( (int)( ( (byte)( 218 ) ) ) ) );
            janusColorScheme1.GrayTextColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 150 ) ) ) ), ( (int)( ( (byte)( 161 ) ) ) ), ( (int)( ( (byte)( 174 ) ) ) ) );
            janusColorScheme1.HighlightColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 93 ) ) ) ) );
            janusColorScheme1.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme1.Name = "Siemens";
            janusColorScheme1.UseThemes = false;
            janusColorScheme1.VisualStyle = ( ( Janus.Windows.Common.VisualStyle )( Janus.Windows.Common.VisualStyle.Standard ) );
            janusColorScheme1.WindowColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 252 ) ) ) ) );
            janusColorScheme2.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme2.Name = "Office2003";
            janusColorScheme3.ControlColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ) );
            janusColorScheme3.ControlDarkColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 215 ) ) ) ), ( (int)( ( (byte)( 214 ) ) ) ), ( (int)( ( (byte)( 254 ) ) ) ) );
            janusColorScheme3.ControlTextColor = System.Drawing.Color.White;
            janusColorScheme3.DisabledColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 192 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
            janusColorScheme3.HighlightTextColor = System.Drawing.Color.Navy;
            janusColorScheme3.MenuTextColor = System.Drawing.Color.White;
            janusColorScheme3.Name = "AandD";
            janusColorScheme3.UseThemes = false;
            janusColorScheme3.VisualStyle = ( ( Janus.Windows.Common.VisualStyle )( Janus.Windows.Common.VisualStyle.Standard ) );
            janusColorScheme3.WindowColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 215 ) ) ) ), ( (int)( ( (byte)( 214 ) ) ) ), ( (int)( ( (byte)( 254 ) ) ) ) );
            janusColorScheme3.WindowTextColor = System.Drawing.Color.Silver;
            janusColorScheme4.ActiveCaptionColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 168 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
            janusColorScheme4.ActiveCaptionTextColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 255 ) ) ) ), ( (int)( ( (byte)( 168 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ) );
            janusColorScheme4.ControlColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 219 ) ) ) ), ( (int)( ( (byte)( 226 ) ) ) ), ( (int)( ( (byte)( 233 ) ) ) ) );
            janusColorScheme4.ControlDarkColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 100 ) ) ) ), ( (int)( ( (byte)( 111 ) ) ) ), ( (int)( ( (byte)( 123 ) ) ) ) );
            janusColorScheme4.ControlTextColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 122 ) ) ) ) );
            janusColorScheme4.GrayTextColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 191 ) ) ) ), ( (int)( ( (byte)( 189 ) ) ) ), ( (int)( ( (byte)( 209 ) ) ) ) );
            janusColorScheme4.HighlightColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 182 ) ) ) ), ( (int)( ( (byte)( 196 ) ) ) ), ( (int)( ( (byte)( 211 ) ) ) ) );
            janusColorScheme4.HighlightTextColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 122 ) ) ) ) );
            janusColorScheme4.Name = "Memphis";
            janusColorScheme4.UseThemes = false;
            janusColorScheme4.VisualStyle = ( ( Janus.Windows.Common.VisualStyle )( Janus.Windows.Common.VisualStyle.Standard ) );
            janusColorScheme4.WindowColor = System.Drawing.Color.White;
            janusColorScheme5.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme5.Name = "Headers";
            janusColorScheme5.VisualStyle = ( ( Janus.Windows.Common.VisualStyle )( Janus.Windows.Common.VisualStyle.Standard ) );
            janusColorScheme6.HighlightTextColor = System.Drawing.SystemColors.HighlightText;
            janusColorScheme6.Name = "NewTry";
            janusColorScheme6.VisualStyle = ( ( Janus.Windows.Common.VisualStyle )( Janus.Windows.Common.VisualStyle.Standard ) );
            this.visualStyleManager.ColorSchemes.Add( janusColorScheme1 );
            this.visualStyleManager.ColorSchemes.Add( janusColorScheme2 );
            this.visualStyleManager.ColorSchemes.Add( janusColorScheme3 );
            this.visualStyleManager.ColorSchemes.Add( janusColorScheme4 );
            this.visualStyleManager.ColorSchemes.Add( janusColorScheme5 );
            this.visualStyleManager.ColorSchemes.Add( janusColorScheme6 );
            this.visualStyleManager.DefaultColorScheme = "Memphis";
            // 
            // uipPropertie
            // 
            this.uipPropertie.FloatingLocation = new System.Drawing.Point( 1099, 431 );
            this.uipPropertie.FloatingSize = new System.Drawing.Size( 192, 252 );
            this.helpProvider.SetHelpKeyword( this.uipPropertie, resources.GetString( "uipPropertie.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipPropertie, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipPropertie.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipPropertie, "uipPropertie" );
            this.uipPropertie.InnerContainer = this.uipPropertieContainer;
            this.uipPropertie.Name = "uipPropertie";
            this.helpProvider.SetShowHelp( this.uipPropertie, ( (bool)( resources.GetObject( "uipPropertie.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipPropertieContainer, resources.GetString( "uipPropertieContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipPropertieContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipPropertieContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipPropertieContainer, "uipPropertieContainer" );
            this.uipPropertieContainer.Name = "uipPropertieContainer";
            this.helpProvider.SetShowHelp( this.uipPropertieContainer, ( (bool)( resources.GetObject( "uipPropertieContainer.ShowHelp" ) ) ) );
            // 
            // uipNavigator
            // 
            this.uipNavigator.AllowPanelDrag = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipNavigator.AllowPanelDrop = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipNavigator.CaptionDoubleClickAction = ( Janus.Windows.UI.Dock.CaptionDoubleClickAction.ShowAutoHideWindow );
            this.uipNavigator.CloseButtonVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipNavigator.GroupStyle = ( Janus.Windows.UI.Dock.PanelGroupStyle.Tab );
            resources.ApplyResources( this.uipNavigator, "uipNavigator" );
            this.uipNavigator.Name = "uipNavigator";
            this.uipNavigator.SelectedPanel = this.uipPconfPanel;
            this.helpProvider.SetShowHelp( this.uipNavigator, ( (bool)( resources.GetObject( "uipNavigator.ShowHelp" ) ) ) );
            this.uipNavigator.SelectedPanelChanged += new Janus.Windows.UI.Dock.PanelActionEventHandler( this.uipNavigator_SelectedPanelChanged_1 );
            // 
            // uipProject
            // 
            this.uipProject.AllowPanelDrag = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipProject.AllowPanelDrop = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.helpProvider.SetHelpKeyword( this.uipProject, resources.GetString( "uipProject.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipProject, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipProject.HelpNavigator" ) ) ) );
            this.helpProvider.SetHelpString( this.uipProject, resources.GetString( "uipProject.HelpString" ) );
            resources.ApplyResources( this.uipProject, "uipProject" );
            this.uipProject.InnerContainer = this.uipProjectContainer;
            this.uipProject.Name = "uipProject";
            this.helpProvider.SetShowHelp( this.uipProject, ( (bool)( resources.GetObject( "uipProject.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipProjectContainer, resources.GetString( "uipProjectContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipProjectContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipProjectContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipProjectContainer, "uipProjectContainer" );
            this.uipProjectContainer.Name = "uipProjectContainer";
            this.helpProvider.SetShowHelp( this.uipProjectContainer, ( (bool)( resources.GetObject( "uipProjectContainer.ShowHelp" ) ) ) );
            // 
            // uipCC
            // 
            this.uipCC.AllowPanelDrag = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipCC.AllowPanelDrop = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            resources.ApplyResources( this.uipCC, "uipCC" );
            this.uipCC.InnerContainer = this.uipCCContainer;
            this.uipCC.Name = "uipCC";
            this.helpProvider.SetShowHelp( this.uipCC, ( (bool)( resources.GetObject( "uipCC.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipCCContainer, resources.GetString( "uipCCContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipCCContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipCCContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipCCContainer, "uipCCContainer" );
            this.uipCCContainer.Name = "uipCCContainer";
            this.helpProvider.SetShowHelp( this.uipCCContainer, ( (bool)( resources.GetObject( "uipCCContainer.ShowHelp" ) ) ) );
            // 
            // uipReporting
            // 
            this.uipReporting.AllowPanelDrag = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipReporting.AllowPanelDrop = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            resources.ApplyResources( this.uipReporting, "uipReporting" );
            this.uipReporting.InnerContainer = this.uipReportingContainer;
            this.uipReporting.Name = "uipReporting";
            this.helpProvider.SetShowHelp( this.uipReporting, ( (bool)( resources.GetObject( "uipReporting.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipReportingContainer, resources.GetString( "uipReportingContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipReportingContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipReportingContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipReportingContainer, "uipReportingContainer" );
            this.uipReportingContainer.Name = "uipReportingContainer";
            this.helpProvider.SetShowHelp( this.uipReportingContainer, ( (bool)( resources.GetObject( "uipReportingContainer.ShowHelp" ) ) ) );
            // 
            // uipUsers
            // 
            this.uipUsers.AllowPanelDrag = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipUsers.AllowPanelDrop = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipUsers.CloseButtonVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            resources.ApplyResources( this.uipUsers, "uipUsers" );
            this.uipUsers.InnerContainer = this.uipUsersContainer;
            this.uipUsers.Name = "uipUsers";
            this.helpProvider.SetShowHelp( this.uipUsers, ( (bool)( resources.GetObject( "uipUsers.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipUsersContainer, resources.GetString( "uipUsersContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipUsersContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipUsersContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipUsersContainer, "uipUsersContainer" );
            this.uipUsersContainer.Name = "uipUsersContainer";
            this.helpProvider.SetShowHelp( this.uipUsersContainer, ( (bool)( resources.GetObject( "uipUsersContainer.ShowHelp" ) ) ) );
            // 
            // uipPconfPanel
            // 
            this.helpProvider.SetHelpKeyword( this.uipPconfPanel, resources.GetString( "uipPconfPanel.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipPconfPanel, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipPconfPanel.HelpNavigator" ) ) ) );
            this.uipPconfPanel.InnerContainer = this.uipPconfPanelContainer;
            resources.ApplyResources( this.uipPconfPanel, "uipPconfPanel" );
            this.uipPconfPanel.Name = "uipPconfPanel";
            this.helpProvider.SetShowHelp( this.uipPconfPanel, ( (bool)( resources.GetObject( "uipPconfPanel.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipPconfPanelContainer, resources.GetString( "uipPconfPanelContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipPconfPanelContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipPconfPanelContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipPconfPanelContainer, "uipPconfPanelContainer" );
            this.uipPconfPanelContainer.Name = "uipPconfPanelContainer";
            this.helpProvider.SetShowHelp( this.uipPconfPanelContainer, ( (bool)( resources.GetObject( "uipPconfPanelContainer.ShowHelp" ) ) ) );
            // 
            // uipLibrary
            // 
            this.helpProvider.SetHelpKeyword( this.uipLibrary, resources.GetString( "uipLibrary.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipLibrary, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipLibrary.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipLibrary, "uipLibrary" );
            this.uipLibrary.InnerContainer = this.uipLibraryContainer;
            this.uipLibrary.Name = "uipLibrary";
            this.helpProvider.SetShowHelp( this.uipLibrary, ( (bool)( resources.GetObject( "uipLibrary.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipLibraryContainer, resources.GetString( "uipLibraryContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipLibraryContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipLibraryContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipLibraryContainer, "uipLibraryContainer" );
            this.uipLibraryContainer.Name = "uipLibraryContainer";
            this.helpProvider.SetShowHelp( this.uipLibraryContainer, ( (bool)( resources.GetObject( "uipLibraryContainer.ShowHelp" ) ) ) );
            // 
            // uiPanelGroupMain
            // 
            this.uiPanelGroupMain.AutoHideButtonVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uiPanelGroupMain.AutoHideTabDisplay = ( Janus.Windows.UI.Dock.TabDisplayMode.Text );
            resources.ApplyResources( this.uiPanelGroupMain, "uiPanelGroupMain" );
            this.uiPanelGroupMain.Name = "uiPanelGroupMain";
            this.helpProvider.SetShowHelp( this.uiPanelGroupMain, ( (bool)( resources.GetObject( "uiPanelGroupMain.ShowHelp" ) ) ) );
            // 
            // uipContent
            // 
            this.uipContent.BorderPanel = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipContent.CaptionDisplayMode = ( Janus.Windows.UI.Dock.PanelCaptionDisplayMode.AutoHideText );
            this.uipContent.CaptionDoubleClickAction = ( Janus.Windows.UI.Dock.CaptionDoubleClickAction.ShowAutoHideWindow );
            this.uipContent.CaptionVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            resources.ApplyResources( this.uipContent, "uipContent" );
            this.uipContent.InnerContainer = this.uipContentContainer;
            this.uipContent.Name = "uipContent";
            this.helpProvider.SetShowHelp( this.uipContent, ( (bool)( resources.GetObject( "uipContent.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipContentContainer, resources.GetString( "uipContentContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipContentContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipContentContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipContentContainer, "uipContentContainer" );
            this.uipContentContainer.Name = "uipContentContainer";
            this.helpProvider.SetShowHelp( this.uipContentContainer, ( (bool)( resources.GetObject( "uipContentContainer.ShowHelp" ) ) ) );
            // 
            // uipTrace
            // 
            this.uipTrace.CaptionDisplayMode = ( Janus.Windows.UI.Dock.PanelCaptionDisplayMode.AutoHideText );
            this.uipTrace.FloatingLocation = new System.Drawing.Point( 366, 524 );
            this.helpProvider.SetHelpKeyword( this.uipTrace, resources.GetString( "uipTrace.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipTrace, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipTrace.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipTrace, "uipTrace" );
            this.uipTrace.InnerContainer = this.uipTraceContainer;
            this.uipTrace.Name = "uipTrace";
            this.helpProvider.SetShowHelp( this.uipTrace, ( (bool)( resources.GetObject( "uipTrace.ShowHelp" ) ) ) );
            this.helpProvider.SetHelpKeyword( this.uipTraceContainer, resources.GetString( "uipTraceContainer.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uipTraceContainer, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uipTraceContainer.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uipTraceContainer, "uipTraceContainer" );
            this.uipTraceContainer.Name = "uipTraceContainer";
            this.helpProvider.SetShowHelp( this.uipTraceContainer, ( (bool)( resources.GetObject( "uipTraceContainer.ShowHelp" ) ) ) );
            // 
            // uipLibToolbar
            // 
            this.uipLibToolbar.CaptionVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipLibToolbar.InnerAreaStyle = ( Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlsContainer );
            this.uipLibToolbar.InnerContainer = this.uipLibToolbarContainer;
            resources.ApplyResources( this.uipLibToolbar, "uipLibToolbar" );
            this.uipLibToolbar.Name = "uipLibToolbar";
            this.helpProvider.SetShowHelp( this.uipLibToolbar, ( (bool)( resources.GetObject( "uipLibToolbar.ShowHelp" ) ) ) );
            // 
            // uipLibToolbarContainer
            // 
            this.uipLibToolbarContainer.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 233 ) ) ) ), ( (int)( ( (byte)( 253 ) ) ) ) );
            this.uipLibToolbarContainer.Controls.Add( this.uirbLibraryCC );
            this.uipLibToolbarContainer.Controls.Add( this.uirbLibraryCustom );
            this.uipLibToolbarContainer.Controls.Add( this.uirbLibraryStandard );
            this.uipLibToolbarContainer.Controls.Add( this.uirbLibraryHW );
            this.uipLibToolbarContainer.Controls.Add( this.uirbLibraryPT );
            resources.ApplyResources( this.uipLibToolbarContainer, "uipLibToolbarContainer" );
            this.uipLibToolbarContainer.MinimumSize = new System.Drawing.Size( 0, 21 );
            this.uipLibToolbarContainer.Name = "uipLibToolbarContainer";
            this.helpProvider.SetShowHelp( this.uipLibToolbarContainer, ( (bool)( resources.GetObject( "uipLibToolbarContainer.ShowHelp" ) ) ) );
            // 
            // uirbLibraryCC
            // 
            this.uirbLibraryCC.Appearance = System.Windows.Forms.Appearance.Button;
            this.uirbLibraryCC.BackColor = System.Drawing.SystemColors.Control;
            this.uirbLibraryCC.ForeColor = System.Drawing.Color.Olive;
            this.uirbLibraryCC.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uirbLibraryCC, "uirbLibraryCC" );
            this.uirbLibraryCC.ImageList = this.tempImageList;
            this.uirbLibraryCC.Name = "uirbLibraryCC";
            this.helpProvider.SetShowHelp( this.uirbLibraryCC, ( (bool)( resources.GetObject( "uirbLibraryCC.ShowHelp" ) ) ) );
            this.uirbLibraryCC.VisualStyleManager = this.visualStyleManager;
            // 
            // uirbLibraryCustom
            // 
            this.uirbLibraryCustom.Appearance = System.Windows.Forms.Appearance.Button;
            this.uirbLibraryCustom.BackColor = System.Drawing.SystemColors.Control;
            this.uirbLibraryCustom.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uirbLibraryCustom, "uirbLibraryCustom" );
            this.uirbLibraryCustom.ImageList = this.tempImageList;
            this.uirbLibraryCustom.Name = "uirbLibraryCustom";
            this.helpProvider.SetShowHelp( this.uirbLibraryCustom, ( (bool)( resources.GetObject( "uirbLibraryCustom.ShowHelp" ) ) ) );
            this.uirbLibraryCustom.VisualStyleManager = this.visualStyleManager;
            // 
            // uirbLibraryStandard
            // 
            this.uirbLibraryStandard.Appearance = System.Windows.Forms.Appearance.Button;
            this.uirbLibraryStandard.BackColor = System.Drawing.SystemColors.Control;
            this.uirbLibraryStandard.Checked = true;
            this.uirbLibraryStandard.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uirbLibraryStandard, "uirbLibraryStandard" );
            this.uirbLibraryStandard.ImageList = this.tempImageList;
            this.uirbLibraryStandard.Name = "uirbLibraryStandard";
            this.helpProvider.SetShowHelp( this.uirbLibraryStandard, ( (bool)( resources.GetObject( "uirbLibraryStandard.ShowHelp" ) ) ) );
            this.uirbLibraryStandard.TabStop = true;
            this.uirbLibraryStandard.VisualStyleManager = this.visualStyleManager;
            // 
            // uirbLibraryHW
            // 
            this.uirbLibraryHW.Appearance = System.Windows.Forms.Appearance.Button;
            this.uirbLibraryHW.BackColor = System.Drawing.SystemColors.Control;
            this.uirbLibraryHW.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uirbLibraryHW, "uirbLibraryHW" );
            this.uirbLibraryHW.ImageList = this.tempImageList;
            this.uirbLibraryHW.Name = "uirbLibraryHW";
            this.helpProvider.SetShowHelp( this.uirbLibraryHW, ( (bool)( resources.GetObject( "uirbLibraryHW.ShowHelp" ) ) ) );
            this.uirbLibraryHW.VisualStyleManager = this.visualStyleManager;
            // 
            // uirbLibraryPT
            // 
            this.uirbLibraryPT.Appearance = System.Windows.Forms.Appearance.Button;
            this.uirbLibraryPT.BackColor = System.Drawing.SystemColors.Control;
            this.uirbLibraryPT.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uirbLibraryPT, "uirbLibraryPT" );
            this.uirbLibraryPT.ImageList = this.tempImageList;
            this.uirbLibraryPT.Name = "uirbLibraryPT";
            this.helpProvider.SetShowHelp( this.uirbLibraryPT, ( (bool)( resources.GetObject( "uirbLibraryPT.ShowHelp" ) ) ) );
            this.uirbLibraryPT.VisualStyleManager = this.visualStyleManager;
            // 
            // uipLib
            // 
            this.uipLib.BackColor = System.Drawing.SystemColors.Control;
            this.uipLib.BorderPanel = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipLib.CaptionVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipLib.InnerContainer = this.uipLibContainer;
            resources.ApplyResources( this.uipLib, "uipLib" );
            this.uipLib.Name = "uipLib";
            this.helpProvider.SetShowHelp( this.uipLib, ( (bool)( resources.GetObject( "uipLib.ShowHelp" ) ) ) );
            // 
            // uipLibContainer
            // 
            this.uipLibContainer.Controls.Add( this.uiPagerLibrary );
            resources.ApplyResources( this.uipLibContainer, "uipLibContainer" );
            this.uipLibContainer.Name = "uipLibContainer";
            this.helpProvider.SetShowHelp( this.uipLibContainer, ( (bool)( resources.GetObject( "uipLibContainer.ShowHelp" ) ) ) );
            // 
            // uiPagerLibrary
            // 
            resources.ApplyResources( this.uiPagerLibrary, "uiPagerLibrary" );
            this.uiPagerLibrary.Name = "uiPagerLibrary";
            this.helpProvider.SetShowHelp( this.uiPagerLibrary, ( (bool)( resources.GetObject( "uiPagerLibrary.ShowHelp" ) ) ) );
            this.uiPagerLibrary.VisualStyleManager = this.visualStyleManager;
            // 
            // uipEDTToolBar
            // 
            this.uipEDTToolBar.CaptionVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipEDTToolBar.InnerAreaStyle = ( Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlsContainer );
            this.uipEDTToolBar.InnerContainer = this.uipEDTToolBarContainer;
            resources.ApplyResources( this.uipEDTToolBar, "uipEDTToolBar" );
            this.uipEDTToolBar.Name = "uipEDTToolBar";
            this.helpProvider.SetShowHelp( this.uipEDTToolBar, ( (bool)( resources.GetObject( "uipEDTToolBar.ShowHelp" ) ) ) );
            // 
            // uipEDTToolBarContainer
            // 
            this.uipEDTToolBarContainer.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.uipEDTToolBarContainer.Controls.Add( this.uiRBtnDatabase );
            this.uipEDTToolBarContainer.Controls.Add( this.uiRBtnReport );
            this.uipEDTToolBarContainer.Controls.Add( this.uiRBtnScheduler );
            this.uipEDTToolBarContainer.Controls.Add( this.uiRBtnUnit );
            this.uipEDTToolBarContainer.Controls.Add( this.uiRBtnMedium );
            this.uipEDTToolBarContainer.Controls.Add( this.uiRBtnHardware );
            this.uipEDTToolBarContainer.Controls.Add( this.uiRBtnTree );
            resources.ApplyResources( this.uipEDTToolBarContainer, "uipEDTToolBarContainer" );
            this.uipEDTToolBarContainer.MaximumSize = new System.Drawing.Size( 0, 21 );
            this.uipEDTToolBarContainer.MinimumSize = new System.Drawing.Size( 0, 21 );
            this.uipEDTToolBarContainer.Name = "uipEDTToolBarContainer";
            this.helpProvider.SetShowHelp( this.uipEDTToolBarContainer, ( (bool)( resources.GetObject( "uipEDTToolBarContainer.ShowHelp" ) ) ) );
            // 
            // uiRBtnDatabase
            // 
            this.uiRBtnDatabase.Appearance = System.Windows.Forms.Appearance.Button;
            this.uiRBtnDatabase.BackColor = System.Drawing.SystemColors.Control;
            this.uiRBtnDatabase.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uiRBtnDatabase, "uiRBtnDatabase" );
            this.uiRBtnDatabase.ImageList = this.tempImageList;
            this.uiRBtnDatabase.Name = "uiRBtnDatabase";
            this.uiRBtnDatabase.ShowFocusRectangle = false;
            this.helpProvider.SetShowHelp( this.uiRBtnDatabase, ( (bool)( resources.GetObject( "uiRBtnDatabase.ShowHelp" ) ) ) );
            this.uiRBtnDatabase.VisualStyleManager = this.visualStyleManager;
            // 
            // uiRBtnReport
            // 
            this.uiRBtnReport.Appearance = System.Windows.Forms.Appearance.Button;
            this.uiRBtnReport.BackColor = System.Drawing.SystemColors.Control;
            this.uiRBtnReport.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uiRBtnReport, "uiRBtnReport" );
            this.uiRBtnReport.ImageList = this.tempImageList;
            this.uiRBtnReport.Name = "uiRBtnReport";
            this.uiRBtnReport.ShowFocusRectangle = false;
            this.helpProvider.SetShowHelp( this.uiRBtnReport, ( (bool)( resources.GetObject( "uiRBtnReport.ShowHelp" ) ) ) );
            this.uiRBtnReport.VisualStyleManager = this.visualStyleManager;
            // 
            // uiRBtnScheduler
            // 
            this.uiRBtnScheduler.Appearance = System.Windows.Forms.Appearance.Button;
            this.uiRBtnScheduler.BackColor = System.Drawing.SystemColors.Control;
            this.uiRBtnScheduler.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uiRBtnScheduler, "uiRBtnScheduler" );
            this.uiRBtnScheduler.ImageList = this.tempImageList;
            this.uiRBtnScheduler.Name = "uiRBtnScheduler";
            this.uiRBtnScheduler.ShowFocusRectangle = false;
            this.helpProvider.SetShowHelp( this.uiRBtnScheduler, ( (bool)( resources.GetObject( "uiRBtnScheduler.ShowHelp" ) ) ) );
            this.uiRBtnScheduler.VisualStyleManager = this.visualStyleManager;
            // 
            // uiRBtnUnit
            // 
            this.uiRBtnUnit.Appearance = System.Windows.Forms.Appearance.Button;
            this.uiRBtnUnit.BackColor = System.Drawing.SystemColors.Control;
            this.uiRBtnUnit.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uiRBtnUnit, "uiRBtnUnit" );
            this.uiRBtnUnit.ImageList = this.tempImageList;
            this.uiRBtnUnit.Name = "uiRBtnUnit";
            this.uiRBtnUnit.ShowFocusRectangle = false;
            this.helpProvider.SetShowHelp( this.uiRBtnUnit, ( (bool)( resources.GetObject( "uiRBtnUnit.ShowHelp" ) ) ) );
            this.uiRBtnUnit.VisualStyleManager = this.visualStyleManager;
            // 
            // uiRBtnMedium
            // 
            this.uiRBtnMedium.Appearance = System.Windows.Forms.Appearance.Button;
            this.uiRBtnMedium.BackColor = System.Drawing.SystemColors.Control;
            this.uiRBtnMedium.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uiRBtnMedium, "uiRBtnMedium" );
            this.uiRBtnMedium.ImageList = this.tempImageList;
            this.uiRBtnMedium.Name = "uiRBtnMedium";
            this.uiRBtnMedium.ShowFocusRectangle = false;
            this.helpProvider.SetShowHelp( this.uiRBtnMedium, ( (bool)( resources.GetObject( "uiRBtnMedium.ShowHelp" ) ) ) );
            this.uiRBtnMedium.VisualStyleManager = this.visualStyleManager;
            // 
            // uiRBtnHardware
            // 
            this.uiRBtnHardware.Appearance = System.Windows.Forms.Appearance.Button;
            this.uiRBtnHardware.BackColor = System.Drawing.SystemColors.Control;
            this.uiRBtnHardware.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uiRBtnHardware, "uiRBtnHardware" );
            this.uiRBtnHardware.ImageList = this.tempImageList;
            this.uiRBtnHardware.Name = "uiRBtnHardware";
            this.helpProvider.SetShowHelp( this.uiRBtnHardware, ( (bool)( resources.GetObject( "uiRBtnHardware.ShowHelp" ) ) ) );
            this.uiRBtnHardware.VisualStyleManager = this.visualStyleManager;
            // 
            // uiRBtnTree
            // 
            this.uiRBtnTree.Appearance = System.Windows.Forms.Appearance.Button;
            this.uiRBtnTree.BackColor = System.Drawing.SystemColors.Control;
            this.uiRBtnTree.Checked = true;
            this.uiRBtnTree.ImageAlignment = ( (Janus.Windows.EditControls.ImageHorizontalAlignment)( Janus.Windows.EditControls.ImageHorizontalAlignment.Center ) );
            resources.ApplyResources( this.uiRBtnTree, "uiRBtnTree" );
            this.uiRBtnTree.ImageList = this.tempImageList;
            this.uiRBtnTree.Name = "uiRBtnTree";
            this.helpProvider.SetShowHelp( this.uiRBtnTree, ( (bool)( resources.GetObject( "uiRBtnTree.ShowHelp" ) ) ) );
            this.uiRBtnTree.TabStop = true;
            this.uiRBtnTree.VisualStyleManager = this.visualStyleManager;
            // 
            // uipEDTTreeView
            // 
            this.uipEDTTreeView.CaptionVisible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uipEDTTreeView.InnerAreaStyle = ( ( Janus.Windows.UI.Dock.PanelInnerAreaStyle )( Janus.Windows.UI.Dock.PanelInnerAreaStyle.FlatBorder | Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlsContainer ) );
            this.uipEDTTreeView.InnerContainer = this.uipEDTTreeViewContainer;
            resources.ApplyResources( this.uipEDTTreeView, "uipEDTTreeView" );
            this.uipEDTTreeView.Name = "uipEDTTreeView";
            this.helpProvider.SetShowHelp( this.uipEDTTreeView, ( (bool)( resources.GetObject( "uipEDTTreeView.ShowHelp" ) ) ) );
            // 
            // uipEDTTreeViewContainer
            // 
            resources.ApplyResources( this.uipEDTTreeViewContainer, "uipEDTTreeViewContainer" );
            this.uipEDTTreeViewContainer.Name = "uipEDTTreeViewContainer";
            this.helpProvider.SetShowHelp( this.uipEDTTreeViewContainer, ( (bool)( resources.GetObject( "uipEDTTreeViewContainer.ShowHelp" ) ) ) );
            // 
            // uipEDTSelector
            // 
            this.uipEDTSelector.ActiveCaptionMode = ( Janus.Windows.UI.Dock.ActiveCaptionMode.Panels );
            this.uipEDTSelector.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources( this.uipEDTSelector, "uipEDTSelector" );
            this.uipEDTSelector.ContainerCaption = true;
            this.uipEDTSelector.ContainerCaptionControl = this.uiPanelCaptionContainer1;
            this.uipEDTSelector.InnerAreaStyle = ( ( Janus.Windows.UI.Dock.PanelInnerAreaStyle )( Janus.Windows.UI.Dock.PanelInnerAreaStyle.FlatBorder | Janus.Windows.UI.Dock.PanelInnerAreaStyle.ControlsContainer ) );
            this.uipEDTSelector.InnerContainer = this.uipEDTSelectorContainer;
            this.uipEDTSelector.Name = "uipEDTSelector";
            this.helpProvider.SetShowHelp( this.uipEDTSelector, ( (bool)( resources.GetObject( "uipEDTSelector.ShowHelp" ) ) ) );
            // 
            // uiPanelCaptionContainer1
            // 
            resources.ApplyResources( this.uiPanelCaptionContainer1, "uiPanelCaptionContainer1" );
            this.uiPanelCaptionContainer1.Name = "uiPanelCaptionContainer1";
            this.uiPanelCaptionContainer1.Panel = this.uipEDTSelector;
            this.helpProvider.SetShowHelp( this.uiPanelCaptionContainer1, ( (bool)( resources.GetObject( "uiPanelCaptionContainer1.ShowHelp" ) ) ) );
            // 
            // uipEDTSelectorContainer
            // 
            this.uipEDTSelectorContainer.BackColor = System.Drawing.SystemColors.Control;
            this.uipEDTSelectorContainer.Controls.Add( this.uiRBtnEDTMessages );
            this.uipEDTSelectorContainer.Controls.Add( this.uiRBtnEDTObjects );
            resources.ApplyResources( this.uipEDTSelectorContainer, "uipEDTSelectorContainer" );
            this.uipEDTSelectorContainer.Name = "uipEDTSelectorContainer";
            this.helpProvider.SetShowHelp( this.uipEDTSelectorContainer, ( (bool)( resources.GetObject( "uipEDTSelectorContainer.ShowHelp" ) ) ) );
            // 
            // uiRBtnEDTMessages
            // 
            this.uiRBtnEDTMessages.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources( this.uiRBtnEDTMessages, "uiRBtnEDTMessages" );
            this.uiRBtnEDTMessages.Name = "uiRBtnEDTMessages";
            this.helpProvider.SetShowHelp( this.uiRBtnEDTMessages, ( (bool)( resources.GetObject( "uiRBtnEDTMessages.ShowHelp" ) ) ) );
            this.uiRBtnEDTMessages.VisualStyleManager = this.visualStyleManager;
            // 
            // uiRBtnEDTObjects
            // 
            this.uiRBtnEDTObjects.BackColor = System.Drawing.SystemColors.Window;
            this.uiRBtnEDTObjects.Checked = true;
            resources.ApplyResources( this.uiRBtnEDTObjects, "uiRBtnEDTObjects" );
            this.uiRBtnEDTObjects.Name = "uiRBtnEDTObjects";
            this.helpProvider.SetShowHelp( this.uiRBtnEDTObjects, ( (bool)( resources.GetObject( "uiRBtnEDTObjects.ShowHelp" ) ) ) );
            this.uiRBtnEDTObjects.TabStop = true;
            this.uiRBtnEDTObjects.VisualStyleManager = this.visualStyleManager;
            // 
            // smallimageList
            // 
            this.smallimageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "smallimageList.ImageStream" ) ) );
            this.smallimageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.smallimageList.Images.SetKeyName( 0, "" );
            this.smallimageList.Images.SetKeyName( 1, "" );
            this.smallimageList.Images.SetKeyName( 2, "" );
            this.smallimageList.Images.SetKeyName( 3, "" );
            this.smallimageList.Images.SetKeyName( 4, "" );
            this.smallimageList.Images.SetKeyName( 5, "" );
            this.smallimageList.Images.SetKeyName( 6, "" );
            this.smallimageList.Images.SetKeyName( 7, "" );
            this.smallimageList.Images.SetKeyName( 8, "" );
            this.smallimageList.Images.SetKeyName( 9, "" );
            this.smallimageList.Images.SetKeyName( 10, "" );
            this.smallimageList.Images.SetKeyName( 11, "" );
            this.smallimageList.Images.SetKeyName( 12, "" );
            this.smallimageList.Images.SetKeyName( 13, "" );
            this.smallimageList.Images.SetKeyName( 14, "" );
            this.smallimageList.Images.SetKeyName( 15, "" );
            this.smallimageList.Images.SetKeyName( 16, "" );
            this.smallimageList.Images.SetKeyName( 17, "" );
            this.smallimageList.Images.SetKeyName( 18, "" );
            this.smallimageList.Images.SetKeyName( 19, "" );
            this.smallimageList.Images.SetKeyName( 20, "" );
            this.smallimageList.Images.SetKeyName( 21, "" );
            this.smallimageList.Images.SetKeyName( 22, "" );
            this.smallimageList.Images.SetKeyName( 23, "" );
            this.smallimageList.Images.SetKeyName( 24, "" );
            this.smallimageList.Images.SetKeyName( 25, "" );
            this.smallimageList.Images.SetKeyName( 26, "" );
            this.smallimageList.Images.SetKeyName( 27, "" );
            this.smallimageList.Images.SetKeyName( 28, "" );
            this.smallimageList.Images.SetKeyName( 29, "" );
            this.smallimageList.Images.SetKeyName( 30, "" );
            this.smallimageList.Images.SetKeyName( 31, "" );
            this.smallimageList.Images.SetKeyName( 32, "" );
            this.smallimageList.Images.SetKeyName( 33, "" );
            this.smallimageList.Images.SetKeyName( 34, "" );
            this.smallimageList.Images.SetKeyName( 35, "" );
            this.smallimageList.Images.SetKeyName( 36, "" );
            this.smallimageList.Images.SetKeyName( 37, "" );
            this.smallimageList.Images.SetKeyName( 38, "" );
            this.smallimageList.Images.SetKeyName( 39, "" );
            this.smallimageList.Images.SetKeyName( 40, "" );
            this.smallimageList.Images.SetKeyName( 41, "" );
            this.smallimageList.Images.SetKeyName( 42, "" );
            this.smallimageList.Images.SetKeyName( 43, "" );
            this.smallimageList.Images.SetKeyName( 44, "" );
            this.smallimageList.Images.SetKeyName( 45, "" );
            this.smallimageList.Images.SetKeyName( 46, "" );
            this.smallimageList.Images.SetKeyName( 47, "" );
            this.smallimageList.Images.SetKeyName( 48, "" );
            this.smallimageList.Images.SetKeyName( 49, "" );
            this.smallimageList.Images.SetKeyName( 50, "" );
            this.smallimageList.Images.SetKeyName( 51, "" );
            this.smallimageList.Images.SetKeyName( 52, "" );
            this.smallimageList.Images.SetKeyName( 53, "" );
            this.smallimageList.Images.SetKeyName( 54, "" );
            this.smallimageList.Images.SetKeyName( 55, "" );
            this.smallimageList.Images.SetKeyName( 56, "" );
            this.smallimageList.Images.SetKeyName( 57, "" );
            this.smallimageList.Images.SetKeyName( 58, "" );
            this.smallimageList.Images.SetKeyName( 59, "" );
            this.smallimageList.Images.SetKeyName( 60, "" );
            this.smallimageList.Images.SetKeyName( 61, "" );
            this.smallimageList.Images.SetKeyName( 62, "" );
            this.smallimageList.Images.SetKeyName( 63, "" );
            this.smallimageList.Images.SetKeyName( 64, "" );
            this.smallimageList.Images.SetKeyName( 65, "" );
            // 
            // uiPagerLib
            // 
            resources.ApplyResources( this.uiPagerLib, "uiPagerLib" );
            this.uiPagerLib.Name = "uiPagerLib";
            this.helpProvider.SetShowHelp( this.uiPagerLib, ( (bool)( resources.GetObject( "uiPagerLib.ShowHelp" ) ) ) );
            // 
            // uipProperty
            // 
            resources.ApplyResources( this.uipProperty, "uipProperty" );
            this.uipProperty.InnerContainer = this.uipPropertyContainer;
            this.uipProperty.Name = "uipProperty";
            this.helpProvider.SetShowHelp( this.uipProperty, ( (bool)( resources.GetObject( "uipProperty.ShowHelp" ) ) ) );
            // 
            // uipPropertyContainer
            // 
            this.uipPropertyContainer.Controls.Add( this.uiPagerProps );
            resources.ApplyResources( this.uipPropertyContainer, "uipPropertyContainer" );
            this.uipPropertyContainer.Name = "uipPropertyContainer";
            this.helpProvider.SetShowHelp( this.uipPropertyContainer, ( (bool)( resources.GetObject( "uipPropertyContainer.ShowHelp" ) ) ) );
            // 
            // uiPagerProps
            // 
            resources.ApplyResources( this.uiPagerProps, "uiPagerProps" );
            this.uiPagerProps.Name = "uiPagerProps";
            this.helpProvider.SetShowHelp( this.uiPagerProps, ( (bool)( resources.GetObject( "uiPagerProps.ShowHelp" ) ) ) );
            this.uiPagerProps.VisualStyleManager = this.visualStyleManager;
            // 
            // chkUseActiveCaption
            // 
            this.chkUseActiveCaption.BackColor = System.Drawing.Color.Transparent;
            this.chkUseActiveCaption.Checked = true;
            this.chkUseActiveCaption.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources( this.chkUseActiveCaption, "chkUseActiveCaption" );
            this.chkUseActiveCaption.Name = "chkUseActiveCaption";
            this.helpProvider.SetShowHelp( this.chkUseActiveCaption, ( (bool)( resources.GetObject( "chkUseActiveCaption.ShowHelp" ) ) ) );
            this.chkUseActiveCaption.UseVisualStyleBackColor = false;
            // 
            // lblCaptionStyle
            // 
            resources.ApplyResources( this.lblCaptionStyle, "lblCaptionStyle" );
            this.lblCaptionStyle.BackColor = System.Drawing.Color.Transparent;
            this.lblCaptionStyle.Name = "lblCaptionStyle";
            this.helpProvider.SetShowHelp( this.lblCaptionStyle, ( (bool)( resources.GetObject( "lblCaptionStyle.ShowHelp" ) ) ) );
            // 
            // cboCaptionStyle
            // 
            this.cboCaptionStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources( this.cboCaptionStyle, "cboCaptionStyle" );
            this.cboCaptionStyle.Name = "cboCaptionStyle";
            this.helpProvider.SetShowHelp( this.cboCaptionStyle, ( (bool)( resources.GetObject( "cboCaptionStyle.ShowHelp" ) ) ) );
            // 
            // chkCloseButton
            // 
            this.chkCloseButton.BackColor = System.Drawing.Color.Transparent;
            this.chkCloseButton.Checked = true;
            this.chkCloseButton.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources( this.chkCloseButton, "chkCloseButton" );
            this.chkCloseButton.Name = "chkCloseButton";
            this.helpProvider.SetShowHelp( this.chkCloseButton, ( (bool)( resources.GetObject( "chkCloseButton.ShowHelp" ) ) ) );
            this.chkCloseButton.UseVisualStyleBackColor = false;
            // 
            // chkUseThemes
            // 
            this.chkUseThemes.BackColor = System.Drawing.Color.Transparent;
            this.chkUseThemes.Checked = true;
            this.chkUseThemes.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources( this.chkUseThemes, "chkUseThemes" );
            this.chkUseThemes.Name = "chkUseThemes";
            this.helpProvider.SetShowHelp( this.chkUseThemes, ( (bool)( resources.GetObject( "chkUseThemes.ShowHelp" ) ) ) );
            this.chkUseThemes.UseVisualStyleBackColor = false;
            // 
            // lblAppearance
            // 
            resources.ApplyResources( this.lblAppearance, "lblAppearance" );
            this.lblAppearance.BackColor = System.Drawing.Color.Transparent;
            this.lblAppearance.Name = "lblAppearance";
            this.helpProvider.SetShowHelp( this.lblAppearance, ( (bool)( resources.GetObject( "lblAppearance.ShowHelp" ) ) ) );
            // 
            // cboAppearance
            // 
            this.cboAppearance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources( this.cboAppearance, "cboAppearance" );
            this.cboAppearance.Name = "cboAppearance";
            this.helpProvider.SetShowHelp( this.cboAppearance, ( (bool)( resources.GetObject( "cboAppearance.ShowHelp" ) ) ) );
            // 
            // cboInnerStyle
            // 
            this.cboInnerStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources( this.cboInnerStyle, "cboInnerStyle" );
            this.cboInnerStyle.Name = "cboInnerStyle";
            this.helpProvider.SetShowHelp( this.cboInnerStyle, ( (bool)( resources.GetObject( "cboInnerStyle.ShowHelp" ) ) ) );
            // 
            // lblInnerStyle
            // 
            resources.ApplyResources( this.lblInnerStyle, "lblInnerStyle" );
            this.lblInnerStyle.BackColor = System.Drawing.Color.Transparent;
            this.lblInnerStyle.Name = "lblInnerStyle";
            this.helpProvider.SetShowHelp( this.lblInnerStyle, ( (bool)( resources.GetObject( "lblInnerStyle.ShowHelp" ) ) ) );
            // 
            // chkAutoHideButton
            // 
            this.chkAutoHideButton.BackColor = System.Drawing.Color.Transparent;
            this.chkAutoHideButton.Checked = true;
            this.chkAutoHideButton.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources( this.chkAutoHideButton, "chkAutoHideButton" );
            this.chkAutoHideButton.Name = "chkAutoHideButton";
            this.helpProvider.SetShowHelp( this.chkAutoHideButton, ( (bool)( resources.GetObject( "chkAutoHideButton.ShowHelp" ) ) ) );
            this.chkAutoHideButton.UseVisualStyleBackColor = false;
            // 
            // lblTabStyle
            // 
            resources.ApplyResources( this.lblTabStyle, "lblTabStyle" );
            this.lblTabStyle.BackColor = System.Drawing.Color.Transparent;
            this.lblTabStyle.Name = "lblTabStyle";
            this.helpProvider.SetShowHelp( this.lblTabStyle, ( (bool)( resources.GetObject( "lblTabStyle.ShowHelp" ) ) ) );
            // 
            // cboTabStyle
            // 
            this.cboTabStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources( this.cboTabStyle, "cboTabStyle" );
            this.cboTabStyle.Name = "cboTabStyle";
            this.helpProvider.SetShowHelp( this.cboTabStyle, ( (bool)( resources.GetObject( "cboTabStyle.ShowHelp" ) ) ) );
            // 
            // uiStatusBar
            // 
            this.helpProvider.SetHelpKeyword( this.uiStatusBar, resources.GetString( "uiStatusBar.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uiStatusBar, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uiStatusBar.HelpNavigator" ) ) ) );
            resources.ApplyResources( this.uiStatusBar, "uiStatusBar" );
            this.uiStatusBar.Name = "uiStatusBar";
            uiStatusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            uiStatusBarPanel1.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel1.Key = "";
            resources.ApplyResources( uiStatusBarPanel1, "uiStatusBarPanel1" );
            uiStatusBarPanel2.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel2.Key = "";
            resources.ApplyResources( uiStatusBarPanel2, "uiStatusBarPanel2" );
            uiStatusBarPanel3.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel3.Key = "";
            resources.ApplyResources( uiStatusBarPanel3, "uiStatusBarPanel3" );
            uiStatusBarPanel4.BorderColor = System.Drawing.Color.Transparent;
            uiStatusBarPanel4.Key = "";
            uiStatusBarPanel4.PanelType = Janus.Windows.UI.StatusBar.StatusBarPanelType.Grip;
            resources.ApplyResources( uiStatusBarPanel4, "uiStatusBarPanel4" );
            this.uiStatusBar.Panels.AddRange( new Janus.Windows.UI.StatusBar.UIStatusBarPanel[] {
            uiStatusBarPanel1,
            uiStatusBarPanel2,
            uiStatusBarPanel3,
            uiStatusBarPanel4} );
            this.helpProvider.SetShowHelp( this.uiStatusBar, ( (bool)( resources.GetObject( "uiStatusBar.ShowHelp" ) ) ) );
            this.uiStatusBar.VisualStyleManager = this.visualStyleManager;
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.BottomRebar = this.BottomRebar1;
            this.uiCommandManager.CommandBars.AddRange( new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiMainMenu,
            this.uiToolbar,
            this.uiCommandBar1,
            this.uiCommandBar2,
            this.uiCommandBar3} );
            this.uiCommandManager.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdProject,
            this.cmdEdit,
            this.cmdView,
            this.cmdEDI,
            this.cmdExtras,
            this.cmdWindow,
            this.cmdHelp,
            this.cmdNew,
            this.cmdOpen,
            this.cmdClose,
            this.cmdSave,
            this.cmdSaveAs,
            this.cmdPrintPreview,
            this.cmdPrint,
            this.cmdProperties,
            this.cmdExit,
            this.cmdUndo,
            this.cmdRedo,
            this.cmdCut,
            this.cmdCopy,
            this.cmdPaste,
            this.cmdBackward,
            this.cmdForeward,
            this.cmdDelete,
            this.cmdFind,
            this.cmdReplace,
            this.cmdED,
            this.cmdCC,
            this.cmdUsers,
            this.cmdLanguage,
            this.cmdGerman,
            this.cmdEnglish,
            this.cmdSpanish,
            this.cmdPortuguese,
            this.cmdChinese,
            this.cmdTurkish,
            this.cmdShowLibrary,
            this.cmdShowProperties,
            this.cmdShowTrace,
            this.cmdContents,
            this.cmdIndex,
            this.cmdSearch,
            this.cmdAbout,
            this.cmdDownload,
            this.cmdUpload,
            this.cmdConnect,
            this.cmdDisconnect,
            this.cmdRememberLayout,
            this.cmdMRUList,
            this.cmdEDView,
            this.cmdHWView,
            this.cmdUnits,
            this.cmdMediums,
            this.cmdColorSettings,
            this.cmdEDReports,
            this.cmdArchives,
            this.cmdCCView,
            this.cmdCCTariffs,
            this.cmdCCScheduler,
            this.cmdCCReports,
            this.cmdBackwardTB,
            this.cmdForwardTB,
            this.cmdRussian,
            this.cmdAdministration,
            this.cmdUM,
            this.cmdReporting,
            this.cmdMediumsUnits,
            this.cmdUpdateUM,
            this.cmdTestDB,
            this.cmdEmptyRDB,
            this.cmdEmptyADB,
            this.cmdServerLog,
            this.cmdRemoveProject,
            this.cmdRuntime,
            this.cmdUpdateArch,
            this.cmdOptions,
            this.cmdDevice,
            this.cmdCompareConfig,
            this.cmdOnlineServices,
            this.cmdDeviceInfo,
            this.cmdShowRuntimeValues,
            this.cmdResetDeviceOnly,
            this.cmdResetDeviceAndInterface,
            this.cmdDisplayResetCounters,
            this.cmdResetMinimums,
            this.cmdResetMaximums,
            this.cmdResetDevicePassword,
            this.cmdClockSettings,
            this.cmdDiagnostics,
            this.cmdInstallUninstallInterfaces,
            this.cmdPGPCSettings,
            this.cmdStoreDevicePassword,
            this.cmdFirmwareUpdate,
            this.cmdSearchDevices,
            this.cmdBootloaderUpdate,
            this.cmdLanguageUpdate,
            this.pconfSearchForDevices,
            this.pconfCmdAbout,
            this.cmdAvailableMenu,
            this.cmdShowFWUpdateDeviceMenu,
            this.cmdShowBootloaderUpdateMenu,
            this.cmdShowFWUpdateModuleMenu} );
            this.uiCommandManager.ContainerControl = this;
            this.uiCommandManager.ContextMenus.AddRange( new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.uiContextMenuNavigation} );
            this.uiCommandManager.Id = new System.Guid( "a954a9b9-f7a5-4b1d-b682-7a2f90c2b978" );
            this.uiCommandManager.ImageList = this.tempImageList;
            this.uiCommandManager.LeftRebar = this.LeftRebar1;
            this.uiCommandManager.RightRebar = this.RightRebar1;
            this.uiCommandManager.ShowAddRemoveButton = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uiCommandManager.ShowCustomizeButton = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            resources.ApplyResources( this.uiCommandManager, "uiCommandManager" );
            this.uiCommandManager.TopRebar = this.TopRebar1;
            this.uiCommandManager.VisualStyleManager = this.visualStyleManager;
            this.uiCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler( this.uiCommandManager_CommandClick );
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources( this.BottomRebar1, "BottomRebar1" );
            this.BottomRebar1.Name = "BottomRebar1";
            this.helpProvider.SetShowHelp( this.BottomRebar1, ( (bool)( resources.GetObject( "BottomRebar1.ShowHelp" ) ) ) );
            // 
            // uiMainMenu
            // 
            this.uiMainMenu.AllowClose = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uiMainMenu.CommandBarType = ( (Janus.Windows.UI.CommandBars.CommandBarType)( Janus.Windows.UI.CommandBars.CommandBarType.MenuBar ) );
            this.uiMainMenu.CommandManager = this.uiCommandManager;
            this.uiMainMenu.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuProject,
            this.cmdMainmenuEdit,
            this.cmdMainmenuView,
            this.cmdMainmenuEDI,
            this.cmdMainmenuWindow,
            this.cmdMainmenuHelp} );
            this.helpProvider.SetHelpKeyword( this.uiMainMenu, resources.GetString( "uiMainMenu.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uiMainMenu, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uiMainMenu.HelpNavigator" ) ) ) );
            this.uiMainMenu.Key = "MainMenu";
            resources.ApplyResources( this.uiMainMenu, "uiMainMenu" );
            this.uiMainMenu.MergeRowOrder = 0;
            this.uiMainMenu.Name = "uiMainMenu";
            this.helpProvider.SetShowHelp( this.uiMainMenu, ( (bool)( resources.GetObject( "uiMainMenu.ShowHelp" ) ) ) );
            // 
            // cmdMainmenuProject
            // 
            this.cmdMainmenuProject.Key = "cmdProject";
            this.cmdMainmenuProject.Name = "cmdMainmenuProject";
            // 
            // cmdMainmenuEdit
            // 
            this.cmdMainmenuEdit.Key = "cmdEdit";
            this.cmdMainmenuEdit.Name = "cmdMainmenuEdit";
            // 
            // cmdMainmenuView
            // 
            this.cmdMainmenuView.Key = "cmdView";
            this.cmdMainmenuView.Name = "cmdMainmenuView";
            // 
            // cmdMainmenuEDI
            // 
            this.cmdMainmenuEDI.Key = "cmdEDI";
            this.cmdMainmenuEDI.Name = "cmdMainmenuEDI";
            // 
            // cmdMainmenuWindow
            // 
            this.cmdMainmenuWindow.Key = "cmdWindow";
            this.cmdMainmenuWindow.Name = "cmdMainmenuWindow";
            // 
            // cmdMainmenuHelp
            // 
            this.cmdMainmenuHelp.Key = "cmdHelp";
            this.cmdMainmenuHelp.Name = "cmdMainmenuHelp";
            // 
            // uiToolbar
            // 
            this.uiToolbar.CommandManager = this.uiCommandManager;
            this.uiToolbar.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdToolbarBackwardTB,
            this.cmdToolbarForwardTB,
            this.cmdToolbarSeparator1,
            this.cmdToolbarNew,
            this.cmdToolbarOpen,
            this.cmdToolbarSave,
            this.cmdToolbarSeparator2,
            this.cmdToolbarPrint,
            this.cmdToolbarPrintPreview,
            this.cmdToolbarSeparator3,
            this.cmdToolbarUndo,
            this.cmdToolbarRedo,
            this.cmdToolbarSeparator4,
            this.cmdToolbarConnect,
            this.cmdToolbarDisconnect,
            this.cmdToolbarDownload,
            this.cmdToolbarRuntime,
            this.cmdToolbarSeparator5,
            this.cmdToolbarContents} );
            this.helpProvider.SetHelpKeyword( this.uiToolbar, resources.GetString( "uiToolbar.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uiToolbar, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uiToolbar.HelpNavigator" ) ) ) );
            this.uiToolbar.Key = "ToolBar";
            resources.ApplyResources( this.uiToolbar, "uiToolbar" );
            this.uiToolbar.MergeRowOrder = 1;
            this.uiToolbar.Name = "uiToolbar";
            this.uiToolbar.ShowAddRemoveButton = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uiToolbar.ShowCustomizeButton = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.helpProvider.SetShowHelp( this.uiToolbar, ( (bool)( resources.GetObject( "uiToolbar.ShowHelp" ) ) ) );
            // 
            // cmdToolbarBackwardTB
            // 
            this.cmdToolbarBackwardTB.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            resources.ApplyResources( this.cmdToolbarBackwardTB, "cmdToolbarBackwardTB" );
            this.cmdToolbarBackwardTB.Key = "cmdBackwardTB";
            this.cmdToolbarBackwardTB.Name = "cmdToolbarBackwardTB";
            // 
            // cmdToolbarForwardTB
            // 
            this.cmdToolbarForwardTB.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            resources.ApplyResources( this.cmdToolbarForwardTB, "cmdToolbarForwardTB" );
            this.cmdToolbarForwardTB.Key = "cmdForwardTB";
            this.cmdToolbarForwardTB.Name = "cmdToolbarForwardTB";
            // 
            // cmdToolbarSeparator1
            // 
            this.cmdToolbarSeparator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdToolbarSeparator1.Key = "Separator";
            this.cmdToolbarSeparator1.Name = "cmdToolbarSeparator1";
            // 
            // cmdToolbarNew
            // 
            this.cmdToolbarNew.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarNew.Key = "cmdNew";
            this.cmdToolbarNew.Name = "cmdToolbarNew";
            // 
            // cmdToolbarOpen
            // 
            this.cmdToolbarOpen.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarOpen.Key = "cmdOpen";
            this.cmdToolbarOpen.Name = "cmdToolbarOpen";
            // 
            // cmdToolbarSave
            // 
            this.cmdToolbarSave.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarSave.Key = "cmdSave";
            this.cmdToolbarSave.Name = "cmdToolbarSave";
            // 
            // cmdToolbarSeparator2
            // 
            this.cmdToolbarSeparator2.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdToolbarSeparator2.Key = "Separator";
            this.cmdToolbarSeparator2.Name = "cmdToolbarSeparator2";
            // 
            // cmdToolbarPrint
            // 
            this.cmdToolbarPrint.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarPrint.Key = "cmdPrint";
            this.cmdToolbarPrint.Name = "cmdToolbarPrint";
            // 
            // cmdToolbarPrintPreview
            // 
            this.cmdToolbarPrintPreview.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarPrintPreview.Key = "cmdPrintPreview";
            this.cmdToolbarPrintPreview.Name = "cmdToolbarPrintPreview";
            // 
            // cmdToolbarSeparator3
            // 
            this.cmdToolbarSeparator3.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdToolbarSeparator3.Key = "Separator";
            this.cmdToolbarSeparator3.Name = "cmdToolbarSeparator3";
            // 
            // cmdToolbarUndo
            // 
            this.cmdToolbarUndo.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarUndo.Key = "cmdUndo";
            this.cmdToolbarUndo.Name = "cmdToolbarUndo";
            // 
            // cmdToolbarRedo
            // 
            this.cmdToolbarRedo.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarRedo.Key = "cmdRedo";
            this.cmdToolbarRedo.Name = "cmdToolbarRedo";
            // 
            // cmdToolbarSeparator4
            // 
            this.cmdToolbarSeparator4.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdToolbarSeparator4.Key = "Separator";
            this.cmdToolbarSeparator4.Name = "cmdToolbarSeparator4";
            // 
            // cmdToolbarConnect
            // 
            this.cmdToolbarConnect.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarConnect.Key = "cmdConnect";
            this.cmdToolbarConnect.Name = "cmdToolbarConnect";
            // 
            // cmdToolbarDisconnect
            // 
            this.cmdToolbarDisconnect.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarDisconnect.Key = "cmdDisconnect";
            this.cmdToolbarDisconnect.Name = "cmdToolbarDisconnect";
            // 
            // cmdToolbarDownload
            // 
            this.cmdToolbarDownload.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarDownload.Key = "cmdDownload";
            this.cmdToolbarDownload.Name = "cmdToolbarDownload";
            // 
            // cmdToolbarRuntime
            // 
            this.cmdToolbarRuntime.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarRuntime.Key = "cmdRuntime";
            this.cmdToolbarRuntime.Name = "cmdToolbarRuntime";
            // 
            // cmdToolbarSeparator5
            // 
            this.cmdToolbarSeparator5.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdToolbarSeparator5.Key = "Separator";
            this.cmdToolbarSeparator5.Name = "cmdToolbarSeparator5";
            // 
            // cmdToolbarContents
            // 
            this.cmdToolbarContents.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.cmdToolbarContents.Key = "cmdContents";
            this.cmdToolbarContents.Name = "cmdToolbarContents";
            // 
            // uiCommandBar1
            // 
            this.uiCommandBar1.AllowClose = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uiCommandBar1.CommandManager = this.uiCommandManager;
            this.helpProvider.SetHelpKeyword( this.uiCommandBar1, resources.GetString( "uiCommandBar1.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.uiCommandBar1, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "uiCommandBar1.HelpNavigator" ) ) ) );
            this.uiCommandBar1.Key = "ToolBarContainer";
            resources.ApplyResources( this.uiCommandBar1, "uiCommandBar1" );
            this.uiCommandBar1.Name = "uiCommandBar1";
            this.uiCommandBar1.ShowAddRemoveButton = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.uiCommandBar1.ShowCustomizeButton = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.helpProvider.SetShowHelp( this.uiCommandBar1, ( (bool)( resources.GetObject( "uiCommandBar1.ShowHelp" ) ) ) );
            // 
            // uiCommandBar2
            // 
            this.uiCommandBar2.CommandBarType = ( (Janus.Windows.UI.CommandBars.CommandBarType)( Janus.Windows.UI.CommandBars.CommandBarType.MenuBar ) );
            this.uiCommandBar2.CommandManager = this.uiCommandManager;
            this.uiCommandBar2.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdProject1,
            this.cmdEdit1,
            this.cmdDevice1,
            this.cmdOptions1,
            this.cmdWindow1,
            this.cmdHelp1} );
            this.uiCommandBar2.Key = "PconfMainMenu";
            resources.ApplyResources( this.uiCommandBar2, "uiCommandBar2" );
            this.uiCommandBar2.Name = "uiCommandBar2";
            this.helpProvider.SetShowHelp( this.uiCommandBar2, ( (bool)( resources.GetObject( "uiCommandBar2.ShowHelp" ) ) ) );
            // 
            // cmdProject1
            // 
            this.cmdProject1.Key = "cmdProject";
            this.cmdProject1.Name = "cmdProject1";
            // 
            // cmdEdit1
            // 
            this.cmdEdit1.Key = "cmdEdit";
            this.cmdEdit1.Name = "cmdEdit1";
            // 
            // cmdDevice1
            // 
            this.cmdDevice1.Key = "cmdDevice";
            this.cmdDevice1.Name = "cmdDevice1";
            // 
            // cmdOptions1
            // 
            this.cmdOptions1.Key = "cmdOptions";
            this.cmdOptions1.Name = "cmdOptions1";
            // 
            // cmdWindow1
            // 
            this.cmdWindow1.Key = "cmdWindow";
            this.cmdWindow1.Name = "cmdWindow1";
            // 
            // cmdHelp1
            // 
            this.cmdHelp1.Key = "cmdHelp";
            this.cmdHelp1.Name = "cmdHelp1";
            // 
            // uiCommandBar3
            // 
            this.uiCommandBar3.CommandManager = this.uiCommandManager;
            this.uiCommandBar3.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdBackward1,
            this.cmdForeward1,
            this.Separator13,
            this.cmdNew1,
            this.cmdOpen1,
            this.cmdSave1,
            this.Separator14,
            this.cmdPrint1,
            this.cmdPrintPreview1,
            this.Separator15,
            this.cmdUndo1,
            this.cmdRedo1} );
            this.uiCommandBar3.CommandsStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.Image );
            this.uiCommandBar3.Key = "PconfToolBar";
            resources.ApplyResources( this.uiCommandBar3, "uiCommandBar3" );
            this.uiCommandBar3.Name = "uiCommandBar3";
            this.helpProvider.SetShowHelp( this.uiCommandBar3, ( (bool)( resources.GetObject( "uiCommandBar3.ShowHelp" ) ) ) );
            // 
            // cmdBackward1
            // 
            this.cmdBackward1.Key = "cmdBackward";
            this.cmdBackward1.Name = "cmdBackward1";
            // 
            // cmdForeward1
            // 
            this.cmdForeward1.Key = "cmdForeward";
            this.cmdForeward1.Name = "cmdForeward1";
            // 
            // Separator13
            // 
            this.Separator13.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator13.Key = "Separator";
            this.Separator13.Name = "Separator13";
            // 
            // cmdNew1
            // 
            this.cmdNew1.Key = "cmdNew";
            this.cmdNew1.Name = "cmdNew1";
            // 
            // cmdOpen1
            // 
            this.cmdOpen1.Key = "cmdOpen";
            this.cmdOpen1.Name = "cmdOpen1";
            // 
            // cmdSave1
            // 
            this.cmdSave1.Key = "cmdSave";
            this.cmdSave1.Name = "cmdSave1";
            // 
            // Separator14
            // 
            this.Separator14.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator14.Key = "Separator";
            this.Separator14.Name = "Separator14";
            // 
            // cmdPrint1
            // 
            this.cmdPrint1.Key = "cmdPrint";
            this.cmdPrint1.Name = "cmdPrint1";
            // 
            // cmdPrintPreview1
            // 
            this.cmdPrintPreview1.Key = "cmdPrintPreview";
            this.cmdPrintPreview1.Name = "cmdPrintPreview1";
            // 
            // Separator15
            // 
            this.Separator15.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator15.Key = "Separator";
            this.Separator15.Name = "Separator15";
            // 
            // cmdUndo1
            // 
            this.cmdUndo1.Key = "cmdUndo";
            this.cmdUndo1.Name = "cmdUndo1";
            // 
            // cmdRedo1
            // 
            this.cmdRedo1.Key = "cmdRedo";
            this.cmdRedo1.Name = "cmdRedo1";
            // 
            // cmdProject
            // 
            resources.ApplyResources( this.cmdProject, "cmdProject" );
            this.cmdProject.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuNew,
            this.cmdMainmenuOpen,
            this.cmdMainmenuClose,
            this.cmdMRUList1,
            this.cmdMainmenuProjectSeparator1,
            this.cmdMainmenuSave,
            this.cmdMainmenuSaveAs,
            this.cmdMainmenuProjectSeparator2,
            this.cmdMainmenuPrintPreview,
            this.cmdMainmenuPrint,
            this.cmdMainmenuProjectSeparator3,
            this.pconfSearchForDevices1,
            this.Separator5,
            this.cmdMainmenuExit} );
            this.cmdProject.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.TextImage );
            this.cmdProject.Key = "cmdProject";
            this.cmdProject.Name = "cmdProject";
            // 
            // cmdMainmenuNew
            // 
            this.cmdMainmenuNew.Key = "cmdNew";
            this.cmdMainmenuNew.Name = "cmdMainmenuNew";
            // 
            // cmdMainmenuOpen
            // 
            this.cmdMainmenuOpen.Key = "cmdOpen";
            this.cmdMainmenuOpen.Name = "cmdMainmenuOpen";
            // 
            // cmdMainmenuClose
            // 
            this.cmdMainmenuClose.Key = "cmdClose";
            this.cmdMainmenuClose.Name = "cmdMainmenuClose";
            // 
            // cmdMRUList1
            // 
            this.cmdMRUList1.Key = "cmdMRUList";
            this.cmdMRUList1.Name = "cmdMRUList1";
            // 
            // cmdMainmenuProjectSeparator1
            // 
            this.cmdMainmenuProjectSeparator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuProjectSeparator1.Key = "Separator";
            this.cmdMainmenuProjectSeparator1.Name = "cmdMainmenuProjectSeparator1";
            // 
            // cmdMainmenuSave
            // 
            this.cmdMainmenuSave.Key = "cmdSave";
            this.cmdMainmenuSave.Name = "cmdMainmenuSave";
            // 
            // cmdMainmenuSaveAs
            // 
            this.cmdMainmenuSaveAs.Key = "cmdSaveAs";
            this.cmdMainmenuSaveAs.Name = "cmdMainmenuSaveAs";
            // 
            // cmdMainmenuProjectSeparator2
            // 
            this.cmdMainmenuProjectSeparator2.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuProjectSeparator2.Key = "Separator";
            this.cmdMainmenuProjectSeparator2.Name = "cmdMainmenuProjectSeparator2";
            // 
            // cmdMainmenuPrintPreview
            // 
            this.cmdMainmenuPrintPreview.Key = "cmdPrintPreview";
            this.cmdMainmenuPrintPreview.Name = "cmdMainmenuPrintPreview";
            // 
            // cmdMainmenuPrint
            // 
            this.cmdMainmenuPrint.Key = "cmdPrint";
            this.cmdMainmenuPrint.Name = "cmdMainmenuPrint";
            // 
            // cmdMainmenuProjectSeparator3
            // 
            this.cmdMainmenuProjectSeparator3.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuProjectSeparator3.Key = "Separator";
            this.cmdMainmenuProjectSeparator3.Name = "cmdMainmenuProjectSeparator3";
            // 
            // pconfSearchForDevices1
            // 
            this.pconfSearchForDevices1.Key = "pconfSearchForDevices";
            this.pconfSearchForDevices1.Name = "pconfSearchForDevices1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator5.Key = "Separator";
            this.Separator5.Name = "Separator5";
            // 
            // cmdMainmenuExit
            // 
            this.cmdMainmenuExit.Key = "cmdExit";
            this.cmdMainmenuExit.Name = "cmdMainmenuExit";
            // 
            // cmdEdit
            // 
            resources.ApplyResources( this.cmdEdit, "cmdEdit" );
            this.cmdEdit.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuUndo,
            this.cmdMainmenuRedo,
            this.cmdMainmenuEditSeparator1} );
            this.cmdEdit.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.TextImage );
            this.cmdEdit.Key = "cmdEdit";
            this.cmdEdit.Name = "cmdEdit";
            // 
            // cmdMainmenuUndo
            // 
            this.cmdMainmenuUndo.Key = "cmdUndo";
            this.cmdMainmenuUndo.Name = "cmdMainmenuUndo";
            // 
            // cmdMainmenuRedo
            // 
            this.cmdMainmenuRedo.Key = "cmdRedo";
            this.cmdMainmenuRedo.Name = "cmdMainmenuRedo";
            // 
            // cmdMainmenuEditSeparator1
            // 
            this.cmdMainmenuEditSeparator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuEditSeparator1.Key = "Separator";
            this.cmdMainmenuEditSeparator1.Name = "cmdMainmenuEditSeparator1";
            // 
            // cmdView
            // 
            resources.ApplyResources( this.cmdView, "cmdView" );
            this.cmdView.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuBackward,
            this.cmdMainmenuForeward,
            this.cmdMainmenuViewSeparator1,
            this.cmdMainmenuED,
            this.cmdMainmenuCC,
            this.cmdMainmenuReporting,
            this.cmdMainmenuAdministration,
            this.cmdMainmenuViewSeparator2,
            this.cmdMainmenuLanguage} );
            this.cmdView.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.TextImage );
            this.cmdView.Key = "cmdView";
            this.cmdView.Name = "cmdView";
            // 
            // cmdMainmenuBackward
            // 
            this.cmdMainmenuBackward.Key = "cmdBackward";
            this.cmdMainmenuBackward.Name = "cmdMainmenuBackward";
            // 
            // cmdMainmenuForeward
            // 
            this.cmdMainmenuForeward.Key = "cmdForeward";
            this.cmdMainmenuForeward.Name = "cmdMainmenuForeward";
            // 
            // cmdMainmenuViewSeparator1
            // 
            this.cmdMainmenuViewSeparator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuViewSeparator1.Key = "Separator";
            this.cmdMainmenuViewSeparator1.Name = "cmdMainmenuViewSeparator1";
            // 
            // cmdMainmenuED
            // 
            this.cmdMainmenuED.Key = "cmdED";
            this.cmdMainmenuED.Name = "cmdMainmenuED";
            // 
            // cmdMainmenuCC
            // 
            this.cmdMainmenuCC.Key = "cmdCC";
            this.cmdMainmenuCC.Name = "cmdMainmenuCC";
            // 
            // cmdMainmenuReporting
            // 
            this.cmdMainmenuReporting.Key = "cmdReporting";
            this.cmdMainmenuReporting.Name = "cmdMainmenuReporting";
            // 
            // cmdMainmenuAdministration
            // 
            this.cmdMainmenuAdministration.Key = "cmdAdministration";
            this.cmdMainmenuAdministration.Name = "cmdMainmenuAdministration";
            // 
            // cmdMainmenuViewSeparator2
            // 
            this.cmdMainmenuViewSeparator2.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuViewSeparator2.Key = "Separator";
            this.cmdMainmenuViewSeparator2.Name = "cmdMainmenuViewSeparator2";
            // 
            // cmdMainmenuLanguage
            // 
            this.cmdMainmenuLanguage.Key = "cmdLanguage";
            this.cmdMainmenuLanguage.Name = "cmdMainmenuLanguage";
            // 
            // cmdEDI
            // 
            this.cmdEDI.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuConnect,
            this.cmdMainmenuDisconnect,
            this.cmdMainmenuEDISeparator1,
            this.cmdMainmenuUpload,
            this.cmdMainmenuDownload,
            this.Separator1,
            this.cmdMainmenuRuntime,
            this.Separator3,
            this.cmdMainmenuUpdateUM,
            this.cmdMainmenuUpdateArch,
            this.Separator2,
            this.cmdMainmenuRemoveProject,
            this.cmdMainmenuEmptyRDB,
            this.cmdMainmenuEmptyADB,
            this.Separator4,
            this.cmdMainmenuServerLog} );
            this.cmdEDI.Key = "cmdEDI";
            this.cmdEDI.Name = "cmdEDI";
            resources.ApplyResources( this.cmdEDI, "cmdEDI" );
            // 
            // cmdMainmenuConnect
            // 
            this.cmdMainmenuConnect.Key = "cmdConnect";
            this.cmdMainmenuConnect.Name = "cmdMainmenuConnect";
            // 
            // cmdMainmenuDisconnect
            // 
            this.cmdMainmenuDisconnect.Key = "cmdDisconnect";
            this.cmdMainmenuDisconnect.Name = "cmdMainmenuDisconnect";
            // 
            // cmdMainmenuEDISeparator1
            // 
            this.cmdMainmenuEDISeparator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuEDISeparator1.Key = "Separator";
            this.cmdMainmenuEDISeparator1.Name = "cmdMainmenuEDISeparator1";
            // 
            // cmdMainmenuUpload
            // 
            this.cmdMainmenuUpload.Key = "cmdUpload";
            this.cmdMainmenuUpload.Name = "cmdMainmenuUpload";
            // 
            // cmdMainmenuDownload
            // 
            this.cmdMainmenuDownload.Key = "cmdDownload";
            this.cmdMainmenuDownload.Name = "cmdMainmenuDownload";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // cmdMainmenuRuntime
            // 
            this.cmdMainmenuRuntime.Key = "cmdRuntime";
            this.cmdMainmenuRuntime.Name = "cmdMainmenuRuntime";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // cmdMainmenuUpdateUM
            // 
            this.cmdMainmenuUpdateUM.Key = "cmdUpdateUM";
            this.cmdMainmenuUpdateUM.Name = "cmdMainmenuUpdateUM";
            // 
            // cmdMainmenuUpdateArch
            // 
            this.cmdMainmenuUpdateArch.Key = "cmdUpdateArch";
            this.cmdMainmenuUpdateArch.Name = "cmdMainmenuUpdateArch";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // cmdMainmenuRemoveProject
            // 
            this.cmdMainmenuRemoveProject.Key = "cmdRemoveProject";
            this.cmdMainmenuRemoveProject.Name = "cmdMainmenuRemoveProject";
            // 
            // cmdMainmenuEmptyRDB
            // 
            this.cmdMainmenuEmptyRDB.Key = "cmdEmptyRDB";
            this.cmdMainmenuEmptyRDB.Name = "cmdMainmenuEmptyRDB";
            // 
            // cmdMainmenuEmptyADB
            // 
            this.cmdMainmenuEmptyADB.Key = "cmdEmptyADB";
            this.cmdMainmenuEmptyADB.Name = "cmdMainmenuEmptyADB";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator4.Key = "Separator";
            this.Separator4.Name = "Separator4";
            // 
            // cmdMainmenuServerLog
            // 
            this.cmdMainmenuServerLog.Key = "cmdServerLog";
            this.cmdMainmenuServerLog.Name = "cmdMainmenuServerLog";
            // 
            // cmdExtras
            // 
            resources.ApplyResources( this.cmdExtras, "cmdExtras" );
            this.cmdExtras.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.TextImage );
            this.cmdExtras.Key = "cmdExtras";
            this.cmdExtras.Name = "cmdExtras";
            // 
            // cmdWindow
            // 
            resources.ApplyResources( this.cmdWindow, "cmdWindow" );
            this.cmdWindow.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuShowLibrary,
            this.cmdMainmenuShowProperties,
            this.cmdMainmenuShowTrace,
            this.cmdMainmenuWindowSeparator1,
            this.cmdMainmenuRememberLayout} );
            this.cmdWindow.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.TextImage );
            this.cmdWindow.Key = "cmdWindow";
            this.cmdWindow.Name = "cmdWindow";
            // 
            // cmdMainmenuShowLibrary
            // 
            this.cmdMainmenuShowLibrary.Key = "cmdShowLibrary";
            this.cmdMainmenuShowLibrary.Name = "cmdMainmenuShowLibrary";
            // 
            // cmdMainmenuShowProperties
            // 
            this.cmdMainmenuShowProperties.Key = "cmdShowProperties";
            this.cmdMainmenuShowProperties.Name = "cmdMainmenuShowProperties";
            // 
            // cmdMainmenuShowTrace
            // 
            this.cmdMainmenuShowTrace.Key = "cmdShowTrace";
            this.cmdMainmenuShowTrace.Name = "cmdMainmenuShowTrace";
            // 
            // cmdMainmenuWindowSeparator1
            // 
            this.cmdMainmenuWindowSeparator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuWindowSeparator1.Key = "Separator";
            this.cmdMainmenuWindowSeparator1.Name = "cmdMainmenuWindowSeparator1";
            // 
            // cmdMainmenuRememberLayout
            // 
            this.cmdMainmenuRememberLayout.Key = "cmdRememberLayout";
            this.cmdMainmenuRememberLayout.Name = "cmdMainmenuRememberLayout";
            // 
            // cmdHelp
            // 
            resources.ApplyResources( this.cmdHelp, "cmdHelp" );
            this.cmdHelp.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuContents,
            this.cmdMainmenuIndex,
            this.cmdMainmenuSearch,
            this.cmdMainmenuHelpSeparator1,
            this.cmdMainmenuAbout,
            this.pconfCmdAbout1} );
            this.cmdHelp.CommandStyle = ( Janus.Windows.UI.CommandBars.CommandStyle.TextImage );
            this.cmdHelp.Key = "cmdHelp";
            this.cmdHelp.Name = "cmdHelp";
            // 
            // cmdMainmenuContents
            // 
            this.cmdMainmenuContents.Key = "cmdContents";
            this.cmdMainmenuContents.Name = "cmdMainmenuContents";
            // 
            // cmdMainmenuIndex
            // 
            this.cmdMainmenuIndex.Key = "cmdIndex";
            this.cmdMainmenuIndex.Name = "cmdMainmenuIndex";
            // 
            // cmdMainmenuSearch
            // 
            this.cmdMainmenuSearch.Key = "cmdSearch";
            this.cmdMainmenuSearch.Name = "cmdMainmenuSearch";
            // 
            // cmdMainmenuHelpSeparator1
            // 
            this.cmdMainmenuHelpSeparator1.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.cmdMainmenuHelpSeparator1.Key = "Separator";
            resources.ApplyResources( this.cmdMainmenuHelpSeparator1, "cmdMainmenuHelpSeparator1" );
            this.cmdMainmenuHelpSeparator1.Name = "cmdMainmenuHelpSeparator1";
            // 
            // cmdMainmenuAbout
            // 
            this.cmdMainmenuAbout.Key = "cmdAbout";
            this.cmdMainmenuAbout.Name = "cmdMainmenuAbout";
            // 
            // pconfCmdAbout1
            // 
            this.pconfCmdAbout1.Key = "pconfCmdAbout";
            this.pconfCmdAbout1.Name = "pconfCmdAbout1";
            // 
            // cmdNew
            // 
            resources.ApplyResources( this.cmdNew, "cmdNew" );
            this.cmdNew.Key = "cmdNew";
            this.cmdNew.Name = "cmdNew";
            // 
            // cmdOpen
            // 
            resources.ApplyResources( this.cmdOpen, "cmdOpen" );
            this.cmdOpen.Key = "cmdOpen";
            this.cmdOpen.Name = "cmdOpen";
            // 
            // cmdClose
            // 
            resources.ApplyResources( this.cmdClose, "cmdClose" );
            this.cmdClose.Key = "cmdClose";
            this.cmdClose.Name = "cmdClose";
            // 
            // cmdSave
            // 
            resources.ApplyResources( this.cmdSave, "cmdSave" );
            this.cmdSave.Key = "cmdSave";
            this.cmdSave.Name = "cmdSave";
            // 
            // cmdSaveAs
            // 
            resources.ApplyResources( this.cmdSaveAs, "cmdSaveAs" );
            this.cmdSaveAs.Key = "cmdSaveAs";
            this.cmdSaveAs.Name = "cmdSaveAs";
            // 
            // cmdPrintPreview
            // 
            resources.ApplyResources( this.cmdPrintPreview, "cmdPrintPreview" );
            this.cmdPrintPreview.Key = "cmdPrintPreview";
            this.cmdPrintPreview.Name = "cmdPrintPreview";
            // 
            // cmdPrint
            // 
            resources.ApplyResources( this.cmdPrint, "cmdPrint" );
            this.cmdPrint.Key = "cmdPrint";
            this.cmdPrint.Name = "cmdPrint";
            // 
            // cmdProperties
            // 
            resources.ApplyResources( this.cmdProperties, "cmdProperties" );
            this.cmdProperties.Key = "cmdProperties";
            this.cmdProperties.Name = "cmdProperties";
            // 
            // cmdExit
            // 
            resources.ApplyResources( this.cmdExit, "cmdExit" );
            this.cmdExit.Key = "cmdExit";
            this.cmdExit.Name = "cmdExit";
            // 
            // cmdUndo
            // 
            resources.ApplyResources( this.cmdUndo, "cmdUndo" );
            this.cmdUndo.Key = "cmdUndo";
            this.cmdUndo.Name = "cmdUndo";
            // 
            // cmdRedo
            // 
            resources.ApplyResources( this.cmdRedo, "cmdRedo" );
            this.cmdRedo.Key = "cmdRedo";
            this.cmdRedo.Name = "cmdRedo";
            // 
            // cmdCut
            // 
            this.cmdCut.Alignment = ( Janus.Windows.UI.CommandBars.CommandAlignment.Far );
            resources.ApplyResources( this.cmdCut, "cmdCut" );
            this.cmdCut.Key = "cmdCut";
            this.cmdCut.Name = "cmdCut";
            // 
            // cmdCopy
            // 
            resources.ApplyResources( this.cmdCopy, "cmdCopy" );
            this.cmdCopy.Key = "cmdCopy";
            this.cmdCopy.Name = "cmdCopy";
            // 
            // cmdPaste
            // 
            resources.ApplyResources( this.cmdPaste, "cmdPaste" );
            this.cmdPaste.Key = "cmdPaste";
            this.cmdPaste.Name = "cmdPaste";
            // 
            // cmdBackward
            // 
            resources.ApplyResources( this.cmdBackward, "cmdBackward" );
            this.cmdBackward.Key = "cmdBackward";
            this.cmdBackward.Name = "cmdBackward";
            // 
            // cmdForeward
            // 
            resources.ApplyResources( this.cmdForeward, "cmdForeward" );
            this.cmdForeward.Key = "cmdForeward";
            this.cmdForeward.Name = "cmdForeward";
            // 
            // cmdDelete
            // 
            resources.ApplyResources( this.cmdDelete, "cmdDelete" );
            this.cmdDelete.Key = "cmdDelete";
            this.cmdDelete.Name = "cmdDelete";
            // 
            // cmdFind
            // 
            resources.ApplyResources( this.cmdFind, "cmdFind" );
            this.cmdFind.Key = "cmdFind";
            this.cmdFind.Name = "cmdFind";
            // 
            // cmdReplace
            // 
            resources.ApplyResources( this.cmdReplace, "cmdReplace" );
            this.cmdReplace.Key = "cmdReplace";
            this.cmdReplace.Name = "cmdReplace";
            // 
            // cmdED
            // 
            resources.ApplyResources( this.cmdED, "cmdED" );
            this.cmdED.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuEDView,
            this.cmdMainmenuHWView,
            this.cmdMediumsUnits1,
            this.cmdMainmenuColorSettings} );
            this.cmdED.Key = "cmdED";
            this.cmdED.Name = "cmdED";
            this.cmdED.TextAlignment = ( Janus.Windows.UI.CommandBars.ContentAlignment.MiddleCenter );
            // 
            // cmdMainmenuEDView
            // 
            this.cmdMainmenuEDView.Key = "cmdEDView";
            this.cmdMainmenuEDView.Name = "cmdMainmenuEDView";
            // 
            // cmdMainmenuHWView
            // 
            this.cmdMainmenuHWView.Key = "cmdHWView";
            this.cmdMainmenuHWView.Name = "cmdMainmenuHWView";
            // 
            // cmdMediumsUnits1
            // 
            this.cmdMediumsUnits1.Key = "cmdMediumsUnits";
            this.cmdMediumsUnits1.Name = "cmdMediumsUnits1";
            // 
            // cmdMainmenuColorSettings
            // 
            this.cmdMainmenuColorSettings.Alignment = ( Janus.Windows.UI.CommandBars.CommandAlignment.Far );
            this.cmdMainmenuColorSettings.Key = "cmdColorSettings";
            this.cmdMainmenuColorSettings.Name = "cmdMainmenuColorSettings";
            // 
            // cmdCC
            // 
            resources.ApplyResources( this.cmdCC, "cmdCC" );
            this.cmdCC.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuCCView,
            this.cmdMainmenuCCTariffs,
            this.cmdMainmenuCCScheduler} );
            this.cmdCC.Key = "cmdCC";
            this.cmdCC.Name = "cmdCC";
            // 
            // cmdMainmenuCCView
            // 
            this.cmdMainmenuCCView.Key = "cmdCCView";
            this.cmdMainmenuCCView.Name = "cmdMainmenuCCView";
            // 
            // cmdMainmenuCCTariffs
            // 
            this.cmdMainmenuCCTariffs.Key = "cmdCCTariffs";
            this.cmdMainmenuCCTariffs.Name = "cmdMainmenuCCTariffs";
            // 
            // cmdMainmenuCCScheduler
            // 
            this.cmdMainmenuCCScheduler.Key = "cmdCCScheduler";
            this.cmdMainmenuCCScheduler.Name = "cmdMainmenuCCScheduler";
            this.cmdMainmenuCCScheduler.Visible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            // 
            // cmdUsers
            // 
            resources.ApplyResources( this.cmdUsers, "cmdUsers" );
            this.cmdUsers.Key = "cmdUsers";
            this.cmdUsers.Name = "cmdUsers";
            // 
            // cmdLanguage
            // 
            resources.ApplyResources( this.cmdLanguage, "cmdLanguage" );
            this.cmdLanguage.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuGerman,
            this.cmdMainmenuEnglish} );
            this.cmdLanguage.Key = "cmdLanguage";
            this.cmdLanguage.Name = "cmdLanguage";
            // 
            // cmdMainmenuGerman
            // 
            this.cmdMainmenuGerman.Key = "cmdGerman";
            this.cmdMainmenuGerman.Name = "cmdMainmenuGerman";
            // 
            // cmdMainmenuEnglish
            // 
            this.cmdMainmenuEnglish.Key = "cmdEnglish";
            this.cmdMainmenuEnglish.Name = "cmdMainmenuEnglish";
            // 
            // cmdGerman
            // 
            resources.ApplyResources( this.cmdGerman, "cmdGerman" );
            this.cmdGerman.Key = "cmdGerman";
            this.cmdGerman.Name = "cmdGerman";
            // 
            // cmdEnglish
            // 
            resources.ApplyResources( this.cmdEnglish, "cmdEnglish" );
            this.cmdEnglish.Checked = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.cmdEnglish.Key = "cmdEnglish";
            this.cmdEnglish.Name = "cmdEnglish";
            // 
            // cmdSpanish
            // 
            resources.ApplyResources( this.cmdSpanish, "cmdSpanish" );
            this.cmdSpanish.Key = "cmdSpanish";
            this.cmdSpanish.Name = "cmdSpanish";
            // 
            // cmdPortuguese
            // 
            resources.ApplyResources( this.cmdPortuguese, "cmdPortuguese" );
            this.cmdPortuguese.Key = "cmdPortuguese";
            this.cmdPortuguese.Name = "cmdPortuguese";
            // 
            // cmdChinese
            // 
            resources.ApplyResources( this.cmdChinese, "cmdChinese" );
            this.cmdChinese.Key = "cmdChinese";
            this.cmdChinese.Name = "cmdChinese";
            // 
            // cmdTurkish
            // 
            resources.ApplyResources( this.cmdTurkish, "cmdTurkish" );
            this.cmdTurkish.Key = "cmdTurkish";
            this.cmdTurkish.Name = "cmdTurkish";
            // 
            // cmdShowLibrary
            // 
            resources.ApplyResources( this.cmdShowLibrary, "cmdShowLibrary" );
            this.cmdShowLibrary.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdShowLibrary.IsEditableControl = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.True ) );
            this.cmdShowLibrary.Key = "cmdShowLibrary";
            this.cmdShowLibrary.Name = "cmdShowLibrary";
            // 
            // cmdShowProperties
            // 
            resources.ApplyResources( this.cmdShowProperties, "cmdShowProperties" );
            this.cmdShowProperties.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdShowProperties.IsEditableControl = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.True ) );
            this.cmdShowProperties.Key = "cmdShowProperties";
            this.cmdShowProperties.Name = "cmdShowProperties";
            // 
            // cmdShowTrace
            // 
            resources.ApplyResources( this.cmdShowTrace, "cmdShowTrace" );
            this.cmdShowTrace.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdShowTrace.Key = "cmdShowTrace";
            this.cmdShowTrace.Name = "cmdShowTrace";
            // 
            // cmdContents
            // 
            resources.ApplyResources( this.cmdContents, "cmdContents" );
            this.cmdContents.Key = "cmdContents";
            this.cmdContents.Name = "cmdContents";
            // 
            // cmdIndex
            // 
            resources.ApplyResources( this.cmdIndex, "cmdIndex" );
            this.cmdIndex.Key = "cmdIndex";
            this.cmdIndex.Name = "cmdIndex";
            // 
            // cmdSearch
            // 
            resources.ApplyResources( this.cmdSearch, "cmdSearch" );
            this.cmdSearch.Key = "cmdSearch";
            this.cmdSearch.Name = "cmdSearch";
            // 
            // cmdAbout
            // 
            resources.ApplyResources( this.cmdAbout, "cmdAbout" );
            this.cmdAbout.Key = "cmdAbout";
            this.cmdAbout.Name = "cmdAbout";
            // 
            // cmdDownload
            // 
            resources.ApplyResources( this.cmdDownload, "cmdDownload" );
            this.cmdDownload.Key = "cmdDownload";
            this.cmdDownload.Name = "cmdDownload";
            // 
            // cmdUpload
            // 
            resources.ApplyResources( this.cmdUpload, "cmdUpload" );
            this.cmdUpload.Key = "cmdUpload";
            this.cmdUpload.Name = "cmdUpload";
            // 
            // cmdConnect
            // 
            resources.ApplyResources( this.cmdConnect, "cmdConnect" );
            this.cmdConnect.Key = "cmdConnect";
            this.cmdConnect.Name = "cmdConnect";
            // 
            // cmdDisconnect
            // 
            resources.ApplyResources( this.cmdDisconnect, "cmdDisconnect" );
            this.cmdDisconnect.Key = "cmdDisconnect";
            this.cmdDisconnect.Name = "cmdDisconnect";
            // 
            // cmdRememberLayout
            // 
            this.cmdRememberLayout.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdRememberLayout.Key = "cmdRememberLayout";
            this.cmdRememberLayout.Name = "cmdRememberLayout";
            resources.ApplyResources( this.cmdRememberLayout, "cmdRememberLayout" );
            // 
            // cmdMRUList
            // 
            this.cmdMRUList.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.MDIMenu );
            this.cmdMRUList.Key = "cmdMRUList";
            this.cmdMRUList.Name = "cmdMRUList";
            resources.ApplyResources( this.cmdMRUList, "cmdMRUList" );
            // 
            // cmdEDView
            // 
            resources.ApplyResources( this.cmdEDView, "cmdEDView" );
            this.cmdEDView.Key = "cmdEDView";
            this.cmdEDView.Name = "cmdEDView";
            // 
            // cmdHWView
            // 
            resources.ApplyResources( this.cmdHWView, "cmdHWView" );
            this.cmdHWView.Key = "cmdHWView";
            this.cmdHWView.Name = "cmdHWView";
            // 
            // cmdUnits
            // 
            resources.ApplyResources( this.cmdUnits, "cmdUnits" );
            this.cmdUnits.Key = "cmdUnits";
            this.cmdUnits.Name = "cmdUnits";
            // 
            // cmdMediums
            // 
            resources.ApplyResources( this.cmdMediums, "cmdMediums" );
            this.cmdMediums.Key = "cmdMediums";
            this.cmdMediums.Name = "cmdMediums";
            // 
            // cmdColorSettings
            // 
            resources.ApplyResources( this.cmdColorSettings, "cmdColorSettings" );
            this.cmdColorSettings.Key = "cmdColorSettings";
            this.cmdColorSettings.Name = "cmdColorSettings";
            // 
            // cmdEDReports
            // 
            resources.ApplyResources( this.cmdEDReports, "cmdEDReports" );
            this.cmdEDReports.Key = "cmdEDReports";
            this.cmdEDReports.Name = "cmdEDReports";
            // 
            // cmdArchives
            // 
            resources.ApplyResources( this.cmdArchives, "cmdArchives" );
            this.cmdArchives.Key = "cmdArchives";
            this.cmdArchives.Name = "cmdArchives";
            // 
            // cmdCCView
            // 
            resources.ApplyResources( this.cmdCCView, "cmdCCView" );
            this.cmdCCView.Key = "cmdCCView";
            this.cmdCCView.Name = "cmdCCView";
            // 
            // cmdCCTariffs
            // 
            resources.ApplyResources( this.cmdCCTariffs, "cmdCCTariffs" );
            this.cmdCCTariffs.Key = "cmdCCTariffs";
            this.cmdCCTariffs.Name = "cmdCCTariffs";
            // 
            // cmdCCScheduler
            // 
            resources.ApplyResources( this.cmdCCScheduler, "cmdCCScheduler" );
            this.cmdCCScheduler.IsEditableControl = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.True ) );
            this.cmdCCScheduler.Key = "cmdCCScheduler";
            this.cmdCCScheduler.Name = "cmdCCScheduler";
            // 
            // cmdCCReports
            // 
            resources.ApplyResources( this.cmdCCReports, "cmdCCReports" );
            this.cmdCCReports.Key = "cmdCCReports";
            this.cmdCCReports.Name = "cmdCCReports";
            // 
            // cmdBackwardTB
            // 
            resources.ApplyResources( this.cmdBackwardTB, "cmdBackwardTB" );
            this.cmdBackwardTB.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Combo );
            this.cmdBackwardTB.Key = "cmdBackwardTB";
            this.cmdBackwardTB.Name = "cmdBackwardTB";
            // 
            // cmdForwardTB
            // 
            resources.ApplyResources( this.cmdForwardTB, "cmdForwardTB" );
            this.cmdForwardTB.Key = "cmdForwardTB";
            this.cmdForwardTB.Name = "cmdForwardTB";
            // 
            // cmdRussian
            // 
            resources.ApplyResources( this.cmdRussian, "cmdRussian" );
            this.cmdRussian.Key = "cmdRussian";
            this.cmdRussian.Name = "cmdRussian";
            // 
            // cmdAdministration
            // 
            resources.ApplyResources( this.cmdAdministration, "cmdAdministration" );
            this.cmdAdministration.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdMainmenuUM,
            this.cmdMainmenuArchives} );
            this.cmdAdministration.Key = "cmdAdministration";
            this.cmdAdministration.Name = "cmdAdministration";
            // 
            // cmdMainmenuUM
            // 
            this.cmdMainmenuUM.Key = "cmdUM";
            this.cmdMainmenuUM.Name = "cmdMainmenuUM";
            // 
            // cmdMainmenuArchives
            // 
            this.cmdMainmenuArchives.Key = "cmdArchives";
            this.cmdMainmenuArchives.Name = "cmdMainmenuArchives";
            // 
            // cmdUM
            // 
            resources.ApplyResources( this.cmdUM, "cmdUM" );
            this.cmdUM.Key = "cmdUM";
            this.cmdUM.Name = "cmdUM";
            // 
            // cmdReporting
            // 
            resources.ApplyResources( this.cmdReporting, "cmdReporting" );
            this.cmdReporting.Key = "cmdReporting";
            this.cmdReporting.Name = "cmdReporting";
            // 
            // cmdMediumsUnits
            // 
            resources.ApplyResources( this.cmdMediumsUnits, "cmdMediumsUnits" );
            this.cmdMediumsUnits.Key = "cmdMediumsUnits";
            this.cmdMediumsUnits.Name = "cmdMediumsUnits";
            // 
            // cmdUpdateUM
            // 
            resources.ApplyResources( this.cmdUpdateUM, "cmdUpdateUM" );
            this.cmdUpdateUM.Key = "cmdUpdateUM";
            this.cmdUpdateUM.Name = "cmdUpdateUM";
            // 
            // cmdTestDB
            // 
            resources.ApplyResources( this.cmdTestDB, "cmdTestDB" );
            this.cmdTestDB.Key = "cmdTestDB";
            this.cmdTestDB.Name = "cmdTestDB";
            // 
            // cmdEmptyRDB
            // 
            resources.ApplyResources( this.cmdEmptyRDB, "cmdEmptyRDB" );
            this.cmdEmptyRDB.Key = "cmdEmptyRDB";
            this.cmdEmptyRDB.Name = "cmdEmptyRDB";
            this.cmdEmptyRDB.Visible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            // 
            // cmdEmptyADB
            // 
            resources.ApplyResources( this.cmdEmptyADB, "cmdEmptyADB" );
            this.cmdEmptyADB.Key = "cmdEmptyADB";
            this.cmdEmptyADB.Name = "cmdEmptyADB";
            // 
            // cmdServerLog
            // 
            resources.ApplyResources( this.cmdServerLog, "cmdServerLog" );
            this.cmdServerLog.Key = "cmdServerLog";
            this.cmdServerLog.Name = "cmdServerLog";
            // 
            // cmdRemoveProject
            // 
            resources.ApplyResources( this.cmdRemoveProject, "cmdRemoveProject" );
            this.cmdRemoveProject.Key = "cmdRemoveProject";
            this.cmdRemoveProject.Name = "cmdRemoveProject";
            // 
            // cmdRuntime
            // 
            resources.ApplyResources( this.cmdRuntime, "cmdRuntime" );
            this.cmdRuntime.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdRuntime.Enabled = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.cmdRuntime.Key = "cmdRuntime";
            this.cmdRuntime.Name = "cmdRuntime";
            // 
            // cmdUpdateArch
            // 
            this.cmdUpdateArch.Key = "cmdUpdateArch";
            this.cmdUpdateArch.Name = "cmdUpdateArch";
            resources.ApplyResources( this.cmdUpdateArch, "cmdUpdateArch" );
            // 
            // cmdOptions
            // 
            this.cmdOptions.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdLanguage1,
            this.Separator11,
            this.cmdInstallUninstallInterfaces1,
            this.cmdPGPCSettings1,
            this.Separator12,
            this.cmdStoreDevicePassword1,
            this.Separator7,
            this.cmdAvailableMenu1} );
            this.cmdOptions.Key = "cmdOptions";
            this.cmdOptions.Name = "cmdOptions";
            resources.ApplyResources( this.cmdOptions, "cmdOptions" );
            // 
            // cmdLanguage1
            // 
            this.cmdLanguage1.Key = "cmdLanguage";
            this.cmdLanguage1.Name = "cmdLanguage1";
            // 
            // Separator11
            // 
            this.Separator11.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator11.Key = "Separator";
            this.Separator11.Name = "Separator11";
            this.Separator11.Visible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            // 
            // cmdInstallUninstallInterfaces1
            // 
            this.cmdInstallUninstallInterfaces1.Key = "cmdInstallUninstallInterfaces";
            this.cmdInstallUninstallInterfaces1.Name = "cmdInstallUninstallInterfaces1";
            this.cmdInstallUninstallInterfaces1.Visible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            // 
            // cmdPGPCSettings1
            // 
            this.cmdPGPCSettings1.Key = "cmdPGPCSettings";
            this.cmdPGPCSettings1.Name = "cmdPGPCSettings1";
            this.cmdPGPCSettings1.Visible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            // 
            // Separator12
            // 
            this.Separator12.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator12.Key = "Separator";
            this.Separator12.Name = "Separator12";
            this.Separator12.Visible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            // 
            // cmdStoreDevicePassword1
            // 
            this.cmdStoreDevicePassword1.Key = "cmdStoreDevicePassword";
            this.cmdStoreDevicePassword1.Name = "cmdStoreDevicePassword1";
            this.cmdStoreDevicePassword1.Visible = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            // 
            // Separator7
            // 
            this.Separator7.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator7.Key = "Separator";
            this.Separator7.Name = "Separator7";
            // 
            // cmdAvailableMenu1
            // 
            this.cmdAvailableMenu1.Key = "cmdAvailableMenu";
            this.cmdAvailableMenu1.Name = "cmdAvailableMenu1";
            // 
            // cmdDevice
            // 
            this.cmdDevice.Key = "cmdDevice";
            this.cmdDevice.Name = "cmdDevice";
            resources.ApplyResources( this.cmdDevice, "cmdDevice" );
            // 
            // cmdCompareConfig
            // 
            this.cmdCompareConfig.Key = "cmdCompareConfig";
            this.cmdCompareConfig.Name = "cmdCompareConfig";
            resources.ApplyResources( this.cmdCompareConfig, "cmdCompareConfig" );
            // 
            // cmdOnlineServices
            // 
            this.cmdOnlineServices.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdDeviceInfo1,
            this.cmdShowRuntimeValues1,
            this.Separator9,
            this.cmdResetDeviceOnly1,
            this.cmdResetDeviceAndInterface1,
            this.cmdDisplayResetCounters1,
            this.cmdResetMinimums1,
            this.cmdResetMaximums1,
            this.cmdResetDevicePassword1,
            this.Separator10,
            this.cmdClockSettings1,
            this.cmdDiagnostics1} );
            this.cmdOnlineServices.Key = "cmdOnlineServices";
            this.cmdOnlineServices.Name = "cmdOnlineServices";
            resources.ApplyResources( this.cmdOnlineServices, "cmdOnlineServices" );
            // 
            // cmdDeviceInfo1
            // 
            this.cmdDeviceInfo1.Key = "cmdDeviceInfo";
            this.cmdDeviceInfo1.Name = "cmdDeviceInfo1";
            // 
            // cmdShowRuntimeValues1
            // 
            this.cmdShowRuntimeValues1.Key = "cmdShowRuntimeValues";
            this.cmdShowRuntimeValues1.Name = "cmdShowRuntimeValues1";
            // 
            // Separator9
            // 
            this.Separator9.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator9.Key = "Separator";
            this.Separator9.Name = "Separator9";
            // 
            // cmdResetDeviceOnly1
            // 
            this.cmdResetDeviceOnly1.Key = "cmdResetDeviceOnly";
            this.cmdResetDeviceOnly1.Name = "cmdResetDeviceOnly1";
            // 
            // cmdResetDeviceAndInterface1
            // 
            this.cmdResetDeviceAndInterface1.Key = "cmdResetDeviceAndInterface";
            this.cmdResetDeviceAndInterface1.Name = "cmdResetDeviceAndInterface1";
            // 
            // cmdDisplayResetCounters1
            // 
            this.cmdDisplayResetCounters1.Key = "cmdDisplayResetCounters";
            this.cmdDisplayResetCounters1.Name = "cmdDisplayResetCounters1";
            // 
            // cmdResetMinimums1
            // 
            this.cmdResetMinimums1.Key = "cmdResetMinimums";
            this.cmdResetMinimums1.Name = "cmdResetMinimums1";
            // 
            // cmdResetMaximums1
            // 
            this.cmdResetMaximums1.Key = "cmdResetMaximums";
            this.cmdResetMaximums1.Name = "cmdResetMaximums1";
            // 
            // cmdResetDevicePassword1
            // 
            this.cmdResetDevicePassword1.Key = "cmdResetDevicePassword";
            this.cmdResetDevicePassword1.Name = "cmdResetDevicePassword1";
            // 
            // Separator10
            // 
            this.Separator10.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator10.Key = "Separator";
            this.Separator10.Name = "Separator10";
            // 
            // cmdClockSettings1
            // 
            this.cmdClockSettings1.Key = "cmdClockSettings";
            this.cmdClockSettings1.Name = "cmdClockSettings1";
            // 
            // cmdDiagnostics1
            // 
            this.cmdDiagnostics1.Key = "cmdDiagnostics";
            this.cmdDiagnostics1.Name = "cmdDiagnostics1";
            // 
            // cmdDeviceInfo
            // 
            this.cmdDeviceInfo.Key = "cmdDeviceInfo";
            this.cmdDeviceInfo.Name = "cmdDeviceInfo";
            resources.ApplyResources( this.cmdDeviceInfo, "cmdDeviceInfo" );
            // 
            // cmdShowRuntimeValues
            // 
            this.cmdShowRuntimeValues.Key = "cmdShowRuntimeValues";
            this.cmdShowRuntimeValues.Name = "cmdShowRuntimeValues";
            resources.ApplyResources( this.cmdShowRuntimeValues, "cmdShowRuntimeValues" );
            // 
            // cmdResetDeviceOnly
            // 
            this.cmdResetDeviceOnly.Key = "cmdResetDeviceOnly";
            this.cmdResetDeviceOnly.Name = "cmdResetDeviceOnly";
            resources.ApplyResources( this.cmdResetDeviceOnly, "cmdResetDeviceOnly" );
            // 
            // cmdResetDeviceAndInterface
            // 
            this.cmdResetDeviceAndInterface.Key = "cmdResetDeviceAndInterface";
            this.cmdResetDeviceAndInterface.Name = "cmdResetDeviceAndInterface";
            resources.ApplyResources( this.cmdResetDeviceAndInterface, "cmdResetDeviceAndInterface" );
            // 
            // cmdDisplayResetCounters
            // 
            this.cmdDisplayResetCounters.Key = "cmdDisplayResetCounters";
            this.cmdDisplayResetCounters.Name = "cmdDisplayResetCounters";
            resources.ApplyResources( this.cmdDisplayResetCounters, "cmdDisplayResetCounters" );
            // 
            // cmdResetMinimums
            // 
            this.cmdResetMinimums.Key = "cmdResetMinimums";
            this.cmdResetMinimums.Name = "cmdResetMinimums";
            resources.ApplyResources( this.cmdResetMinimums, "cmdResetMinimums" );
            // 
            // cmdResetMaximums
            // 
            this.cmdResetMaximums.Key = "cmdResetMaximums";
            this.cmdResetMaximums.Name = "cmdResetMaximums";
            resources.ApplyResources( this.cmdResetMaximums, "cmdResetMaximums" );
            // 
            // cmdResetDevicePassword
            // 
            this.cmdResetDevicePassword.Key = "cmdResetDevicePassword";
            this.cmdResetDevicePassword.Name = "cmdResetDevicePassword";
            resources.ApplyResources( this.cmdResetDevicePassword, "cmdResetDevicePassword" );
            // 
            // cmdClockSettings
            // 
            this.cmdClockSettings.Key = "cmdClockSettings";
            this.cmdClockSettings.Name = "cmdClockSettings";
            resources.ApplyResources( this.cmdClockSettings, "cmdClockSettings" );
            // 
            // cmdDiagnostics
            // 
            this.cmdDiagnostics.Key = "cmdDiagnostics";
            this.cmdDiagnostics.Name = "cmdDiagnostics";
            resources.ApplyResources( this.cmdDiagnostics, "cmdDiagnostics" );
            // 
            // cmdInstallUninstallInterfaces
            // 
            this.cmdInstallUninstallInterfaces.Key = "cmdInstallUninstallInterfaces";
            this.cmdInstallUninstallInterfaces.Name = "cmdInstallUninstallInterfaces";
            resources.ApplyResources( this.cmdInstallUninstallInterfaces, "cmdInstallUninstallInterfaces" );
            // 
            // cmdPGPCSettings
            // 
            this.cmdPGPCSettings.Key = "cmdPGPCSettings";
            this.cmdPGPCSettings.Name = "cmdPGPCSettings";
            resources.ApplyResources( this.cmdPGPCSettings, "cmdPGPCSettings" );
            // 
            // cmdStoreDevicePassword
            // 
            this.cmdStoreDevicePassword.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdStoreDevicePassword.Key = "cmdStoreDevicePassword";
            this.cmdStoreDevicePassword.Name = "cmdStoreDevicePassword";
            resources.ApplyResources( this.cmdStoreDevicePassword, "cmdStoreDevicePassword" );
            // 
            // cmdFirmwareUpdate
            // 
            this.cmdFirmwareUpdate.Key = "cmdFirmwareUpdate";
            this.cmdFirmwareUpdate.Name = "cmdFirmwareUpdate";
            resources.ApplyResources( this.cmdFirmwareUpdate, "cmdFirmwareUpdate" );
            // 
            // cmdSearchDevices
            // 
            this.cmdSearchDevices.Key = "cmdSearchDevices";
            this.cmdSearchDevices.Name = "cmdSearchDevices";
            resources.ApplyResources( this.cmdSearchDevices, "cmdSearchDevices" );
            // 
            // cmdBootloaderUpdate
            // 
            this.cmdBootloaderUpdate.Key = "cmdBootloaderUpdate";
            this.cmdBootloaderUpdate.Name = "cmdBootloaderUpdate";
            resources.ApplyResources( this.cmdBootloaderUpdate, "cmdBootloaderUpdate" );
            // 
            // cmdLanguageUpdate
            // 
            this.cmdLanguageUpdate.Key = "cmdLanguageUpdate";
            this.cmdLanguageUpdate.Name = "cmdLanguageUpdate";
            resources.ApplyResources( this.cmdLanguageUpdate, "cmdLanguageUpdate" );
            // 
            // pconfSearchForDevices
            // 
            this.pconfSearchForDevices.Enabled = ( (Janus.Windows.UI.InheritableBoolean)( Janus.Windows.UI.InheritableBoolean.False ) );
            this.pconfSearchForDevices.Key = "pconfSearchForDevices";
            this.pconfSearchForDevices.Name = "pconfSearchForDevices";
            resources.ApplyResources( this.pconfSearchForDevices, "pconfSearchForDevices" );
            // 
            // pconfCmdAbout
            // 
            this.pconfCmdAbout.Key = "pconfCmdAbout";
            this.pconfCmdAbout.Name = "pconfCmdAbout";
            resources.ApplyResources( this.pconfCmdAbout, "pconfCmdAbout" );
            // 
            // cmdAvailableMenu
            // 
            this.cmdAvailableMenu.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdShowFWUpdateDeviceMenu1,
            this.cmdShowBootloaderUpdateMenu1,
            this.cmdShowFWUpdateModuleMenu1} );
            this.cmdAvailableMenu.Key = "cmdAvailableMenu";
            this.cmdAvailableMenu.Name = "cmdAvailableMenu";
            resources.ApplyResources( this.cmdAvailableMenu, "cmdAvailableMenu" );
            // 
            // cmdShowFWUpdateDeviceMenu1
            // 
            this.cmdShowFWUpdateDeviceMenu1.Key = "cmdShowFWUpdateDeviceMenu";
            this.cmdShowFWUpdateDeviceMenu1.Name = "cmdShowFWUpdateDeviceMenu1";
            resources.ApplyResources( this.cmdShowFWUpdateDeviceMenu1, "cmdShowFWUpdateDeviceMenu" );
            // 
            // cmdShowBootloaderUpdateMenu1
            // 
            this.cmdShowBootloaderUpdateMenu1.Key = "cmdShowBootloaderUpdateMenu";
            this.cmdShowBootloaderUpdateMenu1.Name = "cmdShowBootloaderUpdateMenu1";
            resources.ApplyResources( this.cmdShowBootloaderUpdateMenu1, "cmdShowBootloaderUpdateMenu" );
            // 
            // cmdShowFWUpdateModuleMenu1
            // 
            this.cmdShowFWUpdateModuleMenu1.Key = "cmdShowFWUpdateModuleMenu";
            this.cmdShowFWUpdateModuleMenu1.Name = "cmdShowFWUpdateModuleMenu1";
            resources.ApplyResources( this.cmdShowFWUpdateModuleMenu1, "cmdShowFWUpdateModuleMenu" );
            // 
            // cmdShowFWUpdateDeviceMenu
            // 
            this.cmdShowFWUpdateDeviceMenu.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdShowFWUpdateDeviceMenu.Key = "cmdShowFWUpdateDeviceMenu";
            this.cmdShowFWUpdateDeviceMenu.Name = "cmdShowFWUpdateDeviceMenu";
            resources.ApplyResources( this.cmdShowFWUpdateDeviceMenu, "cmdShowFWUpdateDeviceMenu" );
            // 
            // cmdShowBootloaderUpdateMenu
            // 
            this.cmdShowBootloaderUpdateMenu.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdShowBootloaderUpdateMenu.Key = "cmdShowBootloaderUpdateMenu";
            this.cmdShowBootloaderUpdateMenu.Name = "cmdShowBootloaderUpdateMenu";
            resources.ApplyResources( this.cmdShowBootloaderUpdateMenu, "cmdShowBootloaderUpdateMenu" );
            // 
            // cmdShowFWUpdateModuleMenu
            // 
            this.cmdShowFWUpdateModuleMenu.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Check );
            this.cmdShowFWUpdateModuleMenu.Key = "cmdShowFWUpdateModuleMenu";
            this.cmdShowFWUpdateModuleMenu.Name = "cmdShowFWUpdateModuleMenu";
            resources.ApplyResources( this.cmdShowFWUpdateModuleMenu, "cmdShowFWUpdateModuleMenu" );
            // 
            // uiContextMenuNavigation
            // 
            this.uiContextMenuNavigation.CommandManager = this.uiCommandManager;
            this.uiContextMenuNavigation.Commands.AddRange( new Janus.Windows.UI.CommandBars.UICommand[] {
            this.cmdCut1,
            this.cmdCopy1,
            this.cmdPaste1,
            this.cmdDelete1} );
            this.uiContextMenuNavigation.Key = "ContextMenuNavigation";
            // 
            // cmdCut1
            // 
            this.cmdCut1.Key = "cmdCut";
            this.cmdCut1.Name = "cmdCut1";
            // 
            // cmdCopy1
            // 
            this.cmdCopy1.Key = "cmdCopy";
            this.cmdCopy1.Name = "cmdCopy1";
            // 
            // cmdPaste1
            // 
            this.cmdPaste1.Key = "cmdPaste";
            this.cmdPaste1.Name = "cmdPaste1";
            // 
            // cmdDelete1
            // 
            this.cmdDelete1.Key = "cmdDelete";
            this.cmdDelete1.Name = "cmdDelete1";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources( this.LeftRebar1, "LeftRebar1" );
            this.LeftRebar1.Name = "LeftRebar1";
            this.helpProvider.SetShowHelp( this.LeftRebar1, ( (bool)( resources.GetObject( "LeftRebar1.ShowHelp" ) ) ) );
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommandManager;
            resources.ApplyResources( this.RightRebar1, "RightRebar1" );
            this.RightRebar1.Name = "RightRebar1";
            this.helpProvider.SetShowHelp( this.RightRebar1, ( (bool)( resources.GetObject( "RightRebar1.ShowHelp" ) ) ) );
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange( new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiMainMenu,
            this.uiToolbar,
            this.uiCommandBar1,
            this.uiCommandBar2,
            this.uiCommandBar3} );
            this.TopRebar1.CommandManager = this.uiCommandManager;
            this.TopRebar1.Controls.Add( this.uiMainMenu );
            this.TopRebar1.Controls.Add( this.uiToolbar );
            this.TopRebar1.Controls.Add( this.uiCommandBar1 );
            this.TopRebar1.Controls.Add( this.uiCommandBar2 );
            this.TopRebar1.Controls.Add( this.uiCommandBar3 );
            resources.ApplyResources( this.TopRebar1, "TopRebar1" );
            this.TopRebar1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpProvider.SetHelpKeyword( this.TopRebar1, resources.GetString( "TopRebar1.HelpKeyword" ) );
            this.helpProvider.SetHelpNavigator( this.TopRebar1, ( (System.Windows.Forms.HelpNavigator)( resources.GetObject( "TopRebar1.HelpNavigator" ) ) ) );
            this.TopRebar1.Name = "TopRebar1";
            this.helpProvider.SetShowHelp( this.TopRebar1, ( (bool)( resources.GetObject( "TopRebar1.ShowHelp" ) ) ) );
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "sip";
            this.openFileDialog.InitialDirectory = "c:\\";
            resources.ApplyResources( this.openFileDialog, "openFileDialog" );
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "sip";
            this.saveFileDialog.InitialDirectory = "c:\\";
            resources.ApplyResources( this.saveFileDialog, "saveFileDialog" );
            // 
            // helpProvider
            // 
            resources.ApplyResources( this.helpProvider, "helpProvider" );
            // 
            // printDialog
            // 
            this.printDialog.AllowPrintToFile = false;
            this.printDialog.UseEXDialog = true;
            // 
            // cmdProject2
            // 
            this.cmdProject2.Key = "cmdProject";
            this.cmdProject2.Name = "cmdProject2";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = ( Janus.Windows.UI.CommandBars.CommandType.Separator );
            this.Separator6.Key = "Separator";
            this.Separator6.Name = "Separator6";
            // 
            // MainForm
            // 
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.uiPanelGroupMain );
            this.Controls.Add( this.uipLibrary );
            this.Controls.Add( this.uipNavigator );
            this.Controls.Add( this.uipPropertie );
            this.Controls.Add( this.TopRebar1 );
            this.Controls.Add( this.uiStatusBar );
            this.Name = "MainForm";
            this.helpProvider.SetShowHelp( this, ( (bool)( resources.GetObject( "$this.ShowHelp" ) ) ) );
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.MainForm_FormClosed );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.MainForm_FormClosing );
            this.Load += new System.EventHandler( this.MainForm_Load );
            ( (System.ComponentModel.ISupportInitialize)( this.uiPanelManager ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uipPropertie ) ).EndInit();
            this.uipPropertie.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipNavigator ) ).EndInit();
            this.uipNavigator.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipProject ) ).EndInit();
            this.uipProject.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipCC ) ).EndInit();
            this.uipCC.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipReporting ) ).EndInit();
            this.uipReporting.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipUsers ) ).EndInit();
            this.uipUsers.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipPconfPanel ) ).EndInit();
            this.uipPconfPanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipLibrary ) ).EndInit();
            this.uipLibrary.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uiPanelGroupMain ) ).EndInit();
            this.uiPanelGroupMain.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipContent ) ).EndInit();
            this.uipContent.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipTrace ) ).EndInit();
            this.uipTrace.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipLibToolbar ) ).EndInit();
            this.uipLibToolbar.ResumeLayout( false );
            this.uipLibToolbarContainer.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipLib ) ).EndInit();
            this.uipLib.ResumeLayout( false );
            this.uipLibContainer.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipEDTToolBar ) ).EndInit();
            this.uipEDTToolBar.ResumeLayout( false );
            this.uipEDTToolBarContainer.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipEDTTreeView ) ).EndInit();
            this.uipEDTTreeView.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipEDTSelector ) ).EndInit();
            this.uipEDTSelector.ResumeLayout( false );
            this.uipEDTSelectorContainer.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uipProperty ) ).EndInit();
            this.uipProperty.ResumeLayout( false );
            this.uipPropertyContainer.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandManager ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.BottomRebar1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiMainMenu ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiToolbar ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandBar1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandBar2 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiCommandBar3 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.uiContextMenuNavigation ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.LeftRebar1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.RightRebar1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.TopRebar1 ) ).EndInit();
            this.TopRebar1.ResumeLayout( false );
            this.ResumeLayout( false );
        }
    }
}
