namespace Siemens.Automation.PMC.PowerConfig
{
    public partial class FormMain
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.barMainMenu.OptionsBar.DisableClose = true;
            this.barMainMenu.OptionsBar.DisableCustomization = true;
            this.barMainMenu.OptionsBar.DrawDragBorder = false;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barMainMenu, "barMainMenu");
            resources.ApplyResources(this.barSubItemProject, "barSubItemProject");
            this.barSubItemProject.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barSubItemProject.Id = 19;
            this.barSubItemProject.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNew),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpen),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemRecentProjects),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSaveAs),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrintPreview, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExit, true)});
            this.barSubItemProject.Name = "barSubItemProject";
            resources.ApplyResources(this.barButtonItemNew, "barButtonItemNew");
            this.barButtonItemNew.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemNew.Id = 0;
            this.barButtonItemNew.ImageIndex = 3;
            this.barButtonItemNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control));
            this.barButtonItemNew.Name = "barButtonItemNew";
            this.barButtonItemNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemNew_ItemClick);
            resources.ApplyResources(this.barButtonItemOpen, "barButtonItemOpen");
            this.barButtonItemOpen.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemOpen.Id = 1;
            this.barButtonItemOpen.ImageIndex = 4;
            this.barButtonItemOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control));
            this.barButtonItemOpen.Name = "barButtonItemOpen";
            this.barButtonItemOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOpen_ItemClick);
            resources.ApplyResources(this.barSubItemRecentProjects, "barSubItemRecentProjects");
            this.barSubItemRecentProjects.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barSubItemRecentProjects.Id = 21;
            this.barSubItemRecentProjects.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barListItemRecentProjects)});
            this.barSubItemRecentProjects.Name = "barSubItemRecentProjects";
            resources.ApplyResources(this.barListItemRecentProjects, "barListItemRecentProjects");
            this.barListItemRecentProjects.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barListItemRecentProjects.Id = 63;
            this.barListItemRecentProjects.Name = "barListItemRecentProjects";
            this.barListItemRecentProjects.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.barListItemRecentProjects_ListItemClick);
            resources.ApplyResources(this.barButtonItemSave, "barButtonItemSave");
            this.barButtonItemSave.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemSave.Id = 3;
            this.barButtonItemSave.ImageIndex = 5;
            this.barButtonItemSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
            this.barButtonItemSave.Name = "barButtonItemSave";
            this.barButtonItemSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSave_ItemClick);
            resources.ApplyResources(this.barButtonItemSaveAs, "barButtonItemSaveAs");
            this.barButtonItemSaveAs.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemSaveAs.Id = 4;
            this.barButtonItemSaveAs.Name = "barButtonItemSaveAs";
            this.barButtonItemSaveAs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSaveAs_ItemClick);
            resources.ApplyResources(this.barButtonItemPrintPreview, "barButtonItemPrintPreview");
            this.barButtonItemPrintPreview.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemPrintPreview.Id = 7;
            this.barButtonItemPrintPreview.ImageIndex = 6;
            this.barButtonItemPrintPreview.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control));
            this.barButtonItemPrintPreview.Name = "barButtonItemPrintPreview";
            this.barButtonItemPrintPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrintPreview_ItemClick);
            resources.ApplyResources(this.barButtonItemPrint, "barButtonItemPrint");
            this.barButtonItemPrint.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemPrint.Id = 8;
            this.barButtonItemPrint.ImageIndex = 7;
            this.barButtonItemPrint.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
            this.barButtonItemPrint.Name = "barButtonItemPrint";
            this.barButtonItemPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrint_ItemClick);
            resources.ApplyResources(this.barButtonItemExit, "barButtonItemExit");
            this.barButtonItemExit.CategoryGuid = new System.Guid("30b90981-3686-4f1c-9488-97da08a5947b");
            this.barButtonItemExit.Id = 10;
            this.barButtonItemExit.Name = "barButtonItemExit";
            this.barButtonItemExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExit_ItemClick);
            resources.ApplyResources(this.barSubItemEdit, "barSubItemEdit");
            this.barSubItemEdit.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barSubItemEdit.Id = 34;
            this.barSubItemEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCut, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRename),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportDevice, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportDevice)});
            this.barSubItemEdit.Name = "barSubItemEdit";
            resources.ApplyResources(this.barButtonItemUndo, "barButtonItemUndo");
            this.barButtonItemUndo.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemUndo.Id = 25;
            this.barButtonItemUndo.ImageIndex = 8;
            this.barButtonItemUndo.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control));
            this.barButtonItemUndo.Name = "barButtonItemUndo";
            this.barButtonItemUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUndo_ItemClick);
            resources.ApplyResources(this.barButtonItemRedo, "barButtonItemRedo");
            this.barButtonItemRedo.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemRedo.Id = 26;
            this.barButtonItemRedo.ImageIndex = 9;
            this.barButtonItemRedo.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control));
            this.barButtonItemRedo.Name = "barButtonItemRedo";
            this.barButtonItemRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRedo_ItemClick);
            resources.ApplyResources(this.barButtonItemCut, "barButtonItemCut");
            this.barButtonItemCut.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemCut.Id = 27;
            this.barButtonItemCut.ImageIndex = 10;
            this.barButtonItemCut.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control));
            this.barButtonItemCut.Name = "barButtonItemCut";
            this.barButtonItemCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCut_ItemClick);
            resources.ApplyResources(this.barButtonItemCopy, "barButtonItemCopy");
            this.barButtonItemCopy.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemCopy.Id = 28;
            this.barButtonItemCopy.ImageIndex = 11;
            this.barButtonItemCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control));
            this.barButtonItemCopy.Name = "barButtonItemCopy";
            this.barButtonItemCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCopy_ItemClick);
            resources.ApplyResources(this.barButtonItemPaste, "barButtonItemPaste");
            this.barButtonItemPaste.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemPaste.Id = 29;
            this.barButtonItemPaste.ImageIndex = 12;
            this.barButtonItemPaste.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control));
            this.barButtonItemPaste.Name = "barButtonItemPaste";
            this.barButtonItemPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPaste_ItemClick);
            resources.ApplyResources(this.barButtonItemDelete, "barButtonItemDelete");
            this.barButtonItemDelete.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemDelete.Id = 30;
            this.barButtonItemDelete.ImageIndex = 13;
            this.barButtonItemDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Delete));
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            resources.ApplyResources(this.barButtonItemRename, "barButtonItemRename");
            this.barButtonItemRename.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemRename.Id = 66;
            this.barButtonItemRename.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.F2));
            this.barButtonItemRename.Name = "barButtonItemRename";
            this.barButtonItemRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRename_ItemClick);
            resources.ApplyResources(this.barButtonItemImportDevice, "barButtonItemImportDevice");
            this.barButtonItemImportDevice.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemImportDevice.Id = 32;
            this.barButtonItemImportDevice.Name = "barButtonItemImportDevice";
            this.barButtonItemImportDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemImportDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemExportDevice, "barButtonItemExportDevice");
            this.barButtonItemExportDevice.CategoryGuid = new System.Guid("18e4b82a-5365-4602-ad54-1771b73b43cb");
            this.barButtonItemExportDevice.Id = 33;
            this.barButtonItemExportDevice.Name = "barButtonItemExportDevice";
            this.barButtonItemExportDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExportDevice_ItemClick);
            resources.ApplyResources(this.barSubItemDevice, "barSubItemDevice");
            this.barSubItemDevice.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemDevice.Id = 35;
            this.barSubItemDevice.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDateAndTimeSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSetBlinkingMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTripTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemActivateETU),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeactivateETU),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReadLoadProfile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReadDailyEnergyCounters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDigitalOutputControl),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTarifSwitch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTarifSwitchPAC1600),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetEnergyCounters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRCDTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportDiagnosticData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMassExportDiagnosticData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCommParamsAutoDetection),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSynchDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSetWriteProtection),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSubnetFirewall),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportProject, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportProject),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEnergyValueReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemAccessProtection),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemProcessEnergy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemEFBCommands),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemSwitch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemReset),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeleteSecurityDatabase),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemBluetooth),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemUpdate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRestoreEnergyCounters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRescanSensorBus),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemRemoteVariable),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemSetBlinkingModes),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSetParameterSet),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSetDasPlus),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemOutput),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemFirmwareUpdate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemResetOutput)});
            this.barSubItemDevice.Name = "barSubItemDevice";
            resources.ApplyResources(this.barButtonItemDateAndTimeSettings, "barButtonItemDateAndTimeSettings");
            this.barButtonItemDateAndTimeSettings.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDateAndTimeSettings.Id = 154;
            this.barButtonItemDateAndTimeSettings.Name = "barButtonItemDateAndTimeSettings";
            this.barButtonItemDateAndTimeSettings.Tag = "DateAndTimeSettings";
            this.barButtonItemDateAndTimeSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemSetBlinkingMode, "barButtonItemSetBlinkingMode");
            this.barButtonItemSetBlinkingMode.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemSetBlinkingMode.Id = 151;
            this.barButtonItemSetBlinkingMode.Name = "barButtonItemSetBlinkingMode";
            this.barButtonItemSetBlinkingMode.Tag = "SetBlinkingMode";
            this.barButtonItemSetBlinkingMode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemTripTest, "barButtonItemTripTest");
            this.barButtonItemTripTest.Id = 219;
            this.barButtonItemTripTest.Name = "barButtonItemTripTest";
            this.barButtonItemTripTest.Tag = "TripTest";
            this.barButtonItemTripTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemActivateETU, "barButtonItemActivateETU");
            this.barButtonItemActivateETU.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemActivateETU.Id = 183;
            this.barButtonItemActivateETU.Name = "barButtonItemActivateETU";
            this.barButtonItemActivateETU.Tag = "ActivateETU";
            this.barButtonItemActivateETU.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemDeactivateETU, "barButtonItemDeactivateETU");
            this.barButtonItemDeactivateETU.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDeactivateETU.Id = 184;
            this.barButtonItemDeactivateETU.Name = "barButtonItemDeactivateETU";
            this.barButtonItemDeactivateETU.Tag = "DeactivateETU";
            this.barButtonItemDeactivateETU.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemReadLoadProfile, "barButtonItemReadLoadProfile");
            this.barButtonItemReadLoadProfile.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemReadLoadProfile.Id = 155;
            this.barButtonItemReadLoadProfile.Name = "barButtonItemReadLoadProfile";
            this.barButtonItemReadLoadProfile.Tag = "ReadLoadProfile";
            this.barButtonItemReadLoadProfile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemReadDailyEnergyCounters, "barButtonItemReadDailyEnergyCounters");
            this.barButtonItemReadDailyEnergyCounters.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemReadDailyEnergyCounters.Id = 156;
            this.barButtonItemReadDailyEnergyCounters.Name = "barButtonItemReadDailyEnergyCounters";
            this.barButtonItemReadDailyEnergyCounters.Tag = "ReadDailyEnergyCounters";
            this.barButtonItemReadDailyEnergyCounters.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemDigitalOutputControl, "barButtonItemDigitalOutputControl");
            this.barButtonItemDigitalOutputControl.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDigitalOutputControl.Id = 112;
            this.barButtonItemDigitalOutputControl.Name = "barButtonItemDigitalOutputControl";
            this.barButtonItemDigitalOutputControl.Tag = "DigitalOutputControl";
            this.barButtonItemDigitalOutputControl.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemTarifSwitch, "barButtonItemTarifSwitch");
            this.barButtonItemTarifSwitch.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemTarifSwitch.Id = 149;
            this.barButtonItemTarifSwitch.Name = "barButtonItemTarifSwitch";
            this.barButtonItemTarifSwitch.Tag = "TarifSwitch";
            this.barButtonItemTarifSwitch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemTarifSwitchPAC1600, "barButtonItemTarifSwitchPAC1600");
            this.barButtonItemTarifSwitchPAC1600.Id = 240;
            this.barButtonItemTarifSwitchPAC1600.Name = "barButtonItemTarifSwitchPAC1600";
            this.barButtonItemTarifSwitchPAC1600.Tag = "TariffSwitch";
            this.barButtonItemTarifSwitchPAC1600.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetEnergyCounters, "barButtonItemResetEnergyCounters");
            this.barButtonItemResetEnergyCounters.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetEnergyCounters.Id = 150;
            this.barButtonItemResetEnergyCounters.Name = "barButtonItemResetEnergyCounters";
            this.barButtonItemResetEnergyCounters.Tag = "SetCounters";
            this.barButtonItemResetEnergyCounters.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemRCDTest, "barButtonItemRCDTest");
            this.barButtonItemRCDTest.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemRCDTest.Id = 165;
            this.barButtonItemRCDTest.Name = "barButtonItemRCDTest";
            this.barButtonItemRCDTest.Tag = "RCDTest";
            this.barButtonItemRCDTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemExportDiagnosticData, "barButtonItemExportDiagnosticData");
            this.barButtonItemExportDiagnosticData.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemExportDiagnosticData.Id = 166;
            this.barButtonItemExportDiagnosticData.Name = "barButtonItemExportDiagnosticData";
            this.barButtonItemExportDiagnosticData.Tag = "ExportDiagnosticData";
            this.barButtonItemExportDiagnosticData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemMassExportDiagnosticData, "barButtonItemMassExportDiagnosticData");
            this.barButtonItemMassExportDiagnosticData.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemMassExportDiagnosticData.Id = 191;
            this.barButtonItemMassExportDiagnosticData.Name = "barButtonItemMassExportDiagnosticData";
            this.barButtonItemMassExportDiagnosticData.Tag = "MassExportDiagnosticData";
            this.barButtonItemMassExportDiagnosticData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemCommParamsAutoDetection, "barButtonItemCommParamsAutoDetection");
            this.barButtonItemCommParamsAutoDetection.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemCommParamsAutoDetection.Id = 172;
            this.barButtonItemCommParamsAutoDetection.Name = "barButtonItemCommParamsAutoDetection";
            this.barButtonItemCommParamsAutoDetection.Tag = "CommParamsAutoDetection";
            this.barButtonItemCommParamsAutoDetection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemSynchDevice, "barButtonItemSynchDevice");
            this.barButtonItemSynchDevice.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemSynchDevice.Id = 173;
            this.barButtonItemSynchDevice.Name = "barButtonItemSynchDevice";
            this.barButtonItemSynchDevice.Tag = "SynchDevice";
            this.barButtonItemSynchDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonSetWriteProtection, "barButtonSetWriteProtection");
            this.barButtonSetWriteProtection.Id = 211;
            this.barButtonSetWriteProtection.Name = "barButtonSetWriteProtection";
            this.barButtonSetWriteProtection.Tag = "SetWriteProtection";
            this.barButtonSetWriteProtection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemSubnetFirewall, "barButtonItemSubnetFirewall");
            this.barButtonItemSubnetFirewall.Id = 212;
            this.barButtonItemSubnetFirewall.Name = "barButtonItemSubnetFirewall";
            this.barButtonItemSubnetFirewall.Tag = "SubnetFirewall";
            this.barButtonItemSubnetFirewall.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemExportProject, "barButtonItemExportProject");
            this.barButtonItemExportProject.Id = 245;
            this.barButtonItemExportProject.Name = "barButtonItemExportProject";
            this.barButtonItemExportProject.Tag = "ExportProject";
            this.barButtonItemExportProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemImportProject, "barButtonItemImportProject");
            this.barButtonItemImportProject.Id = 246;
            this.barButtonItemImportProject.Name = "barButtonItemImportProject";
            this.barButtonItemImportProject.Tag = "ImportProject";
            this.barButtonItemImportProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemEnergyValueReport, "barButtonItemEnergyValueReport");
            this.barButtonItemEnergyValueReport.Id = 301;
            this.barButtonItemEnergyValueReport.Name = "barButtonItemEnergyValueReport";
            this.barButtonItemEnergyValueReport.Tag = "Report";
            this.barButtonItemEnergyValueReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barSubItemAccessProtection, "barSubItemAccessProtection");
            this.barSubItemAccessProtection.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemAccessProtection.Id = 142;
            this.barSubItemAccessProtection.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEnableDisable),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemChangePassword)});
            this.barSubItemAccessProtection.Name = "barSubItemAccessProtection";
            this.barSubItemAccessProtection.Tag = "AccessProtection";
            resources.ApplyResources(this.barButtonItemEnableDisable, "barButtonItemEnableDisable");
            this.barButtonItemEnableDisable.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemEnableDisable.Id = 143;
            this.barButtonItemEnableDisable.Name = "barButtonItemEnableDisable";
            this.barButtonItemEnableDisable.Tag = "EnableDisable";
            this.barButtonItemEnableDisable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemChangePassword, "barButtonItemChangePassword");
            this.barButtonItemChangePassword.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemChangePassword.Id = 144;
            this.barButtonItemChangePassword.Name = "barButtonItemChangePassword";
            this.barButtonItemChangePassword.Tag = "ChangePassword";
            this.barButtonItemChangePassword.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barSubItemProcessEnergy, "barSubItemProcessEnergy");
            this.barSubItemProcessEnergy.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemProcessEnergy.Id = 157;
            this.barSubItemProcessEnergy.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemProcessEnergyStart),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemProcessEnergyStop),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemProcessEnergySaveReset),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemProcessEnergyReset)});
            this.barSubItemProcessEnergy.Name = "barSubItemProcessEnergy";
            this.barSubItemProcessEnergy.Tag = "ProcessEnergy";
            resources.ApplyResources(this.barButtonItemProcessEnergyStart, "barButtonItemProcessEnergyStart");
            this.barButtonItemProcessEnergyStart.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemProcessEnergyStart.Id = 158;
            this.barButtonItemProcessEnergyStart.Name = "barButtonItemProcessEnergyStart";
            this.barButtonItemProcessEnergyStart.Tag = "ProcessEnergyStart";
            this.barButtonItemProcessEnergyStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemProcessEnergyStop, "barButtonItemProcessEnergyStop");
            this.barButtonItemProcessEnergyStop.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemProcessEnergyStop.Id = 159;
            this.barButtonItemProcessEnergyStop.Name = "barButtonItemProcessEnergyStop";
            this.barButtonItemProcessEnergyStop.Tag = "ProcessEnergyStop";
            this.barButtonItemProcessEnergyStop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemProcessEnergySaveReset, "barButtonItemProcessEnergySaveReset");
            this.barButtonItemProcessEnergySaveReset.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemProcessEnergySaveReset.Id = 160;
            this.barButtonItemProcessEnergySaveReset.Name = "barButtonItemProcessEnergySaveReset";
            this.barButtonItemProcessEnergySaveReset.Tag = "ProcessEnergySaveReset";
            this.barButtonItemProcessEnergySaveReset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemProcessEnergyReset, "barButtonItemProcessEnergyReset");
            this.barButtonItemProcessEnergyReset.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemProcessEnergyReset.Id = 161;
            this.barButtonItemProcessEnergyReset.Name = "barButtonItemProcessEnergyReset";
            this.barButtonItemProcessEnergyReset.Tag = "ProcessEnergyReset";
            this.barButtonItemProcessEnergyReset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barSubItemEFBCommands, "barSubItemEFBCommands");
            this.barSubItemEFBCommands.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemEFBCommands.Id = 167;
            this.barSubItemEFBCommands.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemActivateEFBTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDeactivateEFBTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRemoteOutput)});
            this.barSubItemEFBCommands.Name = "barSubItemEFBCommands";
            this.barSubItemEFBCommands.Tag = "EFBCommands";
            resources.ApplyResources(this.barButtonItemActivateEFBTest, "barButtonItemActivateEFBTest");
            this.barButtonItemActivateEFBTest.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemActivateEFBTest.Id = 168;
            this.barButtonItemActivateEFBTest.Name = "barButtonItemActivateEFBTest";
            this.barButtonItemActivateEFBTest.Tag = "ActivateEFBTest";
            this.barButtonItemActivateEFBTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemDeactivateEFBTest, "barButtonItemDeactivateEFBTest");
            this.barButtonItemDeactivateEFBTest.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDeactivateEFBTest.Id = 169;
            this.barButtonItemDeactivateEFBTest.Name = "barButtonItemDeactivateEFBTest";
            this.barButtonItemDeactivateEFBTest.Tag = "DeactivateEFBTest";
            this.barButtonItemDeactivateEFBTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemRemoteOutput, "barButtonItemRemoteOutput");
            this.barButtonItemRemoteOutput.Id = 221;
            this.barButtonItemRemoteOutput.Name = "barButtonItemRemoteOutput";
            this.barButtonItemRemoteOutput.Tag = "DigitalOutputControl";
            this.barButtonItemRemoteOutput.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barSubItemSwitch, "barSubItemSwitch");
            this.barSubItemSwitch.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemSwitch.Id = 177;
            this.barSubItemSwitch.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSetUserOutput),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetUserOutput),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSwitchUserOutModeTrip),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSetUserOutputtoParameterSet),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEnableParameterSetonUserInput),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSetUserOutput),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDisableParameterSetOnUserInput)});
            this.barSubItemSwitch.Name = "barSubItemSwitch";
            this.barSubItemSwitch.Tag = "Switch";
            resources.ApplyResources(this.barButtonItemSetUserOutput, "barButtonItemSetUserOutput");
            this.barButtonItemSetUserOutput.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemSetUserOutput.Id = 178;
            this.barButtonItemSetUserOutput.Name = "barButtonItemSetUserOutput";
            this.barButtonItemSetUserOutput.Tag = "SetUserOutput";
            this.barButtonItemSetUserOutput.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetUserOutput, "barButtonItemResetUserOutput");
            this.barButtonItemResetUserOutput.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetUserOutput.Id = 179;
            this.barButtonItemResetUserOutput.Name = "barButtonItemResetUserOutput";
            this.barButtonItemResetUserOutput.Tag = "ResetUserOutput";
            this.barButtonItemResetUserOutput.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemSwitchUserOutModeTrip, "barButtonItemSwitchUserOutModeTrip");
            this.barButtonItemSwitchUserOutModeTrip.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemSwitchUserOutModeTrip.Id = 180;
            this.barButtonItemSwitchUserOutModeTrip.Name = "barButtonItemSwitchUserOutModeTrip";
            this.barButtonItemSwitchUserOutModeTrip.Tag = "SwitchUserOutModeTrip";
            this.barButtonItemSwitchUserOutModeTrip.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemSetUserOutputtoParameterSet, "barButtonItemSetUserOutputtoParameterSet");
            this.barButtonItemSetUserOutputtoParameterSet.Id = 260;
            this.barButtonItemSetUserOutputtoParameterSet.Name = "barButtonItemSetUserOutputtoParameterSet";
            this.barButtonItemSetUserOutputtoParameterSet.Tag = "SetUserOutputtoParameterSet";
            this.barButtonItemSetUserOutputtoParameterSet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemEnableParameterSetonUserInput, "barButtonItemEnableParameterSetonUserInput");
            this.barButtonItemEnableParameterSetonUserInput.Id = 259;
            this.barButtonItemEnableParameterSetonUserInput.Name = "barButtonItemEnableParameterSetonUserInput";
            this.barButtonItemEnableParameterSetonUserInput.Tag = "EnableParameterSetonUserInput";
            this.barButtonItemEnableParameterSetonUserInput.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemDisableParameterSetOnUserInput, "barButtonItemDisableParameterSetOnUserInput");
            this.barButtonItemDisableParameterSetOnUserInput.Id = 256;
            this.barButtonItemDisableParameterSetOnUserInput.Name = "barButtonItemDisableParameterSetOnUserInput";
            this.barButtonItemDisableParameterSetOnUserInput.Tag = "DisableParameterSetOnUserInput";
            this.barButtonItemDisableParameterSetOnUserInput.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barSubItemReset, "barSubItemReset");
            this.barSubItemReset.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemReset.Id = 113;
            this.barSubItemReset.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReboot),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetDevice),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetToFactoryDefaults),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetMaximums, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetMinimums),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetExtrema),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelMinMaxTemps),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetDiagStati),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelMaintCounters),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetLoadProfile),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLastTripMessage),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetAlarms),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetLimits),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetPartialHour),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAllHourCounters),
            new DevExpress.XtraBars.LinkPersistInfo(this.ResetStatusMaintenanceWarning),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetTripCounter),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetLogEtu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetLogBss),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetWearLeveling),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetErrorFlags),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetMaintenanceData),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetInspectionDiag),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemResetEnergyCounter)});
            this.barSubItemReset.Name = "barSubItemReset";
            this.barSubItemReset.Tag = "Reset";
            resources.ApplyResources(this.barButtonItemReboot, "barButtonItemReboot");
            this.barButtonItemReboot.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemReboot.Id = 181;
            this.barButtonItemReboot.Name = "barButtonItemReboot";
            this.barButtonItemReboot.Tag = "Reboot";
            this.barButtonItemReboot.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetDevice, "barButtonItemResetDevice");
            this.barButtonItemResetDevice.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetDevice.Id = 115;
            this.barButtonItemResetDevice.Name = "barButtonItemResetDevice";
            this.barButtonItemResetDevice.Tag = "ResetDevice";
            this.barButtonItemResetDevice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetToFactoryDefaults, "barButtonItemResetToFactoryDefaults");
            this.barButtonItemResetToFactoryDefaults.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetToFactoryDefaults.Id = 114;
            this.barButtonItemResetToFactoryDefaults.Name = "barButtonItemResetToFactoryDefaults";
            this.barButtonItemResetToFactoryDefaults.Tag = "ResetToFactoryDefaults";
            this.barButtonItemResetToFactoryDefaults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetMaximums, "barButtonItemResetMaximums");
            this.barButtonItemResetMaximums.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetMaximums.Id = 116;
            this.barButtonItemResetMaximums.Name = "barButtonItemResetMaximums";
            this.barButtonItemResetMaximums.Tag = "ResetMaximums";
            this.barButtonItemResetMaximums.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetMinimums, "barButtonItemResetMinimums");
            this.barButtonItemResetMinimums.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetMinimums.Id = 117;
            this.barButtonItemResetMinimums.Name = "barButtonItemResetMinimums";
            this.barButtonItemResetMinimums.Tag = "ResetMinimums";
            this.barButtonItemResetMinimums.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetExtrema, "barButtonItemResetExtrema");
            this.barButtonItemResetExtrema.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetExtrema.Id = 170;
            this.barButtonItemResetExtrema.Name = "barButtonItemResetExtrema";
            this.barButtonItemResetExtrema.Tag = "ResetExtrema";
            this.barButtonItemResetExtrema.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemDelMinMaxTemps, "barButtonItemDelMinMaxTemps");
            this.barButtonItemDelMinMaxTemps.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDelMinMaxTemps.Id = 176;
            this.barButtonItemDelMinMaxTemps.Name = "barButtonItemDelMinMaxTemps";
            this.barButtonItemDelMinMaxTemps.Tag = "DelMinMaxTemps";
            this.barButtonItemDelMinMaxTemps.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            resources.ApplyResources(this.barButtonItemResetDiagStati, "barButtonItemResetDiagStati");
            this.barButtonItemResetDiagStati.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetDiagStati.Id = 118;
            this.barButtonItemResetDiagStati.Name = "barButtonItemResetDiagStati";
            this.barButtonItemResetDiagStati.Tag = "ResetDiagStati";
            this.barButtonItemResetDiagStati.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
        }
    }
}
