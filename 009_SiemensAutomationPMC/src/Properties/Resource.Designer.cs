namespace Siemens.Automation.PMC.Properties {
    public partial class Resource {
        
        public static string ConvertError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ConvertError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ProjectFolderPathSuffix {
            get {
                return ResourceManager.GetString("ProjectFolderPathSuffix", resourceCulture);
            }
        }
        
        public static string ErrorMsgEthernetInterfaceNotAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgEthernetInterfaceNotAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgETU3xxIsNotSupportedViaBDS_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgETU3xxIsNotSupportedViaBDS_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFileAlreadyExist_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFileAlreadyExist_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFileAlreadyExist_Overwrite_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFileAlreadyExist_Overwrite_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFileAlreadyExistNoMatch_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFileAlreadyExistNoMatch_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFileExist_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFileExist_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFileNotExist_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFileNotExist_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFirmwareUpdateFailedForPasswordProtection_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFirmwareUpdateFailedForPasswordProtection_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFirmwareUpdateNotAllowedV1DIDO {
            get {
                return ResourceManager.GetString("ErrorMsgFirmwareUpdateNotAllowedV1DIDO", resourceCulture);
            }
        }
        
        public static string ErrorMsgFirmwareWriteProtection {
            get {
                return ResourceManager.GetString("ErrorMsgFirmwareWriteProtection", resourceCulture);
            }
        }
        
        public static string ErrorMsgFirmwareWriteProtectionEnabled {
            get {
                return ResourceManager.GetString("ErrorMsgFirmwareWriteProtectionEnabled", resourceCulture);
            }
        }
        
        public static string ErrorMsgFwUpdateCouldNotFinish_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFwUpdateCouldNotFinish_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFwUpdateCouldNotSendFw_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFwUpdateCouldNotSendFw_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFwUpdateCouldNotStart_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFwUpdateCouldNotStart_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFwUpdateDisablePasswordFailed_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFwUpdateDisablePasswordFailed_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFwUpdateFwIsNotAcceptedByDevice_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgFwUpdateFwIsNotAcceptedByDevice_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgGatewayServiceNotAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgGatewayServiceNotAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibility_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibility_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilityCheckSAR0261_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilityCheckSAR0261_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilitySAR0574SAR0591_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilitySAR0574SAR0591_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilitySAR0574SAR0591_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilitySAR0574SAR0591_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilitySAR0639BDS_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilitySAR0639BDS_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilitySAR0639BDS_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilitySAR0639BDS_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilitySAR0639TD_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilitySAR0639TD_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilitySAR0639TD_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilitySAR0639TD_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncompatibilitySAR0639TDQuestion_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgIncompatibilitySAR0639TDQuestion_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgInvalidGatewayDeviceInterface_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgInvalidGatewayDeviceInterface_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgInvalidUpdateFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgInvalidUpdateFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgFirmwareUpdateInitializeText {
            get {
                return ResourceManager.GetString("ErrorMsgFirmwareUpdateInitializeText", resourceCulture);
            }
        }
        
        public static string ErrorMsgFirmwareUpdateTransferText {
            get {
                return ResourceManager.GetString("ErrorMsgFirmwareUpdateTransferText", resourceCulture);
            }
        }
        
        public static string MsgValidatingFirmware {
            get {
                return ResourceManager.GetString("MsgValidatingFirmware", resourceCulture);
            }
        }
        
        public static string MsgInitializingFirmware {
            get {
                return ResourceManager.GetString("MsgInitializingFirmware", resourceCulture);
            }
        }
        
        public static string MsgInitializingLicense {
            get {
                return ResourceManager.GetString("MsgInitializingLicense", resourceCulture);
            }
        }
        
        public static string MsgValidatingLicense {
            get {
                return ResourceManager.GetString("MsgValidatingLicense", resourceCulture);
            }
        }
        
        public static string ErrorMsgIPAddressIsDifferent {
            get {
                return ResourceManager.GetString("ErrorMsgIPAddressIsDifferent", resourceCulture);
            }
        }
        
        public static string ErrorMsgIPAddressUndefined_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIPAddressUndefined_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIPLessGeneral_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIPLessGeneral_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIpLessSearchCannotFindDeviceAfterDhcpOff_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIpLessSearchCannotFindDeviceAfterDhcpOff_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIpLessSearchCannotFindDeviceAfterDhcpOn_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIpLessSearchCannotFindDeviceAfterDhcpOn_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIPLessWriteAccessRights_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIPLessWriteAccessRights_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIPLessWriteActiveDHCP_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIPLessWriteActiveDHCP_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIPLessWriteActiveProfinet_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIPLessWriteActiveProfinet_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIPLessWriteProtection_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgIPLessWriteProtection_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgLicenseAlreadyUpdated_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgLicenseAlreadyUpdated_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgLoadProfile_FileContainsDataOfAnotherFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgLoadProfile_FileContainsDataOfAnotherFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgLoadProfile_FileCorrupt_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgLoadProfile_FileCorrupt_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgMassOpFirmwareUpdateFailed_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgMassOpFirmwareUpdateFailed_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgMissingSubnetMask_ParamDevice_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgMissingSubnetMask_ParamDevice_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNetworkBroken_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNetworkBroken_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNetworkBrokenOnlineValuesStopped_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNetworkBrokenOnlineValuesStopped_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNetworkBrokenSimple_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNetworkBrokenSimple_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNewFileFormat_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNewFileFormat_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNewFileVersionImport_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNewFileVersionImport_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNewPasswordDoNotMatch_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNewPasswordDoNotMatch_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNewPasskeyDoNotMatch {
            get {
                return ResourceManager.GetString("ErrorMsgNewPasskeyDoNotMatch", resourceCulture);
            }
        }
        
        public static string ErrorOldPasskeyInvalid {
            get {
                return ResourceManager.GetString("ErrorOldPasskeyInvalid", resourceCulture);
            }
        }
        
        public static string InfoPasskeySuccessfull {
            get {
                return ResourceManager.GetString("InfoPasskeySuccessfull", resourceCulture);
            }
        }
        
        public static string InfoResetPasskey {
            get {
                return ResourceManager.GetString("InfoResetPasskey", resourceCulture);
            }
        }
        
        public static string InfoResetPasskeySuccessfull {
            get {
                return ResourceManager.GetString("InfoResetPasskeySuccessfull", resourceCulture);
            }
        }
        
        public static string ErrorMsgNoFreeSlot_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNoFreeSlot_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNoOtherCommunicationAllowed_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNoOtherCommunicationAllowed_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNoOtherCommunicationAllowedModTcp_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNoOtherCommunicationAllowedModTcp_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNoResetEnergyCounter_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNoResetEnergyCounter_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNoSupportedDeviceFoundForPowermanager_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNoSupportedDeviceFoundForPowermanager_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotAcceptedCommandViaModul_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotAcceptedCommandViaModul_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotAcceptedFirmware_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotAcceptedFirmware_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotAcceptedMlfb_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotAcceptedMlfb_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotAllAttributeAreAccepted_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotAllAttributeAreAccepted_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotAllowedThroughCurrentInterface_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotAllowedThroughCurrentInterface_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotEnoughDiskSpace_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotEnoughDiskSpace_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotEnoughRightsToExportToDirectory_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotEnoughRightsToExportToDirectory_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNothingToUpdate_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNothingToUpdate_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotSupportedATCVersion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotSupportedATCVersion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNotSupportedModulByThisFirmware_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNotSupportedModulByThisFirmware_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgNoValidImportFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgNoValidImportFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgOtherCommunicationModule_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgOtherCommunicationModule_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgPasswordRejected_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgPasswordRejected_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgPathTooLong_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgPathTooLong_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgPCInterfaceUndefined_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgPCInterfaceUndefined_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgPNModuleStationNameFormat_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgPNModuleStationNameFormat_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusAddressCannotBeChanged_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusAddressCannotBeChanged_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusAddressCannotBeWritten_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusAddressCannotBeWritten_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusAddressNotValid {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusAddressNotValid", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusCommunicationNotSupportedByFirmware_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusCommunicationNotSupportedByFirmware_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusCommunicationNotSupportedByModuleFirmware_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusCommunicationNotSupportedByModuleFirmware_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusCommunicationNotSupportedWithPasswordProtectedDevice_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusCommunicationNotSupportedWithPasswordProtectedDevice_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusDptErrorCode_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusDptErrorCode_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProfibusSearch_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProfibusSearch_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProjectIsStillOpen_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProjectIsStillOpen_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgProjectModifiedDeviceSynchronize_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgProjectModifiedDeviceSynchronize_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgRCDAlreadyTripped_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgRCDAlreadyTripped_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgRCDCouldNotSetToTripped_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgRCDCouldNotSetToTripped_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgRCDNoPower_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgRCDNoPower_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgResetEnergyCounterFailed_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgResetEnergyCounterFailed_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgRS485InterfaceNotAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgRS485InterfaceNotAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgS7DosNotInstalled {
            get {
                return ResourceManager.GetString("ErrorMsgS7DosNotInstalled", resourceCulture);
            }
        }
        
        public static string ErrorMsgSameFirmwareUpdate_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgSameFirmwareUpdate_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgSeabusOverModbusGateway_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgSeabusOverModbusGateway_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgSerialGatewayInterfaceUndefined_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgSerialGatewayInterfaceUndefined_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgSignedNotSignedFirmwareFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgSignedNotSignedFirmwareFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStationNameCannotBeWrittenAfterV201_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStationNameCannotBeWrittenAfterV201_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStationNameCannotBeWrittenUntilV201_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStationNameCannotBeWrittenUntilV201_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStep7_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7ApiFailed_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStep7ApiFailed_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7ErrorCode_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStep7ErrorCode_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7FdtError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStep7FdtError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7InitError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStep7InitError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7InterfaceNotAvailable {
            get {
                return ResourceManager.GetString("ErrorMsgStep7InterfaceNotAvailable", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7NoConnection_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStep7NoConnection_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStep7Timeout_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStep7Timeout_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgStoppedByUser_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgStoppedByUser_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTariffSwitchNotPossible_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTariffSwitchNotPossible_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTD500FirmwareUpdateFromV30NotPossible_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTD500FirmwareUpdateFromV30NotPossible_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTD500FirmwareUpdateFromV30NotPossible_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgTD500FirmwareUpdateFromV30NotPossible_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgTDFirmwareProblem_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTDFirmwareProblem_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTestReportFailure_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTestReportFailure_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTextLength_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTextLength_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTFTPDeviceError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTFTPDeviceError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTimeFormat_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTimeFormat_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTransferLicense_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTransferLicense_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgTwoCommunicationModules_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgTwoCommunicationModules_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUnknownDeviceIsSelected_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUnknownDeviceIsSelected_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUnknownFirmwareFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUnknownFirmwareFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUnsupportedFirmware {
            get {
                return ResourceManager.GetString("ErrorMsgUnsupportedFirmware", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdate3200_NoIp4AddressAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdate3200_NoIp4AddressAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdate3200_NotAllowedToOpenTftpPort_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdate3200_NotAllowedToOpenTftpPort_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdateFinishedTimeout_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdateFinishedTimeout_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdateFlashError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdateFlashError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdateInBootloaderMode_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdateInBootloaderMode_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdateInUpdateMode_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdateInUpdateMode_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdateLicense_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdateLicense_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgUpdateOldTpf_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgUpdateOldTpf_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgWriteProtectedInputs {
            get {
                return ResourceManager.GetString("ErrorMsgWriteProtectedInputs", resourceCulture);
            }
        }
        
        public static string ErrorMsgWriteRejected_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgWriteRejected_CAT_MESSAGE", resourceCulture);
            }
        }
    }
}
