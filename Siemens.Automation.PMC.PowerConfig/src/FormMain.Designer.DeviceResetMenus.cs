namespace Siemens.Automation.PMC.PowerConfig {
    #region Using Directives

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using Siemens.Automation.PMC.Controls.Navigation;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    #endregion

    partial class FormMain {
        private void InitializeComponentPart3() {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            // 
            // barButtonItemDelMaintCounters
            // 
            resources.ApplyResources(this.barButtonItemDelMaintCounters, "barButtonItemDelMaintCounters");
            this.barButtonItemDelMaintCounters.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDelMaintCounters.Id = 174;
            this.barButtonItemDelMaintCounters.Name = "barButtonItemDelMaintCounters";
            this.barButtonItemDelMaintCounters.Tag = "DelMaintCounters";
            this.barButtonItemDelMaintCounters.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetLoadProfile
            // 
            resources.ApplyResources(this.barButtonItemResetLoadProfile, "barButtonItemResetLoadProfile");
            this.barButtonItemResetLoadProfile.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetLoadProfile.Id = 163;
            this.barButtonItemResetLoadProfile.Name = "barButtonItemResetLoadProfile";
            this.barButtonItemResetLoadProfile.Tag = "ResetLoadProfile";
            this.barButtonItemResetLoadProfile.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemLastTripMessage
            // 
            resources.ApplyResources(this.barButtonItemLastTripMessage, "barButtonItemLastTripMessage");
            this.barButtonItemLastTripMessage.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemLastTripMessage.Id = 175;
            this.barButtonItemLastTripMessage.Name = "barButtonItemLastTripMessage";
            this.barButtonItemLastTripMessage.Tag = "LastTripMessage";
            this.barButtonItemLastTripMessage.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetAlarms
            // 
            resources.ApplyResources(this.barButtonItemResetAlarms, "barButtonItemResetAlarms");
            this.barButtonItemResetAlarms.Id = 235;
            this.barButtonItemResetAlarms.Name = "barButtonItemResetAlarms";
            this.barButtonItemResetAlarms.Tag = "ResetAlarms";
            this.barButtonItemResetAlarms.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetLimits
            // 
            resources.ApplyResources(this.barButtonItemResetLimits, "barButtonItemResetLimits");
            this.barButtonItemResetLimits.Id = 236;
            this.barButtonItemResetLimits.Name = "barButtonItemResetLimits";
            this.barButtonItemResetLimits.Tag = "ResetLimits";
            this.barButtonItemResetLimits.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetPartialHour
            // 
            resources.ApplyResources(this.barButtonItemResetPartialHour, "barButtonItemResetPartialHour");
            this.barButtonItemResetPartialHour.Id = 237;
            this.barButtonItemResetPartialHour.Name = "barButtonItemResetPartialHour";
            this.barButtonItemResetPartialHour.Tag = "ResetPartialHour";
            this.barButtonItemResetPartialHour.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemAllHourCounters
            // 
            resources.ApplyResources(this.barButtonItemAllHourCounters, "barButtonItemAllHourCounters");
            this.barButtonItemAllHourCounters.Id = 238;
            this.barButtonItemAllHourCounters.Name = "barButtonItemAllHourCounters";
            this.barButtonItemAllHourCounters.Tag = "ResetAllHourCounters";
            this.barButtonItemAllHourCounters.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // ResetStatusMaintenanceWarning
            // 
            resources.ApplyResources(this.ResetStatusMaintenanceWarning, "ResetStatusMaintenanceWarning");
            this.ResetStatusMaintenanceWarning.Id = 265;
            this.ResetStatusMaintenanceWarning.Name = "ResetStatusMaintenanceWarning";
            this.ResetStatusMaintenanceWarning.Tag = "ResetStatusMaintenanceWarning";
            this.ResetStatusMaintenanceWarning.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetTripCounter
            // 
            resources.ApplyResources(this.barButtonItemResetTripCounter, "barButtonItemResetTripCounter");
            this.barButtonItemResetTripCounter.Id = 309;
            this.barButtonItemResetTripCounter.Name = "barButtonItemResetTripCounter";
            this.barButtonItemResetTripCounter.Tag = "ResetTripCounter";
            this.barButtonItemResetTripCounter.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetLogEtu
            // 
            resources.ApplyResources(this.barButtonItemResetLogEtu, "barButtonItemResetLogEtu");
            this.barButtonItemResetLogEtu.Id = 310;
            this.barButtonItemResetLogEtu.Name = "barButtonItemResetLogEtu";
            this.barButtonItemResetLogEtu.Tag = "ResetLogEtu";
            this.barButtonItemResetLogEtu.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetLogBss
            // 
            resources.ApplyResources(this.barButtonItemResetLogBss, "barButtonItemResetLogBss");
            this.barButtonItemResetLogBss.Id = 311;
            this.barButtonItemResetLogBss.Name = "barButtonItemResetLogBss";
            this.barButtonItemResetLogBss.Tag = "ResetLogBss";
            this.barButtonItemResetLogBss.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetWearLeveling
            // 
            resources.ApplyResources(this.barButtonItemResetWearLeveling, "barButtonItemResetWearLeveling");
            this.barButtonItemResetWearLeveling.Id = 312;
            this.barButtonItemResetWearLeveling.Name = "barButtonItemResetWearLeveling";
            this.barButtonItemResetWearLeveling.Tag = "ResetWearLeveling";
            this.barButtonItemResetWearLeveling.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetErrorFlags
            // 
            resources.ApplyResources(this.barButtonItemResetErrorFlags, "barButtonItemResetErrorFlags");
            this.barButtonItemResetErrorFlags.Id = 313;
            this.barButtonItemResetErrorFlags.Name = "barButtonItemResetErrorFlags";
            this.barButtonItemResetErrorFlags.Tag = "ResetErrorFlags";
            this.barButtonItemResetErrorFlags.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetMaintenanceData
            // 
            resources.ApplyResources(this.barButtonItemResetMaintenanceData, "barButtonItemResetMaintenanceData");
            this.barButtonItemResetMaintenanceData.Id = 314;
            this.barButtonItemResetMaintenanceData.Name = "barButtonItemResetMaintenanceData";
            this.barButtonItemResetMaintenanceData.Tag = "ResetMaintenanceData";
            this.barButtonItemResetMaintenanceData.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetInspectionDiag
            // 
            resources.ApplyResources(this.barButtonItemResetInspectionDiag, "barButtonItemResetInspectionDiag");
            this.barButtonItemResetInspectionDiag.Id = 315;
            this.barButtonItemResetInspectionDiag.Name = "barButtonItemResetInspectionDiag";
            this.barButtonItemResetInspectionDiag.Tag = "ResetInspectionDiag";
            this.barButtonItemResetInspectionDiag.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetEnergyCounter
            // 
            resources.ApplyResources(this.barButtonItemResetEnergyCounter, "barButtonItemResetEnergyCounter");
            this.barButtonItemResetEnergyCounter.Id = 368;
            this.barButtonItemResetEnergyCounter.Name = "barButtonItemResetEnergyCounter";
            this.barButtonItemResetEnergyCounter.Tag = "ResetEnergyCounter";
            this.barButtonItemResetEnergyCounter.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemDeleteSecurityDatabase
            // 
            resources.ApplyResources(this.barButtonItemDeleteSecurityDatabase, "barButtonItemDeleteSecurityDatabase");
            this.barButtonItemDeleteSecurityDatabase.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDeleteSecurityDatabase.Id = 291;
            this.barButtonItemDeleteSecurityDatabase.Name = "barButtonItemDeleteSecurityDatabase";
            this.barButtonItemDeleteSecurityDatabase.Tag = "DeleteSecurityDatabase";
            this.barButtonItemDeleteSecurityDatabase.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemBluetooth
            // 
            resources.ApplyResources(this.barSubItemBluetooth, "barSubItemBluetooth");
            this.barSubItemBluetooth.Id = 292;
            this.barSubItemBluetooth.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemEnableBluetooth), new LinkPersistInfo(this.barButtonItemDisableBluetooth), new LinkPersistInfo(this.barButtonItemBluetoothLock), new LinkPersistInfo(this.barButtonItemBluetoothUnlock), new LinkPersistInfo(this.barButtonItemResetPasskey)});
            this.barSubItemBluetooth.Name = "barSubItemBluetooth";
            this.barSubItemBluetooth.Tag = "Bluetooth";
            // 
            // barButtonItemEnableBluetooth
            // 
            resources.ApplyResources(this.barButtonItemEnableBluetooth, "barButtonItemEnableBluetooth");
            this.barButtonItemEnableBluetooth.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemEnableBluetooth.Id = 293;
            this.barButtonItemEnableBluetooth.Name = "barButtonItemEnableBluetooth";
            this.barButtonItemEnableBluetooth.Tag = "EnableBluetooth";
            this.barButtonItemEnableBluetooth.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemDisableBluetooth
            // 
            resources.ApplyResources(this.barButtonItemDisableBluetooth, "barButtonItemDisableBluetooth");
            this.barButtonItemDisableBluetooth.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDisableBluetooth.Id = 294;
            this.barButtonItemDisableBluetooth.Name = "barButtonItemDisableBluetooth";
            this.barButtonItemDisableBluetooth.Tag = "DisableBluetooth";
            this.barButtonItemDisableBluetooth.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemBluetoothLock
            // 
            resources.ApplyResources(this.barButtonItemBluetoothLock, "barButtonItemBluetoothLock");
            this.barButtonItemBluetoothLock.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemBluetoothLock.Id = 296;
            this.barButtonItemBluetoothLock.Name = "barButtonItemBluetoothLock";
            this.barButtonItemBluetoothLock.Tag = "BluetoothLock";
            this.barButtonItemBluetoothLock.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemBluetoothUnlock
            // 
            resources.ApplyResources(this.barButtonItemBluetoothUnlock, "barButtonItemBluetoothUnlock");
            this.barButtonItemBluetoothUnlock.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemBluetoothUnlock.Id = 298;
            this.barButtonItemBluetoothUnlock.Name = "barButtonItemBluetoothUnlock";
            this.barButtonItemBluetoothUnlock.Tag = "BluetoothUnlock";
            this.barButtonItemBluetoothUnlock.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemResetPasskey
            // 
            resources.ApplyResources(this.barButtonItemResetPasskey, "barButtonItemResetPasskey");
            this.barButtonItemResetPasskey.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemResetPasskey.Id = 299;
            this.barButtonItemResetPasskey.Name = "barButtonItemResetPasskey";
            this.barButtonItemResetPasskey.Tag = "ResetPasskey";
            this.barButtonItemResetPasskey.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemUpdate
            // 
            resources.ApplyResources(this.barSubItemUpdate, "barSubItemUpdate");
            this.barSubItemUpdate.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemUpdate.Id = 146;
            this.barSubItemUpdate.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemUpdateDeviceFirmware), new LinkPersistInfo(this.barButtonItemUpdateBootloader), new LinkPersistInfo(this.barButtonItemUpdateLanguagePack), new LinkPersistInfo(this.barButtonItemRecoverUpdateMode), new LinkPersistInfo(this.barButtonItemUpdateComAccCanFirmwareZip, true), new LinkPersistInfo(this.barButtonItemUpdateModulePACProfibusFirmware), new LinkPersistInfo(this.barButtonItemUpdateModulePACProfinetFirmware), new LinkPersistInfo(this.barButtonItemUpdateModuleDidoFirmware), new LinkPersistInfo(this.barButtonItemUpdateModuleNConductorFirmware), new LinkPersistInfo(this.barButtonItemUpdateCom35DeviceFirmware), new LinkPersistInfo(this.barButtonItemUpdateBlueModuleDeviceFirmware)});
            this.barSubItemUpdate.Name = "barSubItemUpdate";
            this.barSubItemUpdate.Tag = "Update";
            // 
            // barButtonItemUpdateDeviceFirmware
            // 
            resources.ApplyResources(this.barButtonItemUpdateDeviceFirmware, "barButtonItemUpdateDeviceFirmware");
            this.barButtonItemUpdateDeviceFirmware.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemUpdateDeviceFirmware.Id = 145;
            this.barButtonItemUpdateDeviceFirmware.Name = "barButtonItemUpdateDeviceFirmware";
            this.barButtonItemUpdateDeviceFirmware.Tag = "UpdateDeviceFirmware";
            this.barButtonItemUpdateDeviceFirmware.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateBootloader
            // 
            resources.ApplyResources(this.barButtonItemUpdateBootloader, "barButtonItemUpdateBootloader");
            this.barButtonItemUpdateBootloader.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemUpdateBootloader.Id = 147;
            this.barButtonItemUpdateBootloader.Name = "barButtonItemUpdateBootloader";
            this.barButtonItemUpdateBootloader.Tag = "UpdateBootloader";
            this.barButtonItemUpdateBootloader.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateLanguagePack
            // 
            resources.ApplyResources(this.barButtonItemUpdateLanguagePack, "barButtonItemUpdateLanguagePack");
            this.barButtonItemUpdateLanguagePack.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemUpdateLanguagePack.Id = 148;
            this.barButtonItemUpdateLanguagePack.Name = "barButtonItemUpdateLanguagePack";
            this.barButtonItemUpdateLanguagePack.Tag = "UpdateLanguagePack";
            this.barButtonItemUpdateLanguagePack.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemRecoverUpdateMode
            // 
            resources.ApplyResources(this.barButtonItemRecoverUpdateMode, "barButtonItemRecoverUpdateMode");
            this.barButtonItemRecoverUpdateMode.Id = 269;
            this.barButtonItemRecoverUpdateMode.Name = "barButtonItemRecoverUpdateMode";
            this.barButtonItemRecoverUpdateMode.Tag = "RecoverFromUpdateMode";
            this.barButtonItemRecoverUpdateMode.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateComAccCanFirmwareZip
            // 
            resources.ApplyResources(this.barButtonItemUpdateComAccCanFirmwareZip, "barButtonItemUpdateComAccCanFirmwareZip");
            this.barButtonItemUpdateComAccCanFirmwareZip.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemUpdateComAccCanFirmwareZip.Id = 171;
            this.barButtonItemUpdateComAccCanFirmwareZip.Name = "barButtonItemUpdateComAccCanFirmwareZip";
            this.barButtonItemUpdateComAccCanFirmwareZip.Tag = "UpdateFirmware";
            this.barButtonItemUpdateComAccCanFirmwareZip.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateModulePACProfibusFirmware
            // 
            resources.ApplyResources(this.barButtonItemUpdateModulePACProfibusFirmware, "barButtonItemUpdateModulePACProfibusFirmware");
            this.barButtonItemUpdateModulePACProfibusFirmware.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemUpdateModulePACProfibusFirmware.Id = 152;
            this.barButtonItemUpdateModulePACProfibusFirmware.Name = "barButtonItemUpdateModulePACProfibusFirmware";
            this.barButtonItemUpdateModulePACProfibusFirmware.Tag = "UpdateModulePACProfibusFirmware";
            this.barButtonItemUpdateModulePACProfibusFirmware.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateModulePACProfinetFirmware
            // 
            resources.ApplyResources(this.barButtonItemUpdateModulePACProfinetFirmware, "barButtonItemUpdateModulePACProfinetFirmware");
            this.barButtonItemUpdateModulePACProfinetFirmware.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemUpdateModulePACProfinetFirmware.Id = 153;
            this.barButtonItemUpdateModulePACProfinetFirmware.Name = "barButtonItemUpdateModulePACProfinetFirmware";
            this.barButtonItemUpdateModulePACProfinetFirmware.Tag = "UpdateModulePACProfinetFirmware";
            this.barButtonItemUpdateModulePACProfinetFirmware.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateModuleDidoFirmware
            // 
            resources.ApplyResources(this.barButtonItemUpdateModuleDidoFirmware, "barButtonItemUpdateModuleDidoFirmware");
            this.barButtonItemUpdateModuleDidoFirmware.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemUpdateModuleDidoFirmware.Id = 164;
            this.barButtonItemUpdateModuleDidoFirmware.Name = "barButtonItemUpdateModuleDidoFirmware";
            this.barButtonItemUpdateModuleDidoFirmware.Tag = "UpdateModuleDidoFirmware";
            this.barButtonItemUpdateModuleDidoFirmware.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateModuleNConductorFirmware
            // 
            resources.ApplyResources(this.barButtonItemUpdateModuleNConductorFirmware, "barButtonItemUpdateModuleNConductorFirmware");
            this.barButtonItemUpdateModuleNConductorFirmware.Id = 205;
            this.barButtonItemUpdateModuleNConductorFirmware.Name = "barButtonItemUpdateModuleNConductorFirmware";
            this.barButtonItemUpdateModuleNConductorFirmware.Tag = "UpdateModuleNConductorFirmware";
            this.barButtonItemUpdateModuleNConductorFirmware.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateCom35DeviceFirmware
            // 
            resources.ApplyResources(this.barButtonItemUpdateCom35DeviceFirmware, "barButtonItemUpdateCom35DeviceFirmware");
            this.barButtonItemUpdateCom35DeviceFirmware.Id = 263;
            this.barButtonItemUpdateCom35DeviceFirmware.Name = "barButtonItemUpdateCom35DeviceFirmware";
            this.barButtonItemUpdateCom35DeviceFirmware.Tag = "UpdateCom35DeviceFirmware";
            this.barButtonItemUpdateCom35DeviceFirmware.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemRestoreEnergyCounters
            // 
            resources.ApplyResources(this.barButtonItemRestoreEnergyCounters, "barButtonItemRestoreEnergyCounters");
            this.barButtonItemRestoreEnergyCounters.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemRestoreEnergyCounters.Id = 193;
            this.barButtonItemRestoreEnergyCounters.Name = "barButtonItemRestoreEnergyCounters";
            this.barButtonItemRestoreEnergyCounters.Tag = "ResetEnergyCounters";
            this.barButtonItemRestoreEnergyCounters.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonRescanSensorBus
            // 
            resources.ApplyResources(this.barButtonRescanSensorBus, "barButtonRescanSensorBus");
            this.barButtonRescanSensorBus.Id = 202;
            this.barButtonRescanSensorBus.Name = "barButtonRescanSensorBus";
            this.barButtonRescanSensorBus.Tag = "RescanSensorBus";
            this.barButtonRescanSensorBus.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemRemoteVariable
            // 
            resources.ApplyResources(this.barSubItemRemoteVariable, "barSubItemRemoteVariable");
            this.barSubItemRemoteVariable.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barSubItemRemoteVariable.Id = 233;
            this.barSubItemRemoteVariable.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemActivateRemoteVariable), new LinkPersistInfo(this.barButtonItemDeactivateRemoteVariable)});
            this.barSubItemRemoteVariable.Name = "barSubItemRemoteVariable";
            this.barSubItemRemoteVariable.Tag = "RemoteVariable";
            // 
            // barButtonItemActivateRemoteVariable
            // 
            resources.ApplyResources(this.barButtonItemActivateRemoteVariable, "barButtonItemActivateRemoteVariable");
            this.barButtonItemActivateRemoteVariable.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemActivateRemoteVariable.Id = 229;
            this.barButtonItemActivateRemoteVariable.Name = "barButtonItemActivateRemoteVariable";
            this.barButtonItemActivateRemoteVariable.Tag = "ActivateRemoteVariable";
            this.barButtonItemActivateRemoteVariable.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemDeactivateRemoteVariable
            // 
            resources.ApplyResources(this.barButtonItemDeactivateRemoteVariable, "barButtonItemDeactivateRemoteVariable");
            this.barButtonItemDeactivateRemoteVariable.CategoryGuid = new System.Guid("e5cac8c3-6a63-4a1e-b926-438daa6bbdb7");
            this.barButtonItemDeactivateRemoteVariable.Id = 230;
            this.barButtonItemDeactivateRemoteVariable.Name = "barButtonItemDeactivateRemoteVariable";
            this.barButtonItemDeactivateRemoteVariable.Tag = "DeactivateRemoteVariable";
            this.barButtonItemDeactivateRemoteVariable.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemSetBlinkingModes
            // 
            resources.ApplyResources(this.barSubItemSetBlinkingModes, "barSubItemSetBlinkingModes");
            this.barSubItemSetBlinkingModes.Id = 321;
            this.barSubItemSetBlinkingModes.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemIdentifyIoModule0), new LinkPersistInfo(this.barButtonItemIdentifyIoModule1), new LinkPersistInfo(this.barButtonItemIdentifyIoModule2), new LinkPersistInfo(this.barButtonItemIdentifyIoModule3), new LinkPersistInfo(this.barButtonItemIdentifyIoModule4), new LinkPersistInfo(this.barButtonItemIdentifyComRoleA), new LinkPersistInfo(this.barButtonItemIdentifyComRoleB)});
            this.barSubItemSetBlinkingModes.Name = "barSubItemSetBlinkingModes";
            this.barSubItemSetBlinkingModes.Tag = "SetBlinkingModes";
            // 
            // barButtonItemIdentifyIoModule0
            // 
            resources.ApplyResources(this.barButtonItemIdentifyIoModule0, "barButtonItemIdentifyIoModule0");
            this.barButtonItemIdentifyIoModule0.Id = 323;
            this.barButtonItemIdentifyIoModule0.Name = "barButtonItemIdentifyIoModule0";
            this.barButtonItemIdentifyIoModule0.Tag = "IdentifyIoModule0";
            this.barButtonItemIdentifyIoModule0.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIdentifyIoModule1
            // 
            resources.ApplyResources(this.barButtonItemIdentifyIoModule1, "barButtonItemIdentifyIoModule1");
            this.barButtonItemIdentifyIoModule1.Id = 324;
            this.barButtonItemIdentifyIoModule1.Name = "barButtonItemIdentifyIoModule1";
            this.barButtonItemIdentifyIoModule1.Tag = "IdentifyIoModule1";
            this.barButtonItemIdentifyIoModule1.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIdentifyIoModule2
            // 
            resources.ApplyResources(this.barButtonItemIdentifyIoModule2, "barButtonItemIdentifyIoModule2");
            this.barButtonItemIdentifyIoModule2.Id = 325;
            this.barButtonItemIdentifyIoModule2.Name = "barButtonItemIdentifyIoModule2";
            this.barButtonItemIdentifyIoModule2.Tag = "IdentifyIoModule2";
            this.barButtonItemIdentifyIoModule2.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIdentifyIoModule3
            // 
            resources.ApplyResources(this.barButtonItemIdentifyIoModule3, "barButtonItemIdentifyIoModule3");
            this.barButtonItemIdentifyIoModule3.Id = 326;
            this.barButtonItemIdentifyIoModule3.Name = "barButtonItemIdentifyIoModule3";
            this.barButtonItemIdentifyIoModule3.Tag = "IdentifyIoModule3";
            this.barButtonItemIdentifyIoModule3.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIdentifyIoModule4
            // 
            resources.ApplyResources(this.barButtonItemIdentifyIoModule4, "barButtonItemIdentifyIoModule4");
            this.barButtonItemIdentifyIoModule4.Id = 327;
            this.barButtonItemIdentifyIoModule4.Name = "barButtonItemIdentifyIoModule4";
            this.barButtonItemIdentifyIoModule4.Tag = "IdentifyIoModule4";
            this.barButtonItemIdentifyIoModule4.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIdentifyComRoleA
            // 
            resources.ApplyResources(this.barButtonItemIdentifyComRoleA, "barButtonItemIdentifyComRoleA");
            this.barButtonItemIdentifyComRoleA.Id = 328;
            this.barButtonItemIdentifyComRoleA.Name = "barButtonItemIdentifyComRoleA";
            this.barButtonItemIdentifyComRoleA.Tag = "IdentifyComRoleA";
            this.barButtonItemIdentifyComRoleA.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIdentifyComRoleB
            // 
            resources.ApplyResources(this.barButtonItemIdentifyComRoleB, "barButtonItemIdentifyComRoleB");
            this.barButtonItemIdentifyComRoleB.Id = 329;
            this.barButtonItemIdentifyComRoleB.Name = "barButtonItemIdentifyComRoleB";
            this.barButtonItemIdentifyComRoleB.Tag = "IdentifyComRoleB";
            this.barButtonItemIdentifyComRoleB.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemSetParameterSet
            // 
            resources.ApplyResources(this.barButtonItemSetParameterSet, "barButtonItemSetParameterSet");
            this.barButtonItemSetParameterSet.Id = 331;
            this.barButtonItemSetParameterSet.Name = "barButtonItemSetParameterSet";
            this.barButtonItemSetParameterSet.Tag = "SetParameterSet";
            this.barButtonItemSetParameterSet.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemSetDasPlus
            // 
            resources.ApplyResources(this.barButtonItemSetDasPlus, "barButtonItemSetDasPlus");
            this.barButtonItemSetDasPlus.Id = 332;
            this.barButtonItemSetDasPlus.Name = "barButtonItemSetDasPlus";
            this.barButtonItemSetDasPlus.Tag = "SetDasPlus";
            this.barButtonItemSetDasPlus.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemOutput
            // 
            resources.ApplyResources(this.barSubItemOutput, "barSubItemOutput");
            this.barSubItemOutput.Id = 334;
            this.barSubItemOutput.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barSubItemIOM230_1), new LinkPersistInfo(this.barSubItemIOM230_2), new LinkPersistInfo(this.barSubItemIOM230_3), new LinkPersistInfo(this.barSubItemIOM230_4), new LinkPersistInfo(this.barSubItemIOM230_5)});
            this.barSubItemOutput.Name = "barSubItemOutput";
            this.barSubItemOutput.Tag = "Output";
            // 
            // barSubItemIOM230_1
            // 
            resources.ApplyResources(this.barSubItemIOM230_1, "barSubItemIOM230_1");
            this.barSubItemIOM230_1.Id = 385;
            this.barSubItemIOM230_1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemIOM_1_Output0), new LinkPersistInfo(this.barButtonItemIOM_1_Output1), new LinkPersistInfo(this.barButtonItemIOM_1_Output2)});
            this.barSubItemIOM230_1.Name = "barSubItemIOM230_1";
            this.barSubItemIOM230_1.Tag = "SetOutputIoModule0";
            // 
            // barButtonItemIOM_1_Output0
            // 
            resources.ApplyResources(this.barButtonItemIOM_1_Output0, "barButtonItemIOM_1_Output0");
            this.barButtonItemIOM_1_Output0.Id = 390;
            this.barButtonItemIOM_1_Output0.Name = "barButtonItemIOM_1_Output0";
            this.barButtonItemIOM_1_Output0.Tag = "SetOutputIoModule0Output0";
            this.barButtonItemIOM_1_Output0.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_1_Output1
            // 
            resources.ApplyResources(this.barButtonItemIOM_1_Output1, "barButtonItemIOM_1_Output1");
            this.barButtonItemIOM_1_Output1.Id = 391;
            this.barButtonItemIOM_1_Output1.Name = "barButtonItemIOM_1_Output1";
            this.barButtonItemIOM_1_Output1.Tag = "SetOutputIoModule0Output1";
            this.barButtonItemIOM_1_Output1.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_1_Output2
            // 
            resources.ApplyResources(this.barButtonItemIOM_1_Output2, "barButtonItemIOM_1_Output2");
            this.barButtonItemIOM_1_Output2.Id = 392;
            this.barButtonItemIOM_1_Output2.Name = "barButtonItemIOM_1_Output2";
            this.barButtonItemIOM_1_Output2.Tag = "SetOutputIoModule0Output2";
            this.barButtonItemIOM_1_Output2.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemIOM230_2
            // 
            resources.ApplyResources(this.barSubItemIOM230_2, "barSubItemIOM230_2");
            this.barSubItemIOM230_2.Id = 386;
            this.barSubItemIOM230_2.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemIOM_2_Output0), new LinkPersistInfo(this.barButtonItemIOM_2_Output1), new LinkPersistInfo(this.barButtonItemIOM_2_Output2)});
            this.barSubItemIOM230_2.Name = "barSubItemIOM230_2";
            this.barSubItemIOM230_2.Tag = "SetOutputIoModule1";
            // 
            // barButtonItemIOM_2_Output0
            // 
            resources.ApplyResources(this.barButtonItemIOM_2_Output0, "barButtonItemIOM_2_Output0");
            this.barButtonItemIOM_2_Output0.Id = 393;
            this.barButtonItemIOM_2_Output0.Name = "barButtonItemIOM_2_Output0";
            this.barButtonItemIOM_2_Output0.Tag = "SetOutputIoModule1Output0";
            this.barButtonItemIOM_2_Output0.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_2_Output1
            // 
            resources.ApplyResources(this.barButtonItemIOM_2_Output1, "barButtonItemIOM_2_Output1");
            this.barButtonItemIOM_2_Output1.Id = 394;
            this.barButtonItemIOM_2_Output1.Name = "barButtonItemIOM_2_Output1";
            this.barButtonItemIOM_2_Output1.Tag = "SetOutputIoModule1Output1";
            this.barButtonItemIOM_2_Output1.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_2_Output2
            // 
            resources.ApplyResources(this.barButtonItemIOM_2_Output2, "barButtonItemIOM_2_Output2");
            this.barButtonItemIOM_2_Output2.Id = 395;
            this.barButtonItemIOM_2_Output2.Name = "barButtonItemIOM_2_Output2";
            this.barButtonItemIOM_2_Output2.Tag = "SetOutputIoModule1Output2";
            this.barButtonItemIOM_2_Output2.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemIOM230_3
            // 
            resources.ApplyResources(this.barSubItemIOM230_3, "barSubItemIOM230_3");
            this.barSubItemIOM230_3.Id = 387;
            this.barSubItemIOM230_3.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemIOM_3_Output0), new LinkPersistInfo(this.barButtonItemIOM_3_Output1), new LinkPersistInfo(this.barButtonItemIOM_3_Output2)});
            this.barSubItemIOM230_3.Name = "barSubItemIOM230_3";
            this.barSubItemIOM230_3.Tag = "SetOutputIoModule2";
            // 
            // barButtonItemIOM_3_Output0
            // 
            resources.ApplyResources(this.barButtonItemIOM_3_Output0, "barButtonItemIOM_3_Output0");
            this.barButtonItemIOM_3_Output0.Id = 396;
            this.barButtonItemIOM_3_Output0.Name = "barButtonItemIOM_3_Output0";
            this.barButtonItemIOM_3_Output0.Tag = "SetOutputIoModule2Output0";
            this.barButtonItemIOM_3_Output0.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_3_Output1
            // 
            resources.ApplyResources(this.barButtonItemIOM_3_Output1, "barButtonItemIOM_3_Output1");
            this.barButtonItemIOM_3_Output1.Id = 397;
            this.barButtonItemIOM_3_Output1.Name = "barButtonItemIOM_3_Output1";
            this.barButtonItemIOM_3_Output1.Tag = "SetOutputIoModule2Output1";
            this.barButtonItemIOM_3_Output1.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_3_Output2
            // 
            resources.ApplyResources(this.barButtonItemIOM_3_Output2, "barButtonItemIOM_3_Output2");
            this.barButtonItemIOM_3_Output2.Id = 398;
            this.barButtonItemIOM_3_Output2.Name = "barButtonItemIOM_3_Output2";
            this.barButtonItemIOM_3_Output2.Tag = "SetOutputIoModule2Output2";
            this.barButtonItemIOM_3_Output2.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemIOM230_4
            // 
            resources.ApplyResources(this.barSubItemIOM230_4, "barSubItemIOM230_4");
            this.barSubItemIOM230_4.Id = 388;
            this.barSubItemIOM230_4.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemIOM_4_Output0), new LinkPersistInfo(this.barButtonItemIOM_4_Output1), new LinkPersistInfo(this.barButtonItemIOM_4_Output2)});
            this.barSubItemIOM230_4.Name = "barSubItemIOM230_4";
            this.barSubItemIOM230_4.Tag = "SetOutputIoModule3";
            // 
            // barButtonItemIOM_4_Output0
            // 
            resources.ApplyResources(this.barButtonItemIOM_4_Output0, "barButtonItemIOM_4_Output0");
            this.barButtonItemIOM_4_Output0.Id = 399;
            this.barButtonItemIOM_4_Output0.Name = "barButtonItemIOM_4_Output0";
            this.barButtonItemIOM_4_Output0.Tag = "SetOutputIoModule3Output0";
            this.barButtonItemIOM_4_Output0.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_4_Output1
            // 
            resources.ApplyResources(this.barButtonItemIOM_4_Output1, "barButtonItemIOM_4_Output1");
            this.barButtonItemIOM_4_Output1.Id = 400;
            this.barButtonItemIOM_4_Output1.Name = "barButtonItemIOM_4_Output1";
            this.barButtonItemIOM_4_Output1.Tag = "SetOutputIoModule3Output1";
            this.barButtonItemIOM_4_Output1.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_4_Output2
            // 
            resources.ApplyResources(this.barButtonItemIOM_4_Output2, "barButtonItemIOM_4_Output2");
            this.barButtonItemIOM_4_Output2.Id = 401;
            this.barButtonItemIOM_4_Output2.Name = "barButtonItemIOM_4_Output2";
            this.barButtonItemIOM_4_Output2.Tag = "SetOutputIoModule3Output2";
            this.barButtonItemIOM_4_Output2.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemIOM230_5
            // 
            resources.ApplyResources(this.barSubItemIOM230_5, "barSubItemIOM230_5");
            this.barSubItemIOM230_5.Id = 389;
            this.barSubItemIOM230_5.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemIOM_5_Output0), new LinkPersistInfo(this.barButtonItemIOM_5_Output1), new LinkPersistInfo(this.barButtonItemIOM_5_Output2)});
            this.barSubItemIOM230_5.Name = "barSubItemIOM230_5";
            this.barSubItemIOM230_5.Tag = "SetOutputIoModule4";
            // 
            // barButtonItemIOM_5_Output0
            // 
            resources.ApplyResources(this.barButtonItemIOM_5_Output0, "barButtonItemIOM_5_Output0");
            this.barButtonItemIOM_5_Output0.Id = 402;
            this.barButtonItemIOM_5_Output0.Name = "barButtonItemIOM_5_Output0";
            this.barButtonItemIOM_5_Output0.Tag = "SetOutputIoModule4Output0";
            this.barButtonItemIOM_5_Output0.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_5_Output1
            // 
            resources.ApplyResources(this.barButtonItemIOM_5_Output1, "barButtonItemIOM_5_Output1");
            this.barButtonItemIOM_5_Output1.Id = 403;
            this.barButtonItemIOM_5_Output1.Name = "barButtonItemIOM_5_Output1";
            this.barButtonItemIOM_5_Output1.Tag = "SetOutputIoModule4Output1";
            this.barButtonItemIOM_5_Output1.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemIOM_5_Output2
            // 
            resources.ApplyResources(this.barButtonItemIOM_5_Output2, "barButtonItemIOM_5_Output2");
            this.barButtonItemIOM_5_Output2.Id = 404;
            this.barButtonItemIOM_5_Output2.Name = "barButtonItemIOM_5_Output2";
            this.barButtonItemIOM_5_Output2.Tag = "SetOutputIoModule4Output2";
            this.barButtonItemIOM_5_Output2.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemFirmwareUpdate
            // 
            resources.ApplyResources(this.barSubItemFirmwareUpdate, "barSubItemFirmwareUpdate");
            this.barSubItemFirmwareUpdate.Id = 335;
            this.barSubItemFirmwareUpdate.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemUpdateFirmETU600), new LinkPersistInfo(this.barButtonItemUpdateFirmBSS200), new LinkPersistInfo(this.barButtonItemUpdateFirmTUI600), new LinkPersistInfo(this.barButtonItemUpdateFirmComA), new LinkPersistInfo(this.barButtonItemUpdateFirmComB), new LinkPersistInfo(this.barButtonItemUpdateFirmIOM230_1), new LinkPersistInfo(this.barButtonItemUpdateFirmIOM230_2), new LinkPersistInfo(this.barButtonItemUpdateFirmIOM230_3), new LinkPersistInfo(this.barButtonItemUpdateFirmIOM230_4), new LinkPersistInfo(this.barButtonItemUpdateFirmIOM230_5)});
            this.barSubItemFirmwareUpdate.Name = "barSubItemFirmwareUpdate";
            this.barSubItemFirmwareUpdate.Tag = "FirmwareUpdate";
            // 
            // barButtonItemUpdateFirmETU600
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmETU600, "barButtonItemUpdateFirmETU600");
            this.barButtonItemUpdateFirmETU600.Id = 342;
            this.barButtonItemUpdateFirmETU600.Name = "barButtonItemUpdateFirmETU600";
            this.barButtonItemUpdateFirmETU600.Tag = "UpdateETUModuleDeviceFirmware";
            this.barButtonItemUpdateFirmETU600.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmBSS200
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmBSS200, "barButtonItemUpdateFirmBSS200");
            this.barButtonItemUpdateFirmBSS200.Id = 343;
            this.barButtonItemUpdateFirmBSS200.Name = "barButtonItemUpdateFirmBSS200";
            this.barButtonItemUpdateFirmBSS200.Tag = "UpdateBSSModuleDeviceFirmware";
            this.barButtonItemUpdateFirmBSS200.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmTUI600
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmTUI600, "barButtonItemUpdateFirmTUI600");
            this.barButtonItemUpdateFirmTUI600.Id = 344;
            this.barButtonItemUpdateFirmTUI600.Name = "barButtonItemUpdateFirmTUI600";
            this.barButtonItemUpdateFirmTUI600.Tag = "UpdateBlueModuleDeviceFirmware";
            this.barButtonItemUpdateFirmTUI600.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmComA
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmComA, "barButtonItemUpdateFirmComA");
            this.barButtonItemUpdateFirmComA.Id = 345;
            this.barButtonItemUpdateFirmComA.Name = "barButtonItemUpdateFirmComA";
            this.barButtonItemUpdateFirmComA.Tag = "UpdateCOM190ModuleADeviceFirmware";
            this.barButtonItemUpdateFirmComA.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmComB
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmComB, "barButtonItemUpdateFirmComB");
            this.barButtonItemUpdateFirmComB.Id = 346;
            this.barButtonItemUpdateFirmComB.Name = "barButtonItemUpdateFirmComB";
            this.barButtonItemUpdateFirmComB.Tag = "UpdateCOM190ModuleBDeviceFirmware";
            this.barButtonItemUpdateFirmComB.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmIOM230_1
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmIOM230_1, "barButtonItemUpdateFirmIOM230_1");
            this.barButtonItemUpdateFirmIOM230_1.Id = 347;
            this.barButtonItemUpdateFirmIOM230_1.Name = "barButtonItemUpdateFirmIOM230_1";
            this.barButtonItemUpdateFirmIOM230_1.Tag = "UpdateIOModule1DeviceFirmware";
            this.barButtonItemUpdateFirmIOM230_1.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmIOM230_2
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmIOM230_2, "barButtonItemUpdateFirmIOM230_2");
            this.barButtonItemUpdateFirmIOM230_2.Id = 348;
            this.barButtonItemUpdateFirmIOM230_2.Name = "barButtonItemUpdateFirmIOM230_2";
            this.barButtonItemUpdateFirmIOM230_2.Tag = "UpdateIOModule2DeviceFirmware";
            this.barButtonItemUpdateFirmIOM230_2.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmIOM230_3
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmIOM230_3, "barButtonItemUpdateFirmIOM230_3");
            this.barButtonItemUpdateFirmIOM230_3.Id = 349;
            this.barButtonItemUpdateFirmIOM230_3.Name = "barButtonItemUpdateFirmIOM230_3";
            this.barButtonItemUpdateFirmIOM230_3.Tag = "UpdateIOModule3DeviceFirmware";
            this.barButtonItemUpdateFirmIOM230_3.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmIOM230_4
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmIOM230_4, "barButtonItemUpdateFirmIOM230_4");
            this.barButtonItemUpdateFirmIOM230_4.Id = 350;
            this.barButtonItemUpdateFirmIOM230_4.Name = "barButtonItemUpdateFirmIOM230_4";
            this.barButtonItemUpdateFirmIOM230_4.Tag = "UpdateIOModule4DeviceFirmware";
            this.barButtonItemUpdateFirmIOM230_4.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barButtonItemUpdateFirmIOM230_5
            // 
            resources.ApplyResources(this.barButtonItemUpdateFirmIOM230_5, "barButtonItemUpdateFirmIOM230_5");
            this.barButtonItemUpdateFirmIOM230_5.Id = 351;
            this.barButtonItemUpdateFirmIOM230_5.Name = "barButtonItemUpdateFirmIOM230_5";
            this.barButtonItemUpdateFirmIOM230_5.Tag = "UpdateIOModule5DeviceFirmware";
            this.barButtonItemUpdateFirmIOM230_5.ItemClick += new ItemClickEventHandler(this.barButtonItemDevice_ItemClick);
            // 
            // barSubItemViews
            // 
            resources.ApplyResources(this.barSubItemViews, "barSubItemViews");
            this.barSubItemViews.CategoryGuid = new System.Guid("3385afc0-89b2-4cf7-8483-6ba05e1d20e7");
            this.barSubItemViews.Id = 22;
        }

    }
}
