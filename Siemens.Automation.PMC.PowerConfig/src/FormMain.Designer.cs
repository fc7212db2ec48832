namespace Siemens.Automation.PMC.PowerConfig 
{
    public partial class FormMain 
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager();
            this.dockPanelMassOperations = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer5 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.massOperations = new Siemens.Automation.PMC.Controls.MassOperations.MassOperationsControl();
            this.dockPanelSearchDevices = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.searchDevices = new Siemens.Automation.PMC.Controls.DeviceSearch.SearchDevices();
            this.selectorFrame1 = new Siemens.Automation.PMC.Controls.Cockpits.SelectorFrame();
            this.barManager = new DevExpress.XtraBars.BarManager();
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.barSubItemProject = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemNew = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOpen = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemRecentProjects = new DevExpress.XtraBars.BarSubItem();
            this.barListItemRecentProjects = new DevExpress.XtraBars.BarListItem();
            this.barButtonItemSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrintPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExit = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemEdit = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemUndo = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRedo = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCut = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRename = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemImportDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemDevice = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemDateAndTimeSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSetBlinkingMode = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTripTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemActivateETU = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDeactivateETU = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReadLoadProfile = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReadDailyEnergyCounters = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDigitalOutputControl = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTarifSwitch = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTarifSwitchPAC1600 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetEnergyCounters = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRCDTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportDiagnosticData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemMassExportDiagnosticData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCommParamsAutoDetection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSynchDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSetWriteProtection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSubnetFirewall = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExportProject = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemImportProject = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEnergyValueReport = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemAccessProtection = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemEnableDisable = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemChangePassword = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemProcessEnergy = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemProcessEnergyStart = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemProcessEnergyStop = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemProcessEnergySaveReset = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemProcessEnergyReset = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemEFBCommands = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemActivateEFBTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDeactivateEFBTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRemoteOutput = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemSwitch = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemSetUserOutput = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetUserOutput = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSwitchUserOutModeTrip = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSetUserOutputtoParameterSet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEnableParameterSetonUserInput = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDisableParameterSetOnUserInput = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemReset = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemReboot = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetToFactoryDefaults = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetMaximums = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetMinimums = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetExtrema = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelMinMaxTemps = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetDiagStati = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelMaintCounters = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetLoadProfile = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLastTripMessage = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetAlarms = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetLimits = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetPartialHour = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAllHourCounters = new DevExpress.XtraBars.BarButtonItem();
            this.ResetStatusMaintenanceWarning = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetTripCounter = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetLogEtu = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetLogBss = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetWearLeveling = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetErrorFlags = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetMaintenanceData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetInspectionDiag = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetEnergyCounter = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDeleteSecurityDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemBluetooth = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemEnableBluetooth = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDisableBluetooth = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemBluetoothLock = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemBluetoothUnlock = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetPasskey = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemUpdate = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemUpdateDeviceFirmware = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateBootloader = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateLanguagePack = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRecoverUpdateMode = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateComAccCanFirmwareZip = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateModulePACProfibusFirmware = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateModulePACProfinetFirmware = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateModuleDidoFirmware = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateModuleNConductorFirmware = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateCom35DeviceFirmware = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRestoreEnergyCounters = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRescanSensorBus = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemRemoteVariable = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemActivateRemoteVariable = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDeactivateRemoteVariable = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateBlueModuleDeviceFirmware = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemSetBlinkingModes = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemIdentifyIoModule0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIdentifyIoModule1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIdentifyIoModule2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIdentifyIoModule3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIdentifyIoModule4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIdentifyComRoleA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIdentifyComRoleB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSetParameterSet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSetDasPlus = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemOutput = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemIOM230_1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemIOM_1_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_1_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_1_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemIOM230_2 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemIOM_2_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_2_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_2_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemIOM230_3 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemIOM_3_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_3_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_3_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemIOM230_4 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemIOM_4_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_4_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_4_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemIOM230_5 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemIOM_5_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_5_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIOM_5_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemFirmwareUpdate = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemUpdateFirmETU600 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmBSS200 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmTUI600 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmComA = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmComB = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmIOM230_1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmIOM230_2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmIOM230_3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmIOM230_4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUpdateFirmIOM230_5 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemViews = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemCockpitProperties = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitCommunication = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitFeatures = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitSecurity = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitOnlineValue = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitCloud = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitOverview = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemStatus = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitVoltage = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitCurrent = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitPower = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitEnergy = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitTrips = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitWarnings = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitThresholdWarnings = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitMaintenanceAndStatistic = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitDigitalIO = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitAggregationLog = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemStatisticalData = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitHarmonicVoltage = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitHarmonicCurrent = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitWaveform = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitTripLog = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitMessageLog = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitLoadProfile = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitDailyMonthlyEnergyCounter = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitTripCurve = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitBreakerTests = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitWebAdministration = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitMeasureHistory = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitITICCurve = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemServiceCockpit = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemPowerQualityCockpit = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitAlarms = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItemOptions = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemLanguage = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemGerman = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemEnglish = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItemPhaseIdentifier = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemTemperatureUnit = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemIEC = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemUL = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCelsius = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemFahrenheit = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemOpenLastProject = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemShowVersion = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItemResetDialogDisplay = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemManagePasswords = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSetPGPCInterface = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemDcpInterface = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemAutomaticVersionCheck = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemDeviceFirmwareCheck = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemPowerconfigVersionCheck = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemActivateOnlineView = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItemMassOperationOptions = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemWindows = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemRestoreLayout = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLibrary = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemProject = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemGatewayHierarchy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSystemTrace = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemChecks = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemQuickSearchResults = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSearchDevices = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemMassOperations = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemHelpContents = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelpIndex = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelpSearch = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelpSupportService = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckForUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckForInternalUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOSSTexts = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelpAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.barStaticItemMain = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemOnlineState = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItemNumberOfSelItems = new DevExpress.XtraBars.BarStaticItem();
            this.barCheckItemOfflineCheckWarning = new DevExpress.XtraBars.BarCheckItem();
            this.barTools = new DevExpress.XtraBars.Bar();
            this.barButtonItemPrintParameter = new DevExpress.XtraBars.BarButtonItem();
            this.popupControlContainerProject = new DevExpress.XtraBars.PopupControlContainer();
            this.deviceSelectionForMultiPrint = new Siemens.Automation.PMC.Controls.DeviceSelectionPopupContainer();
            this.barSearch = new DevExpress.XtraBars.Bar();
            this.barEditItemMRUEdit = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemMRUEditQuickSearch = new DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit();
            this.barButtonItemBackward = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemForward = new DevExpress.XtraBars.BarButtonItem();
            this.barViews = new DevExpress.XtraBars.Bar();
            this.barCheckItemAggregationLog = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitWebAdministration_ = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemCockpitITIC = new DevExpress.XtraBars.BarCheckItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.standaloneBarDockControlSystemTrace = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.imageList = new System.Windows.Forms.ImageList();
            this.barSubItemAdd = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemImportSimarisDevices = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemClearSystemTrace = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemOpenDevice = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemDeviceToken = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemResetSavedPasswords = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrintParameters = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReadFw = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem3 = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem3 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem4 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItem5 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemInternalWebServerState = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem6 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem12 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemStartStopServices = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemInternal = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemWebServerService = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIdentification = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemMonitoring = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemArchive = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemIGateway = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemExternal = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemExWebServer = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExIdentification = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExGateway = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemMindsphere = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem17 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem19 = new DevExpress.XtraBars.BarButtonItem();
            this.dockPanelLibrary = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelLibrary_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeListLibrary = new DevExpress.XtraTreeList.TreeList();
            this.colText = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCustomIconTextEditOff = new Siemens.Automation.PMC.Controls.RepositoryItemCustomIconTextEdit();
            this.imageCollectionLibrary = new DevExpress.Utils.ImageCollection();
            this.bindingSourceLibraryItem = new System.Windows.Forms.BindingSource();
            this.repositoryItemCustomIconTextEditOn = new Siemens.Automation.PMC.Controls.RepositoryItemCustomIconTextEdit();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelProject = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelProject_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeListProject = new Siemens.Automation.PMC.Controls.BaseTreeList();
            this.colNameProject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.bindingSourceProjectItemHandle = new System.Windows.Forms.BindingSource();
            this.imageCollectionExpand = new DevExpress.Utils.ImageCollection();
            this.imageCollectionCollapse = new DevExpress.Utils.ImageCollection();
            this.dockPanelGatewayTopology = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelGatewayTopology_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeListGatewayHierarchy = new Siemens.Automation.PMC.Controls.BaseTreeList();
            this.colNameGatewayHierarchy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.bindingSourceProjectItemHandleGatewayHierarchy = new System.Windows.Forms.BindingSource();
            this.imageCollectionGWStatus = new DevExpress.Utils.ImageCollection();
            this.panelContainerDetails = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelSystemTrace = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.gridControlSystemTrace = new DevExpress.XtraGrid.GridControl();
            this.bindingSourceTraceMessage = new System.Windows.Forms.BindingSource();
            this.gridViewSystemTrace = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSystemTraceType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBoxSystemTraceType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageListTraceTypes = new System.Windows.Forms.ImageList();
            this.colSystemTraceTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditSytemTraceTime = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colSystemTraceMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditTraceMessage = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.dockPanelChecks = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelSystemTraceContainer = new DevExpress.XtraBars.Docking.ControlContainer();
            this.gridControlChecks = new DevExpress.XtraGrid.GridControl();
            this.gridViewChecks = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colChecksTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditChecksTime = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colChecksMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dockPanelQuickSearch = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainerQuickSearch = new DevExpress.XtraBars.Docking.ControlContainer();
            this.gridControlQuickSearchResults = new DevExpress.XtraGrid.GridControl();
            this.bindingSourceQuickSearchResults = new System.Windows.Forms.BindingSource();
            this.gridViewQuickSearchResults = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDeviceType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPlantIdentifier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLocationIdentifier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOrderNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModbusAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProfibusAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFirmwareVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bindingSourceDevice = new System.Windows.Forms.BindingSource();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.documentManager = new DevExpress.XtraBars.Docking2010.DocumentManager();
            this.tabbedViewWorkspace = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView();
            this.documentGroup = new DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup();
            this.documentWorkspace = new DevExpress.XtraBars.Docking2010.Views.Tabbed.Document();
            this.workspaceControl = new Siemens.Automation.PMC.Controls.Cockpits.WorkspaceControl();
            this.popupMenuLibrary = new DevExpress.XtraBars.PopupMenu();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.alertControl = new DevExpress.XtraBars.Alerter.AlertControl();
            this.popupMenuProject = new DevExpress.XtraBars.PopupMenu();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController();
            this.imageListEditStatus = new System.Windows.Forms.ImageList();
            this.document1 = new DevExpress.XtraBars.Docking2010.Views.NoDocuments.Document();
            this.document2 = new DevExpress.XtraBars.Docking2010.Views.NoDocuments.Document();
            this.document3 = new DevExpress.XtraBars.Docking2010.Views.NoDocuments.Document();
            this.popupMenuSystemTrace = new DevExpress.XtraBars.PopupMenu();
            this.imageCollectionWorkspace = new DevExpress.Utils.ImageCollection();
            this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItem8 = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItem4 = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItemResetOutput = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemResetIOM230_1 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemResetIOM230_2 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemResetIOM230_4 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemResetIOM230_5 = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemResetIOM230_3 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemResetIOM_1_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_1_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_1_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_2_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_2_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_2_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_3_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_3_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_3_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_4_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_4_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_4_Output2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_5_Output0 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_5_Output1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemResetIOM_5_Output2 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.dockPanelMassOperations.SuspendLayout();
            this.controlContainer5.SuspendLayout();
            this.dockPanelSearchDevices.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerProject)).BeginInit();
            this.popupControlContainerProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEditQuickSearch)).BeginInit();
            this.dockPanelLibrary.SuspendLayout();
            this.dockPanelLibrary_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLibrary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCustomIconTextEditOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionLibrary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceLibraryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCustomIconTextEditOn)).BeginInit();
            this.panelContainer1.SuspendLayout();
            this.dockPanelProject.SuspendLayout();
            this.dockPanelProject_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceProjectItemHandle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionExpand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionCollapse)).BeginInit();
            this.dockPanelGatewayTopology.SuspendLayout();
            this.dockPanelGatewayTopology_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListGatewayHierarchy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceProjectItemHandleGatewayHierarchy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionGWStatus)).BeginInit();
            this.panelContainerDetails.SuspendLayout();
            this.dockPanelSystemTrace.SuspendLayout();
            this.controlContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSystemTrace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTraceMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSystemTrace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxSystemTraceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditSytemTraceTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditTraceMessage)).BeginInit();
            this.dockPanelChecks.SuspendLayout();
            this.dockPanelSystemTraceContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditChecksTime)).BeginInit();
            this.dockPanelQuickSearch.SuspendLayout();
            this.controlContainerQuickSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlQuickSearchResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceQuickSearchResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewQuickSearchResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedViewWorkspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentWorkspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuLibrary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.document1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.document2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.document3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuSystemTrace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionWorkspace)).BeginInit();
            this.SuspendLayout();
            // 
            // dockManager
            // 
            this.dockManager.AutoHideSpeed = 50;
            this.dockManager.DockingOptions.HideImmediatelyOnAutoHide = true;
            this.dockManager.DockingOptions.ShowCaptionImage = true;
            this.dockManager.Form = this;
            this.dockManager.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelMassOperations,
            this.dockPanelSearchDevices});
            this.dockManager.MenuManager = this.barManager;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelLibrary,
            this.panelContainer1,
            this.panelContainerDetails});
            this.dockManager.SerializationOptions.RestoreDockPanelsText = false;
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager.ActivePanelChanged += new DevExpress.XtraBars.Docking.ActivePanelChangedEventHandler(this.dockManager_ActivePanelChanged);
            // 
            // dockPanelMassOperations
            // 
            this.dockPanelMassOperations.Controls.Add(this.controlContainer5);
            this.dockPanelMassOperations.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            this.dockPanelMassOperations.FloatLocation = new System.Drawing.Point(151, 261);
            this.dockPanelMassOperations.FloatSize = new System.Drawing.Size(600, 500);
            this.dockPanelMassOperations.ID = new System.Guid("8f3c2b0a-cd74-40d8-b0b7-907a0ea08772");
            this.dockPanelMassOperations.Image = ((System.Drawing.Image)(res.GetObject("dockPanelMassOperations.Image")));
            res.ApplyResources(this.dockPanelMassOperations, "dockPanelMassOperations");
            this.dockPanelMassOperations.Name = "dockPanelMassOperations";
            this.dockPanelMassOperations.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockPanelMassOperations.SavedIndex = 4;
            this.helpProvider.SetShowHelp(this.dockPanelMassOperations, ((bool)(res.GetObject("dockPanelMassOperations.ShowHelp"))));
            this.dockPanelMassOperations.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // controlContainer5
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.controlContainer5, ((DevExpress.Utils.DefaultBoolean)(res.GetObject("controlContainer5.AllowHtmlText"))));
            this.controlContainer5.Controls.Add(this.massOperations);
            res.ApplyResources(this.controlContainer5, "controlContainer5");
            this.controlContainer5.Name = "controlContainer5";
            this.helpProvider.SetShowHelp(this.controlContainer5, ((bool)(res.GetObject("controlContainer5.ShowHelp"))));
            // 
            // massOperations
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.massOperations, ((DevExpress.Utils.DefaultBoolean)(res.GetObject("massOperations.AllowHtmlText"))));
            res.ApplyResources(this.massOperations, "massOperations");
            this.massOperations.Name = "massOperations";
            this.massOperations.ProjectHandler = null;
            this.helpProvider.SetShowHelp(this.massOperations, ((bool)(res.GetObject("massOperations.ShowHelp"))));
            // 
            // dockPanelSearchDevices
            // 
            res.ApplyResources(this.dockPanelSearchDevices, "dockPanelSearchDevices");
            this.dockPanelSearchDevices.Controls.Add(this.controlContainer3);
            this.dockPanelSearchDevices.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
            this.dockPanelSearchDevices.FloatLocation = new System.Drawing.Point(106, 214);
            this.dockPanelSearchDevices.FloatSize = new System.Drawing.Size(600, 500);
            this.dockPanelSearchDevices.ID = new System.Guid("fdc98e95-2cbb-4321-8f46-f01623464b79");
            this.dockPanelSearchDevices.Image = ((System.Drawing.Image)(res.GetObject("dockPanelSearchDevices.Image")));
            this.dockPanelSearchDevices.Name = "dockPanelSearchDevices";
            this.dockPanelSearchDevices.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockPanelSearchDevices.SavedIndex = 3;
            this.helpProvider.SetShowHelp(this.dockPanelSearchDevices, ((bool)(res.GetObject("dockPanelSearchDevices.ShowHelp"))));
            this.dockPanelSearchDevices.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // controlContainer3
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.controlContainer3, ((DevExpress.Utils.DefaultBoolean)(res.GetObject("controlContainer3.AllowHtmlText"))));
            this.controlContainer3.Controls.Add(this.searchDevices);
            this.controlContainer3.Controls.Add(this.selectorFrame1);
            res.ApplyResources(this.controlContainer3, "controlContainer3");
            this.controlContainer3.Name = "controlContainer3";
            this.helpProvider.SetShowHelp(this.controlContainer3, ((bool)(res.GetObject("controlContainer3.ShowHelp"))));
            // 
            // searchDevices
            // 
            res.ApplyResources(this.searchDevices, "searchDevices");
            this.searchDevices.Name = "searchDevices";
            // 
            // selectorFrame1
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.selectorFrame1, ((DevExpress.Utils.DefaultBoolean)(res.GetObject("selectorFrame1.AllowHtmlText"))));
            this.selectorFrame1.Desinger = null;
            this.selectorFrame1.Frame = new System.Drawing.Rectangle(0, 0, 0, 0);
            res.ApplyResources(this.selectorFrame1, "selectorFrame1");
            this.selectorFrame1.MouseIsDown = false;
            this.selectorFrame1.Name = "selectorFrame1";
            this.selectorFrame1.SelectedDisplayControl = null;
            this.selectorFrame1.ShowFrame = false;
            this.helpProvider.SetShowHelp(this.selectorFrame1, ((bool)(res.GetObject("selectorFrame1.ShowHelp"))));
            this.selectorFrame1.ShowPads = false;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMainMenu,
            this.barStatus,
            this.barTools,
            this.barSearch,
            this.barViews});
            this.barManager.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories5"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories6"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories7"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories8"))),
            ((DevExpress.XtraBars.BarManagerCategory)(res.GetObject("barManager.Categories9")))});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockControls.Add(this.standaloneBarDockControlSystemTrace);
            this.barManager.DockManager = this.dockManager;
            this.barManager.Form = this;
            this.barManager.Images = this.imageList;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItemProject,
            this.barButtonItemNew,
            this.barButtonItemOpen,
            this.barSubItemRecentProjects,
            this.barListItemRecentProjects,
            this.barButtonItemSave,
            this.barButtonItemSaveAs,
            this.barButtonItemPrintPreview,
            this.barButtonItemPrintParameter,
            this.barButtonItemPrint,
            this.barButtonItemExit,
            this.barSubItemViews,
            this.barSubItemEdit,
            this.barButtonItemUndo,
            this.barButtonItemRedo,
            this.barButtonItemCut,
            this.barButtonItemCopy,
            this.barButtonItemPaste,
            this.barButtonItemDelete,
            this.barButtonItemRename,
            this.barButtonItemImportDevice,
            this.barButtonItemExportDevice,
            this.barSubItemDevice,
            this.barSubItemOptions,
            this.barSubItemLanguage,
            this.barCheckItemGerman,
            this.barCheckItemEnglish,
            this.barSubItemPhaseIdentifier,
            this.barCheckItemIEC,
            this.barCheckItemUL,
            this.barSubItemTemperatureUnit,
            this.barCheckItemCelsius,
            this.barCheckItemFahrenheit,
            this.barCheckItemOpenLastProject,
            this.barCheckItemShowVersion,
            this.barButtonItemResetDialogDisplay,
            this.barSubItemHelp,
            this.barButtonItemHelpContents,
            this.barButtonItemHelpIndex,
            this.barButtonItemHelpSearch,
            this.barButtonItemHelpSupportService,
            this.barButtonItemHelpAbout,
            this.barSubItemAdd,
            this.barSubItemWindows,
            this.barButtonItemRestoreLayout,
            this.barButtonItemSetPGPCInterface,
            this.barCheckItemActivateOnlineView,
            this.barEditItemMRUEdit,
            this.barButtonItemBackward,
            this.barButtonItemForward,
            this.barButtonItemLibrary,
            this.barButtonItemProject,
            this.barButtonItemGatewayHierarchy,
            this.barButtonItemSystemTrace,
            this.barButtonItemQuickSearchResults,
            this.barButtonItemImportSimarisDevices,
            this.barButtonItemClearSystemTrace,
            this.barButtonItemChecks,
            this.barButtonItemCheckForUpdates,
            this.barStaticItemNumberOfSelItems,
            this.barStaticItemMain,
            this.barStaticItemOnlineState,
            this.barButtonItemOpenDevice,
            this.barSubItemDeviceToken,
            this.barButtonItemDigitalOutputControl,
            this.barSubItemReset,
            this.barButtonItemResetToFactoryDefaults,
            this.barButtonItemResetDevice,
            this.barButtonItemResetMaximums,
            this.barButtonItemResetMinimums,
            this.barButtonItemResetDiagStati,
            this.barCheckItemCockpitProperties,
            this.barCheckItemCockpitCommunication,
            this.barCheckItemCockpitOnlineValue,
            this.barCheckItemCockpitOverview,
            this.barCheckItemCockpitVoltage,
            this.barCheckItemCockpitCurrent,
            this.barCheckItemCockpitPower,
            this.barCheckItemCockpitEnergy,
            this.barCheckItemCockpitTrips,
            this.barCheckItemCockpitWarnings,
            this.barCheckItemCockpitThresholdWarnings,
            this.barCheckItemCockpitMaintenanceAndStatistic,
            this.barCheckItemCockpitDigitalIO,
            this.barCheckItemStatisticalData,
            this.barCheckItemCockpitHarmonicVoltage,
            this.barCheckItemCockpitHarmonicCurrent,
            this.barCheckItemCockpitWaveform,
            this.barCheckItemCockpitTripLog,
            this.barCheckItemCockpitMessageLog,
            this.barCheckItemCockpitLoadProfile,
            this.barCheckItemCockpitTripCurve,
            this.barCheckItemCockpitBreakerTests,
            this.barSubItemAccessProtection,
            this.barButtonItemEnableDisable,
            this.barButtonItemChangePassword,
            this.barButtonItemUpdateDeviceFirmware,
            this.barSubItemUpdate,
            this.barButtonItemUpdateBootloader,
            this.barButtonItemUpdateLanguagePack,
            this.barButtonItemTarifSwitch,
            this.barButtonItemResetEnergyCounters,
            this.barButtonItemSetBlinkingMode,
            this.barButtonItemUpdateModulePACProfibusFirmware,
            this.barButtonItemUpdateModulePACProfinetFirmware,
            this.barButtonItemDateAndTimeSettings,
            this.barButtonItemReadLoadProfile,
            this.barButtonItemReadDailyEnergyCounters,
            this.barSubItemProcessEnergy,
            this.barButtonItemProcessEnergyStart,
            this.barButtonItemProcessEnergyStop,
            this.barButtonItemProcessEnergySaveReset,
            this.barButtonItemProcessEnergyReset,
            this.barButtonItemResetLoadProfile,
            this.barButtonItemUpdateModuleDidoFirmware,
            this.barButtonItemRCDTest,
            this.barButtonItemExportDiagnosticData,
            this.barSubItemEFBCommands,
            this.barButtonItemActivateEFBTest,
            this.barButtonItemDeactivateEFBTest,
            this.barButtonItemResetExtrema,
            this.barButtonItemUpdateComAccCanFirmwareZip,
            this.barButtonItemCommParamsAutoDetection,
            this.barButtonItemSynchDevice,
            this.barButtonItemDelMaintCounters,
            this.barButtonItemLastTripMessage,
            this.barButtonItemDelMinMaxTemps,
            this.barSubItemSwitch,
            this.barButtonItemSetUserOutput,
            this.barButtonItemResetUserOutput,
            this.barButtonItemSwitchUserOutModeTrip,
            this.barButtonItemReboot,
            this.barButtonItemActivateETU,
            this.barButtonItemDeactivateETU,
            this.barCheckItemStatus,
            this.barButtonItemResetSavedPasswords,
            this.barSubItemDcpInterface,
            this.barButtonItemCheckForInternalUpdates,
            this.barButtonItemMassExportDiagnosticData,
            this.barButtonItemRestoreEnergyCounters,
            this.barButtonItemOSSTexts,
            this.barButtonItemManagePasswords,
            this.barButtonItemSearchDevices,
            this.barButtonItemMassOperations,
            this.barButtonItem1,
            this.barButtonRescanSensorBus,
            this.barButtonItem2,
            this.barButtonItemUpdateModuleNConductorFirmware,
            this.barButtonItemPrintParameters,
            this.barButtonItem3,
            this.barButtonItemReadFw,
            this.barButtonItem4,
            this.barButtonSetWriteProtection,
            this.barButtonItemSubnetFirewall,
            this.barCheckItemCockpitSecurity,
            this.barCheckItem1,
            this.barSubItem1,
            this.barCheckItemAggregationLog,
            this.barCheckItemCockpitWebAdministration,
            this.barCheckItemCockpitWebAdministration_,
            this.barButtonItemTripTest,
            this.barButtonItem5,
            this.barButtonItemRemoteOutput,
            this.barCheckItemCockpitDailyMonthlyEnergyCounter,
            this.barCheckItemOfflineCheckWarning,
            this.barSubItemAutomaticVersionCheck,
            this.barCheckItemDeviceFirmwareCheck,
            this.barCheckItemPowerconfigVersionCheck,
            this.barButtonItemActivateRemoteVariable,
            this.barButtonItemDeactivateRemoteVariable,
            this.barButtonItem6,
            this.barButtonItemMassOperationOptions,
            this.barSubItemRemoteVariable,
            this.barCheckItemCockpitMeasureHistory,
            this.barButtonItemResetAlarms,
            this.barButtonItemResetLimits,
            this.barButtonItemResetPartialHour,
            this.barButtonItemAllHourCounters,
            this.barButtonItem7,
            this.barButtonItemTarifSwitchPAC1600,
            this.barStaticItem1,
            this.barButtonItem8,
            this.barButtonItemExportProject,
            this.barButtonItemImportProject,
            this.barButtonItem9,
            this.barCheckItemCockpitCloud,
            this.barCheckItem3,
            this.barButtonItem10,
            this.barSubItem2,
            this.barButtonItemDisableParameterSetOnUserInput,
            this.barButtonItemEnableParameterSetonUserInput,
            this.barButtonItemSetUserOutputtoParameterSet,
            this.barButtonItem11,
            this.barSubItem3,
            this.barButtonItemUpdateCom35DeviceFirmware,
            this.ResetStatusMaintenanceWarning,
            this.barCheckItemCockpitITICCurve,
            this.barCheckItemCockpitITIC,
            this.barButtonItemRecoverUpdateMode,
            this.barCheckItemCockpitAggregationLog,
            this.barSubItem4,
            this.barSubItem5,
            this.barSubItem6,
            this.barButtonItemInternalWebServerState,
            this.barButtonItem12,
            this.barSubItemStartStopServices,
            this.barButtonItem13,
            this.barSubItemInternal,
            this.barButtonItemWebServerService,
            this.barButtonItemIdentification,
            this.barButtonItemMonitoring,
            this.barButtonItemArchive,
            this.barButtonItemIGateway,
            this.barSubItemExternal,
            this.barButtonItemExWebServer,
            this.barButtonItemExIdentification,
            this.barButtonItemExGateway,
            this.barButtonItemMindsphere,
            this.barButtonItem14,
            this.barButtonItemDeleteSecurityDatabase,
            this.barSubItemBluetooth,
            this.barButtonItemEnableBluetooth,
            this.barButtonItemDisableBluetooth,
            this.barButtonItem17,
            this.barButtonItemBluetoothLock,
            this.barButtonItem19,
            this.barButtonItemBluetoothUnlock,
            this.barButtonItemResetPasskey,
            this.barCheckItemServiceCockpit,
            this.barButtonItemEnergyValueReport,
            this.barCheckItemPowerQualityCockpit,
            this.barCheckItemCockpitFeatures,
            this.barButtonItemResetTripCounter,
            this.barButtonItemResetLogEtu,
            this.barButtonItemResetLogBss,
            this.barButtonItemResetWearLeveling,
            this.barButtonItemResetErrorFlags,
            this.barButtonItemUpdateBlueModuleDeviceFirmware,
            this.barButtonItemResetMaintenanceData,
            this.barButtonItemResetInspectionDiag,
            this.barSubItemSetBlinkingModes,
            this.barButtonItemIdentifyIoModule0,
            this.barButtonItemIdentifyIoModule1,
            this.barButtonItemIdentifyIoModule2,
            this.barButtonItemIdentifyIoModule3,
            this.barButtonItemIdentifyIoModule4,
            this.barButtonItemIdentifyComRoleA,
            this.barButtonItemIdentifyComRoleB,
            this.barButtonItemSetParameterSet,
            this.barButtonItemSetDasPlus,
            this.barCheckItemCockpitAlarms,
            this.barSubItemOutput,
            this.barSubItemFirmwareUpdate,
            this.barButtonItemUpdateFirmETU600,
            this.barButtonItemUpdateFirmBSS200,
            this.barButtonItemUpdateFirmTUI600,
            this.barButtonItemUpdateFirmComA,
            this.barButtonItemUpdateFirmComB,
            this.barButtonItemUpdateFirmIOM230_1,
            this.barButtonItemUpdateFirmIOM230_2,
            this.barButtonItemUpdateFirmIOM230_3,
            this.barButtonItemUpdateFirmIOM230_4,
            this.barButtonItemUpdateFirmIOM230_5,
            this.barButtonItemResetEnergyCounter,
            this.barSubItemIOM230_1,
            this.barSubItemIOM230_2,
            this.barSubItemIOM230_3,
            this.barSubItemIOM230_4,
            this.barSubItemIOM230_5,
            this.barButtonItemIOM_1_Output0,
            this.barButtonItemIOM_1_Output1,
            this.barButtonItemIOM_1_Output2,
            this.barButtonItemIOM_2_Output0,
            this.barButtonItemIOM_2_Output1,
            this.barButtonItemIOM_2_Output2,
            this.barButtonItemIOM_3_Output0,
            this.barButtonItemIOM_3_Output1,
            this.barButtonItemIOM_3_Output2,
            this.barButtonItemIOM_4_Output0,
            this.barButtonItemIOM_4_Output1,
            this.barButtonItemIOM_4_Output2,
            this.barButtonItemIOM_5_Output0,
            this.barButtonItemIOM_5_Output1,
            this.barButtonItemIOM_5_Output2,
            this.barSubItemResetOutput,
            this.barSubItemResetIOM230_1,
            this.barSubItemResetIOM230_2,
            this.barSubItemResetIOM230_4,
            this.barSubItemResetIOM230_5,
            this.barSubItemResetIOM230_3,
            this.barButtonItemResetIOM_1_Output0,
            this.barButtonItemResetIOM_1_Output1,
            this.barButtonItemResetIOM_1_Output2,
            this.barButtonItemResetIOM_2_Output0,
            this.barButtonItemResetIOM_2_Output1,
            this.barButtonItemResetIOM_2_Output2,
            this.barButtonItemResetIOM_3_Output0,
            this.barButtonItemResetIOM_3_Output1,
            this.barButtonItemResetIOM_3_Output2,
            this.barButtonItemResetIOM_4_Output0,
            this.barButtonItemResetIOM_4_Output1,
            this.barButtonItemResetIOM_4_Output2,
            this.barButtonItemResetIOM_5_Output0,
            this.barButtonItemResetIOM_5_Output1,
            this.barButtonItemResetIOM_5_Output2});
            this.barManager.MainMenu = this.barMainMenu;
            this.barManager.MaxItemId = 427;
            this.barManager.MdiMenuMergeStyle = DevExpress.XtraBars.BarMdiMenuMergeStyle.Never;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMRUEditQuickSearch});
            this.barManager.ShowFullMenus = true;
            this.barManager.ShowFullMenusAfterDelay = false;
            this.barManager.StatusBar = this.barStatus;
            this.barManager.ShortcutItemClick += new DevExpress.XtraBars.ShortcutItemClickEventHandler(this.barManager_ShortcutItemClick);
            this.barManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager_ItemClick);
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "MainMenu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemProject),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemViews),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemWindows),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemHelp)});
            this.barMainMenu.OptionsBar.AllowQuickCustomization = false;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
            InitializeComponentPart7();
        }
    }
}
