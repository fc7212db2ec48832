namespace Siemens.Automation.PMC.Properties
{
    using log4net;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute(), global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Siemens.Automation.PMC.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AVG_VA
        {
            get
            {
                return ResourceManager.GetString("AVG_VA", resourceCulture);
            }
        }

        internal static string AVG_VARH_EXPORT
        {
            get
            {
                return ResourceManager.GetString("AVG_VARH_EXPORT", resourceCulture);
            }
        }

        internal static string AVG_VARH_IMPORT
        {
            get
            {
                return ResourceManager.GetString("AVG_VARH_IMPORT", resourceCulture);
            }
        }

        internal static string AVG_WH_EXPORT
        {
            get
            {
                return ResourceManager.GetString("AVG_WH_EXPORT", resourceCulture);
            }
        }

        internal static string AVG_WH_IMPORT
        {
            get
            {
                return ResourceManager.GetString("AVG_WH_IMPORT", resourceCulture);
            }
        }

        internal static string BasicSettingsChanged_UpMsg
        {
            get
            {
                return ResourceManager.GetString("BasicSettingsChanged_UpMsg", resourceCulture);
            }
        }

        internal static string BatteryChange_UpMsg
        {
            get
            {
                return ResourceManager.GetString("BatteryChange_UpMsg", resourceCulture);
            }
        }

        internal static string ClockSet_UpMsg
        {
            get
            {
                return ResourceManager.GetString("ClockSet_UpMsg", resourceCulture);
            }
        }

        internal static string ComSettingsChanged_UpMsg
        {
            get
            {
                return ResourceManager.GetString("ComSettingsChanged_UpMsg", resourceCulture);
            }
        }

        internal static string CUM_VA
        {
            get
            {
                return ResourceManager.GetString("CUM_VA", resourceCulture);
            }
        }

        internal static string CUM_VARH_EXPORT
        {
            get
            {
                return ResourceManager.GetString("CUM_VARH_EXPORT", resourceCulture);
            }
        }

        internal static string CUM_VARH_IMPORT
        {
            get
            {
                return ResourceManager.GetString("CUM_VARH_IMPORT", resourceCulture);
            }
        }

        internal static string CUM_WH_EXPORT
        {
            get
            {
                return ResourceManager.GetString("CUM_WH_EXPORT", resourceCulture);
            }
        }

        internal static string CUM_WH_IMPORT
        {
            get
            {
                return ResourceManager.GetString("CUM_WH_IMPORT", resourceCulture);
            }
        }

        internal static string CurrentOverload_DownMsg
        {
            get
            {
                return ResourceManager.GetString("CurrentOverload_DownMsg", resourceCulture);
            }
        }

        internal static string CurrentOverload_UpMsg
        {
            get
            {
                return ResourceManager.GetString("CurrentOverload_UpMsg", resourceCulture);
            }
        }

        internal static string DeviceFault_UpMsg
        {
            get
            {
                return ResourceManager.GetString("DeviceFault_UpMsg", resourceCulture);
            }
        }

        internal static string DeviceStart_UpMsg
        {
            get
            {
                return ResourceManager.GetString("DeviceStart_UpMsg", resourceCulture);
            }
        }

        internal static string DigitalOutputOn_DownMsg
        {
            get
            {
                return ResourceManager.GetString("DigitalOutputOn_DownMsg", resourceCulture);
            }
        }

        internal static string DigitalOutputOn_UpMsg
        {
            get
            {
                return ResourceManager.GetString("DigitalOutputOn_UpMsg", resourceCulture);
            }
        }

        internal static string EnergyCounterReset_UpMsg
        {
            get
            {
                return ResourceManager.GetString("EnergyCounterReset_UpMsg", resourceCulture);
            }
        }

        internal static string EnergyDayCounterReset_UpMsg
        {
            get
            {
                return ResourceManager.GetString("EnergyDayCounterReset_UpMsg", resourceCulture);
            }
        }

        internal static string errNameInvalidCharacters
        {
            get
            {
                return ResourceManager.GetString("errNameInvalidCharacters", resourceCulture);
            }
        }

        internal static string errNameNullOrEmpty
        {
            get
            {
                return ResourceManager.GetString("errNameNullOrEmpty", resourceCulture);
            }
        }

        internal static string errNameTooLong
        {
            get
            {
                return ResourceManager.GetString("errNameTooLong", resourceCulture);
            }
        }

        internal static string errNameUsedAlready
        {
            get
            {
                return ResourceManager.GetString("errNameUsedAlready", resourceCulture);
            }
        }

        internal static string errParameterExistsAlready
        {
            get
            {
                return ResourceManager.GetString("errParameterExistsAlready", resourceCulture);
            }
        }

        internal static string errParameterNotFound
        {
            get
            {
                return ResourceManager.GetString("errParameterNotFound", resourceCulture);
            }
        }

        internal static string errUnknownError
        {
            get
            {
                return ResourceManager.GetString("errUnknownError", resourceCulture);
            }
        }

        internal static string ExceptionIdentPCInterface
        {
            get
            {
                return ResourceManager.GetString("ExceptionIdentPCInterface", resourceCulture);
            }
        }

        internal static string ExceptionIdentSerialGateway
        {
            get
            {
                return ResourceManager.GetString("ExceptionIdentSerialGateway", resourceCulture);
            }
        }

        internal static string ExtremValuesReset_UpMsg
        {
            get
            {
                return ResourceManager.GetString("ExtremValuesReset_UpMsg", resourceCulture);
            }
        }

        internal static string FactorySetting_UpMsg
        {
            get
            {
                return ResourceManager.GetString("FactorySetting_UpMsg", resourceCulture);
            }
        }

        internal static string FirmwareUpdate_UpMsg
        {
            get
            {
                return ResourceManager.GetString("FirmwareUpdate_UpMsg", resourceCulture);
            }
        }

        internal static string InformationFlag
        {
            get
            {
                return ResourceManager.GetString("InformationFlag", resourceCulture);
            }
        }

        internal static string LimitOverrun_DownMsg
        {
            get
            {
                return ResourceManager.GetString("LimitOverrun_DownMsg", resourceCulture);
            }
        }

        internal static string LimitOverrun_UpMsg
        {
            get
            {
                return ResourceManager.GetString("LimitOverrun_UpMsg", resourceCulture);
            }
        }

        internal static string LimitUnderflow_DownMsg
        {
            get
            {
                return ResourceManager.GetString("LimitUnderflow_DownMsg", resourceCulture);
            }
        }

        internal static string LimitUnderflow_UpMsg
        {
            get
            {
                return ResourceManager.GetString("LimitUnderflow_UpMsg", resourceCulture);
            }
        }

        internal static string LoadProfileDeleted_UpMsg
        {
            get
            {
                return ResourceManager.GetString("LoadProfileDeleted_UpMsg", resourceCulture);
            }
        }

        internal static string LoadProfileMemory_FailedMsg
        {
            get
            {
                return ResourceManager.GetString("LoadProfileMemory_FailedMsg", resourceCulture);
            }
        }

        internal static string LoadProfileMemory_UpMsg
        {
            get
            {
                return ResourceManager.GetString("LoadProfileMemory_UpMsg", resourceCulture);
            }
        }

        internal static string LogicOutput_DownMsg
        {
            get
            {
                return ResourceManager.GetString("LogicOutput_DownMsg", resourceCulture);
            }
        }

        internal static string LogicOutput_UpMsg
        {
            get
            {
                return ResourceManager.GetString("LogicOutput_UpMsg", resourceCulture);
            }
        }

        internal static string MAX_RMS_VA_POWER
        {
            get
            {
                return ResourceManager.GetString("MAX_RMS_VA_POWER", resourceCulture);
            }
        }

        internal static string MAX_RMS_VARH_POWER
        {
            get
            {
                return ResourceManager.GetString("MAX_RMS_VARH_POWER", resourceCulture);
            }
        }

        internal static string MAX_RMS_WH_POWER
        {
            get
            {
                return ResourceManager.GetString("MAX_RMS_WH_POWER", resourceCulture);
            }
        }

        internal static string MaximumValuesReset_UpMsg
        {
            get
            {
                return ResourceManager.GetString("MaximumValuesReset_UpMsg", resourceCulture);
            }
        }

        internal static string MIN_RMS_VA_POWER
        {
            get
            {
                return ResourceManager.GetString("MIN_RMS_VA_POWER", resourceCulture);
            }
        }

        internal static string MIN_RMS_VARH_POWER
        {
            get
            {
                return ResourceManager.GetString("MIN_RMS_VARH_POWER", resourceCulture);
            }
        }

        internal static string MIN_RMS_WH_POWER
        {
            get
            {
                return ResourceManager.GetString("MIN_RMS_WH_POWER", resourceCulture);
            }
        }

        internal static string MinimumValuesReset_UpMsg
        {
            get
            {
                return ResourceManager.GetString("MinimumValuesReset_UpMsg", resourceCulture);
            }
        }

        internal static string NetworkFault_UpMsg
        {
            get
            {
                return ResourceManager.GetString("NetworkFault_UpMsg", resourceCulture);
            }
        }

        internal static string NoNewDataAvailable_Msg
        {
            get
            {
                return ResourceManager.GetString("NoNewDataAvailable_Msg", resourceCulture);
            }
        }

        internal static string ObjectID
        {
            get
            {
                return ResourceManager.GetString("ObjectID", resourceCulture);
            }
        }

        internal static string PasswordProtectionActiv_Msg
        {
            get
            {
                return ResourceManager.GetString("PasswordProtectionActiv_Msg", resourceCulture);
            }
        }

        internal static string PasswordProtectionOn_UpMsg
        {
            get
            {
                return ResourceManager.GetString("PasswordProtectionOn_UpMsg", resourceCulture);
            }
        }

        internal static string PasswordSet_UpMsg
        {
            get
            {
                return ResourceManager.GetString("PasswordSet_UpMsg", resourceCulture);
            }
        }

        internal static string PopupReceipt_UpMsg
        {
            get
            {
                return ResourceManager.GetString("PopupReceipt_UpMsg", resourceCulture);
            }
        }

        internal static string ProfilePeriodLength
        {
            get
            {
                return ResourceManager.GetString("ProfilePeriodLength", resourceCulture);
            }
        }

        internal static string ProfileSubintervalLength
        {
            get
            {
                return ResourceManager.GetString("ProfileSubintervalLength", resourceCulture);
            }
        }

        internal static string PulseFault_DownMsg
        {
            get
            {
                return ResourceManager.GetString("PulseFault_DownMsg", resourceCulture);
            }
        }

        internal static string PulseFault_UpMsg
        {
            get
            {
                return ResourceManager.GetString("PulseFault_UpMsg", resourceCulture);
            }
        }

        internal static string ReadEventsFailed
        {
            get
            {
                return ResourceManager.GetString("ReadEventsFailed", resourceCulture);
            }
        }

        internal static string RecordingDeleted_UpMsg
        {
            get
            {
                return ResourceManager.GetString("RecordingDeleted_UpMsg", resourceCulture);
            }
        }

        internal static string SettingsChanged_UpMsg
        {
            get
            {
                return ResourceManager.GetString("SettingsChanged_UpMsg", resourceCulture);
            }
        }

        internal static string StatusDigitalInput_DownMsg
        {
            get
            {
                return ResourceManager.GetString("StatusDigitalInput_DownMsg", resourceCulture);
            }
        }

        internal static string StatusDigitalInput_UpMsg
        {
            get
            {
                return ResourceManager.GetString("StatusDigitalInput_UpMsg", resourceCulture);
            }
        }

        internal static string strAccessProtectionMenuAction
        {
            get
            {
                return ResourceManager.GetString("strAccessProtectionMenuAction", resourceCulture);
            }
        }

        internal static string strBootloaderCIsNotValid
        {
            get
            {
                return ResourceManager.GetString("strBootloaderCIsNotValid", resourceCulture);
            }
        }

        internal static string strBootloaderUpdateAction
        {
            get
            {
                return ResourceManager.GetString("strBootloaderUpdateAction", resourceCulture);
            }
        }

        internal static string strBootloaderUpdateMenu
        {
            get
            {
                return ResourceManager.GetString("strBootloaderUpdateMenu", resourceCulture);
            }
        }

        internal static string strCatAdvancedHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatAdvancedHelpKey", resourceCulture);
            }
        }

        internal static string strCatBasicSettingsHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatBasicSettingsHelpKey", resourceCulture);
            }
        }

        internal static string strCatCommunicationHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatCommunicationHelpKey", resourceCulture);
            }
        }

        internal static string strCatDateTimeHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatDateTimeHelpKey", resourceCulture);
            }
        }

        internal static string strCatDeviceInformationHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatDeviceInformationHelpKey", resourceCulture);
            }
        }

        internal static string strCatDisplayHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatDisplayHelpKey", resourceCulture);
            }
        }

        internal static string strCatEthernetInterfaceHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatEthernetInterfaceHelpKey", resourceCulture);
            }
        }

        internal static string strCatGeneralHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatGeneralHelpKey", resourceCulture);
            }
        }

        internal static string strCatIntegratedIOHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatIntegratedIOHelpKey", resourceCulture);
            }
        }

        internal static string strCatLanguageRegionalHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatLanguageRegionalHelpKey", resourceCulture);
            }
        }

        internal static string strCatPowerDemandHelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatPowerDemandHelpKey", resourceCulture);
            }
        }

        internal static string strCatSlot1HelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatSlot1HelpKey", resourceCulture);
            }
        }

        internal static string strCatSlot2HelpKey
        {
            get
            {
                return ResourceManager.GetString("strCatSlot2HelpKey", resourceCulture);
            }
        }

        internal static string strChangeActiveConnAction
        {
            get
            {
                return ResourceManager.GetString("strChangeActiveConnAction", resourceCulture);
            }
        }

        internal static string strChangeActiveConnMenu
        {
            get
            {
                return ResourceManager.GetString("strChangeActiveConnMenu", resourceCulture);
            }
        }

        internal static string strConnFailed
        {
            get
            {
                return ResourceManager.GetString("strConnFailed", resourceCulture);
            }
        }

        internal static string strDateTimeSettingAction
        {
            get
            {
                return ResourceManager.GetString("strDateTimeSettingAction", resourceCulture);
            }
        }

        internal static string strDateTimeSettingMenu
        {
            get
            {
                return ResourceManager.GetString("strDateTimeSettingMenu", resourceCulture);
            }
        }

        internal static string strDefaultHelpKey
        {
            get
            {
                return ResourceManager.GetString("strDefaultHelpKey", resourceCulture);
            }
        }

        internal static string strDeviceInfoAction
        {
            get
            {
                return ResourceManager.GetString("strDeviceInfoAction", resourceCulture);
            }
        }

        internal static string strDeviceResetAction
        {
            get
            {
                return ResourceManager.GetString("strDeviceResetAction", resourceCulture);
            }
        }

        internal static string strDeviceResetMenu
        {
            get
            {
                return ResourceManager.GetString("strDeviceResetMenu", resourceCulture);
            }
        }

        internal static string strDeviceResetToFactoryDefaultsAction
        {
            get
            {
                return ResourceManager.GetString("strDeviceResetToFactoryDefaultsAction", resourceCulture);
            }
        }

        internal static string strDeviceResetToFactoryDefaultsMenu
        {
            get
            {
                return ResourceManager.GetString("strDeviceResetToFactoryDefaultsMenu", resourceCulture);
            }
        }

        internal static string strDeviceStateAndDiagnosticsAction
        {
            get
            {
                return ResourceManager.GetString("strDeviceStateAndDiagnosticsAction", resourceCulture);
            }
        }

        internal static string strDifferentConfigurationsQuestion
        {
            get
            {
                return ResourceManager.GetString("strDifferentConfigurationsQuestion", resourceCulture);
            }
        }

        internal static string strDownloadConfigurationAction
        {
            get
            {
                return ResourceManager.GetString("strDownloadConfigurationAction", resourceCulture);
            }
        }

        internal static string strDownloadConfigurationMenu
        {
            get
            {
                return ResourceManager.GetString("strDownloadConfigurationMenu", resourceCulture);
            }
        }

        internal static string strEnableDisablePasswordAction
        {
            get
            {
                return ResourceManager.GetString("strEnableDisablePasswordAction", resourceCulture);
            }
        }

        internal static string strEnableDisablePasswordMenu
        {
            get
            {
                return ResourceManager.GetString("strEnableDisablePasswordMenu", resourceCulture);
            }
        }

        internal static string strFirmewareIsNotValid
        {
            get
            {
                return ResourceManager.GetString("strFirmewareIsNotValid", resourceCulture);
            }
        }

        internal static string strFirmwareFileNotFound
        {
            get
            {
                return ResourceManager.GetString("strFirmwareFileNotFound", resourceCulture);
            }
        }

        internal static string strFirmwareUpdateAction
        {
            get
            {
                return ResourceManager.GetString("strFirmwareUpdateAction", resourceCulture);
            }
        }

        internal static string strFirmwareUpdatedFailed
        {
            get
            {
                return ResourceManager.GetString("strFirmwareUpdatedFailed", resourceCulture);
            }
        }

        internal static string strFirmwareUpdateMenu
        {
            get
            {
                return ResourceManager.GetString("strFirmwareUpdateMenu", resourceCulture);
            }
        }

        internal static string strFirmwareUpdateSlot1Action
        {
            get
            {
                return ResourceManager.GetString("strFirmwareUpdateSlot1Action", resourceCulture);
            }
        }

        internal static string strFirmwareUpdateSlot1Menu
        {
            get
            {
                return ResourceManager.GetString("strFirmwareUpdateSlot1Menu", resourceCulture);
            }
        }

        internal static string strHelpFileName
        {
            get
            {
                return ResourceManager.GetString("strHelpFileName", resourceCulture);
            }
        }

        internal static string strInvalidCommParams
        {
            get
            {
                return ResourceManager.GetString("strInvalidCommParams", resourceCulture);
            }
        }

        internal static string strLanguagePackAcceptanceCodeMismatch
        {
            get
            {
                return ResourceManager.GetString("strLanguagePackAcceptanceCodeMismatch", resourceCulture);
            }
        }

        internal static string strLanguagePackForDifferentDevice
        {
            get
            {
                return ResourceManager.GetString("strLanguagePackForDifferentDevice", resourceCulture);
            }
        }

        internal static string strLanguagePackNotFound
        {
            get
            {
                return ResourceManager.GetString("strLanguagePackNotFound", resourceCulture);
            }
        }

        internal static string strLanguagePackOutdated
        {
            get
            {
                return ResourceManager.GetString("strLanguagePackOutdated", resourceCulture);
            }
        }

        internal static string strLanguagePackUpdatedFailed
        {
            get
            {
                return ResourceManager.GetString("strLanguagePackUpdatedFailed", resourceCulture);
            }
        }

        internal static string strLanguageUpdateAction
        {
            get
            {
                return ResourceManager.GetString("strLanguageUpdateAction", resourceCulture);
            }
        }

        internal static string strLanguageUpdateMenu
        {
            get
            {
                return ResourceManager.GetString("strLanguageUpdateMenu", resourceCulture);
            }
        }

        internal static string strLoadProfileAction
        {
            get
            {
                return ResourceManager.GetString("strLoadProfileAction", resourceCulture);
            }
        }

        internal static string strLoadProfileMenu
        {
            get
            {
                return ResourceManager.GetString("strLoadProfileMenu", resourceCulture);
            }
        }

        internal static string strMessagesAction
        {
            get
            {
                return ResourceManager.GetString("strMessagesAction", resourceCulture);
            }
        }

        internal static string strMessagesMenu
        {
            get
            {
                return ResourceManager.GetString("strMessagesMenu", resourceCulture);
            }
        }

        internal static string strModifyConfigurationDecision
        {
            get
            {
                return ResourceManager.GetString("strModifyConfigurationDecision", resourceCulture);
            }
        }

        internal static string strModuleNotPlugged
        {
            get
            {
                return ResourceManager.GetString("strModuleNotPlugged", resourceCulture);
            }
        }

        internal static string strModulePluggedInSlot
        {
            get
            {
                return ResourceManager.GetString("strModulePluggedInSlot", resourceCulture);
            }
        }

        internal static string strModulePluggedUnknown
        {
            get
            {
                return ResourceManager.GetString("strModulePluggedUnknown", resourceCulture);
            }
        }

        internal static string strNewEthernetConnFailed
        {
            get
            {
                return ResourceManager.GetString("strNewEthernetConnFailed", resourceCulture);
            }
        }

        internal static string strNewRS485ConnFailed
        {
            get
            {
                return ResourceManager.GetString("strNewRS485ConnFailed", resourceCulture);
            }
        }

        internal static string strNotPAC4200
        {
            get
            {
                return ResourceManager.GetString("strNotPAC4200", resourceCulture);
            }
        }

        internal static string strPAC4200Description
        {
            get
            {
                return ResourceManager.GetString("strPAC4200Description", resourceCulture);
            }
        }

        internal static string strPAC4200DeviceManufacturer
        {
            get
            {
                return ResourceManager.GetString("strPAC4200DeviceManufacturer", resourceCulture);
            }
        }

        internal static string strPAC4200DriverManufacturer
        {
            get
            {
                return ResourceManager.GetString("strPAC4200DriverManufacturer", resourceCulture);
            }
        }

        internal static string strPAC4200Name
        {
            get
            {
                return ResourceManager.GetString("strPAC4200Name", resourceCulture);
            }
        }

        internal static string strPBModFileCRCFailed
        {
            get
            {
                return ResourceManager.GetString("strPBModFileCRCFailed", resourceCulture);
            }
        }

        internal static string strResetAction
        {
            get
            {
                return ResourceManager.GetString("strResetAction", resourceCulture);
            }
        }

        internal static string strResetEnergyCountersAction
        {
            get
            {
                return ResourceManager.GetString("strResetEnergyCountersAction", resourceCulture);
            }
        }

        internal static string strResetEnergyCountersMenu
        {
            get
            {
                return ResourceManager.GetString("strResetEnergyCountersMenu", resourceCulture);
            }
        }

        internal static string strResetEventMemoryAction
        {
            get
            {
                return ResourceManager.GetString("strResetEventMemoryAction", resourceCulture);
            }
        }

        internal static string strResetEventMemoryMenu
        {
            get
            {
                return ResourceManager.GetString("strResetEventMemoryMenu", resourceCulture);
            }
        }

        internal static string strResetLoadProfileAction
        {
            get
            {
                return ResourceManager.GetString("strResetLoadProfileAction", resourceCulture);
            }
        }

        internal static string strResetLoadProfileMenu
        {
            get
            {
                return ResourceManager.GetString("strResetLoadProfileMenu", resourceCulture);
            }
        }

        internal static string strResetMaximaAction
        {
            get
            {
                return ResourceManager.GetString("strResetMaximaAction", resourceCulture);
            }
        }

        internal static string strResetMaximaMenu
        {
            get
            {
                return ResourceManager.GetString("strResetMaximaMenu", resourceCulture);
            }
        }

        internal static string strResetMinimaAction
        {
            get
            {
                return ResourceManager.GetString("strResetMinimaAction", resourceCulture);
            }
        }

        internal static string strResetMinimaMenu
        {
            get
            {
                return ResourceManager.GetString("strResetMinimaMenu", resourceCulture);
            }
        }

        internal static string strResetPasswordAction
        {
            get
            {
                return ResourceManager.GetString("strResetPasswordAction", resourceCulture);
            }
        }

        internal static string strResetPasswordMenu
        {
            get
            {
                return ResourceManager.GetString("strResetPasswordMenu", resourceCulture);
            }
        }

        internal static string strUpdateAction
        {
            get
            {
                return ResourceManager.GetString("strUpdateAction", resourceCulture);
            }
        }

        internal static string strUploadConfigurationAction
        {
            get
            {
                return ResourceManager.GetString("strUploadConfigurationAction", resourceCulture);
            }
        }

        internal static string strUploadConfigurationMenu
        {
            get
            {
                return ResourceManager.GetString("strUploadConfigurationMenu", resourceCulture);
            }
        }

        internal static string strWrongFirmwareUpdateFilePath
        {
            get
            {
                return ResourceManager.GetString("strWrongFirmwareUpdateFilePath", resourceCulture);
            }
        }

        internal static string strWrongLanguageUpdateFilePath
        {
            get
            {
                return ResourceManager.GetString("strWrongLanguageUpdateFilePath", resourceCulture);
            }
        }

        internal static string strWrongPassword
        {
            get
            {
                return ResourceManager.GetString("strWrongPassword", resourceCulture);
            }
        }

        internal static string SyncFault_UpMsg
        {
            get
            {
                return ResourceManager.GetString("SyncFault_UpMsg", resourceCulture);
            }
        }

        internal static string TariffSwitch_UpMsg
        {
            get
            {
                return ResourceManager.GetString("TariffSwitch_UpMsg", resourceCulture);
            }
        }

        internal static string TimeSet_UpMsg
        {
            get
            {
                return ResourceManager.GetString("TimeSet_UpMsg", resourceCulture);
            }
        }

        internal static string TimestampActPeriod
        {
            get
            {
                return ResourceManager.GetString("TimestampActPeriod", resourceCulture);
            }
        }

        internal static string UniverslCounterReset_UpMsg
        {
            get
            {
                return ResourceManager.GetString("UniverslCounterReset_UpMsg", resourceCulture);
            }
        }

        internal static string UnknownEvent
        {
            get
            {
                return ResourceManager.GetString("UnknownEvent", resourceCulture);
            }
        }

        internal static string UpdateFault_UpMsg
        {
            get
            {
                return ResourceManager.GetString("UpdateFault_UpMsg", resourceCulture);
            }
        }

        internal static string VoltageInterrupt_DownMsg
        {
            get
            {
                return ResourceManager.GetString("VoltageInterrupt_DownMsg", resourceCulture);
            }
        }

        internal static string VoltageInterrupt_UpMsg
        {
            get
            {
                return ResourceManager.GetString("VoltageInterrupt_UpMsg", resourceCulture);
            }
        }

        internal static string VoltageOverload_DownMsg
        {
            get
            {
                return ResourceManager.GetString("VoltageOverload_DownMsg", resourceCulture);
            }
        }

        internal static string VoltageOverload_UpMsg
        {
            get
            {
                return ResourceManager.GetString("VoltageOverload_UpMsg", resourceCulture);
            }
        }

        internal static string WorkHourCounterReset_UpMsg
        {
            get
            {
                return ResourceManager.GetString("WorkHourCounterReset_UpMsg", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap icon_PAC3200
        {
            get
            {
                object obj = ResourceManager.GetObject("icon_PAC3200", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
