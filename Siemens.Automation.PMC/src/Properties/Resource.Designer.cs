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
    
        
        public static string ARCFlash {
            get {
                return ResourceManager.GetString("ARCFlash", resourceCulture);
            }
        }
        
        public static string ATCUSBDongleName {
            get {
                return ResourceManager.GetString("ATCUSBDongleName", resourceCulture);
            }
        }
        
        public static string ActATC5300Download_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActATC5300Download_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActATC6300Download_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActATC6300Download_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActAcknowledgeBreaker {
            get {
                return ResourceManager.GetString("ActAcknowledgeBreaker", resourceCulture);
            }
        }
        
        public static string ActApplyLicenseToTheDevice_Finished {
            get {
                return ResourceManager.GetString("ActApplyLicenseToTheDevice_Finished", resourceCulture);
            }
        }
        
        public static string ActCloseCircuitBreaker {
            get {
                return ResourceManager.GetString("ActCloseCircuitBreaker", resourceCulture);
            }
        }
        
        public static string ActDSP800DownloadConfigurationLookupUpMonitoredDevices {
            get {
                return ResourceManager.GetString("ActDSP800DownloadConfigurationLookupUpMonitoredDevices", resourceCulture);
            }
        }
        
        public static string ActFactoryResetSuccessful_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActFactoryResetSuccessful_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActNewSensorFound_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActNewSensorFound_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActNoSensorFound_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActNoSensorFound_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActOpenCircuitBreaker {
            get {
                return ResourceManager.GetString("ActOpenCircuitBreaker", resourceCulture);
            }
        }
        
        public static string ActPreparePrint {
            get {
                return ResourceManager.GetString("ActPreparePrint", resourceCulture);
            }
        }
        
        public static string ActReadLoadProfile_Msg {
            get {
                return ResourceManager.GetString("ActReadLoadProfile_Msg", resourceCulture);
            }
        }
        
        public static string ActSetDateTime_CheckboxText {
            get {
                return ResourceManager.GetString("ActSetDateTime_CheckboxText", resourceCulture);
            }
        }
        
        public static string ActSetDateTime_ConfirmationText_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActSetDateTime_ConfirmationText_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActStartUploadConfig_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActStartUploadConfig_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActUpdDev4200_DowngradeV11toV10_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActUpdDev4200_DowngradeV11toV10_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActUpdDev4200_FWUpdateToNonSigned_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActUpdDev4200_FWUpdateToNonSigned_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActUpdDev4200_FWUpdateToSignedUnder2_0_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActUpdDev4200_FWUpdateToSignedUnder2_0_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActUpdDev4200_FW_BootloaderLanguagePackAfter2_0__CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActUpdDev4200_FW_BootloaderLanguagePackAfter2_0__CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActUpdDevBootLoader_Finished_Success {
            get {
                return ResourceManager.GetString("ActUpdDevBootLoader_Finished_Success", resourceCulture);
            }
        }
        
        public static string ActUpdDevBootLoader_Finished_Timeout {
            get {
                return ResourceManager.GetString("ActUpdDevBootLoader_Finished_Timeout", resourceCulture);
            }
        }
        
        public static string ActUpdDevLanguagePack_Confirm_Format_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActUpdDevLanguagePack_Confirm_Format_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ActUpdDevLanguagePack_Finished_Success {
            get {
                return ResourceManager.GetString("ActUpdDevLanguagePack_Finished_Success", resourceCulture);
            }
        }
        
        public static string ActUpdDevLanguagePack_Finished_Timeout {
            get {
                return ResourceManager.GetString("ActUpdDevLanguagePack_Finished_Timeout", resourceCulture);
            }
        }
        
        public static string ActUpdDev_Finished {
            get {
                return ResourceManager.GetString("ActUpdDev_Finished", resourceCulture);
            }
        }
        
        public static string ActUpdDev_Finished_Failed {
            get {
                return ResourceManager.GetString("ActUpdDev_Finished_Failed", resourceCulture);
            }
        }
        
        public static string ActUpdDev_Flashing {
            get {
                return ResourceManager.GetString("ActUpdDev_Flashing", resourceCulture);
            }
        }
        
        public static string ActUpdDev_FwVerify {
            get {
                return ResourceManager.GetString("ActUpdDev_FwVerify", resourceCulture);
            }
        }
        
        public static string ActUpdDev_InitBlUpd {
            get {
                return ResourceManager.GetString("ActUpdDev_InitBlUpd", resourceCulture);
            }
        }
        
        public static string ActUpdDev_InitDevice {
            get {
                return ResourceManager.GetString("ActUpdDev_InitDevice", resourceCulture);
            }
        }
        
        public static string ActUpdDev_InitFwUpd {
            get {
                return ResourceManager.GetString("ActUpdDev_InitFwUpd", resourceCulture);
            }
        }
        
        public static string ActUpdDev_Interrupted {
            get {
                return ResourceManager.GetString("ActUpdDev_Interrupted", resourceCulture);
            }
        }
        
        public static string ActUpdDev_RebootDev {
            get {
                return ResourceManager.GetString("ActUpdDev_RebootDev", resourceCulture);
            }
        }
        
        public static string ActUpdDev_TransferBl {
            get {
                return ResourceManager.GetString("ActUpdDev_TransferBl", resourceCulture);
            }
        }
        
        public static string ActUpdDev_TransferFw {
            get {
                return ResourceManager.GetString("ActUpdDev_TransferFw", resourceCulture);
            }
        }
        
        public static string ActUpdDev_TransferLp {
            get {
                return ResourceManager.GetString("ActUpdDev_TransferLp", resourceCulture);
            }
        }
        
        public static string ActUpdDev_VersionMismatch {
            get {
                return ResourceManager.GetString("ActUpdDev_VersionMismatch", resourceCulture);
            }
        }
        
        public static string ActUpdModulStillInitializing {
            get {
                return ResourceManager.GetString("ActUpdModulStillInitializing", resourceCulture);
            }
        }
        
        public static string ActUpdModulStillInitializingDialog {
            get {
                return ResourceManager.GetString("ActUpdModulStillInitializingDialog", resourceCulture);
            }
        }
        
        public static string ActUpdModule_Confirm_Format_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ActUpdModule_Confirm_Format_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string Act_UpdateTdFwWarningOnErasedLogs_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("Act_UpdateTdFwWarningOnErasedLogs_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string AirCircuitBreakers {
            get {
                return ResourceManager.GetString("AirCircuitBreakers", resourceCulture);
            }
        }
        
        public static string AskUserIfBreakerIsTripped {
            get {
                return ResourceManager.GetString("AskUserIfBreakerIsTripped", resourceCulture);
            }
        }
        
        public static string Atc6300RemoteVariableNameConcat {
            get {
                return ResourceManager.GetString("Atc6300RemoteVariableNameConcat", resourceCulture);
            }
        }
        
        public static string BdsOverviewDisplayControlDifferentBreakerAddressDetails_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("BdsOverviewDisplayControlDifferentBreakerAddressDetails_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string BdsOverviewDisplayControlDifferentBreakerAddressTitle {
            get {
                return ResourceManager.GetString("BdsOverviewDisplayControlDifferentBreakerAddressTitle", resourceCulture);
            }
        }
        
        public static string BdsOverviewDisplayControl_NoBreakerDetected {
            get {
                return ResourceManager.GetString("BdsOverviewDisplayControl_NoBreakerDetected", resourceCulture);
            }
        }
        
        public static string BdsOverview_Order_SerialNumber {
            get {
                return ResourceManager.GetString("BdsOverview_Order_SerialNumber", resourceCulture);
            }
        }
        
        public static string BdsOverview_Plant_LocationIdentifier {
            get {
                return ResourceManager.GetString("BdsOverview_Plant_LocationIdentifier", resourceCulture);
            }
        }
        
        public static string BreakerAddress {
            get {
                return ResourceManager.GetString("BreakerAddress", resourceCulture);
            }
        }
        
        public static string BreakerAddressInUse {
            get {
                return ResourceManager.GetString("BreakerAddressInUse", resourceCulture);
            }
        }
        
        public static string BreakerAddressInvalid {
            get {
                return ResourceManager.GetString("BreakerAddressInvalid", resourceCulture);
            }
        }
        
        public static string BreakerChangedDuringOnlineMode_Details {
            get {
                return ResourceManager.GetString("BreakerChangedDuringOnlineMode_Details", resourceCulture);
            }
        }
        
        public static string BreakerChangedDuringOnlineMode_Title {
            get {
                return ResourceManager.GetString("BreakerChangedDuringOnlineMode_Title", resourceCulture);
            }
        }
        
        public static string BreakerStateDeadName {
            get {
                return ResourceManager.GetString("BreakerStateDeadName", resourceCulture);
            }
        }
        
        public static string BreakerStateDeadText {
            get {
                return ResourceManager.GetString("BreakerStateDeadText", resourceCulture);
            }
        }
        
        public static string BreakerStateDisconnectedName {
            get {
                return ResourceManager.GetString("BreakerStateDisconnectedName", resourceCulture);
            }
        }
        
        public static string BreakerStateDisconnectedText {
            get {
                return ResourceManager.GetString("BreakerStateDisconnectedText", resourceCulture);
            }
        }
        
        public static string BreakerStateNewName {
            get {
                return ResourceManager.GetString("BreakerStateNewName", resourceCulture);
            }
        }
        
        public static string BreakerStateNewText {
            get {
                return ResourceManager.GetString("BreakerStateNewText", resourceCulture);
            }
        }
        
        public static string BreakerStateNormalName {
            get {
                return ResourceManager.GetString("BreakerStateNormalName", resourceCulture);
            }
        }
        
        public static string BreakerStateNormalText {
            get {
                return ResourceManager.GetString("BreakerStateNormalText", resourceCulture);
            }
        }
        
        public static string BreakerStateUnknownName {
            get {
                return ResourceManager.GetString("BreakerStateUnknownName", resourceCulture);
            }
        }
        
        public static string BreakerStatusTripText {
            get {
                return ResourceManager.GetString("BreakerStatusTripText", resourceCulture);
            }
        }
        
        public static string COM060DefaultText {
            get {
                return ResourceManager.GetString("COM060DefaultText", resourceCulture);
            }
        }
        
        public static string COM35 {
            get {
                return ResourceManager.GetString("COM35", resourceCulture);
            }
        }
        
        public static string ChangeParameterConfirmation_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ChangeParameterConfirmation_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ChannelDropDownLed_Active {
            get {
                return ResourceManager.GetString("ChannelDropDownLed_Active", resourceCulture);
            }
        }
        
        public static string ChannelDropDownLed_Inactive {
            get {
                return ResourceManager.GetString("ChannelDropDownLed_Inactive", resourceCulture);
            }
        }
        
        public static string ChannelDropDownLed_Offline {
            get {
                return ResourceManager.GetString("ChannelDropDownLed_Offline", resourceCulture);
            }
        }
        
        public static string ChartControlSmallText {
            get {
                return ResourceManager.GetString("ChartControlSmallText", resourceCulture);
            }
        }
        
        public static string CheckMessageBreakerCountCOM100 {
            get {
                return ResourceManager.GetString("CheckMessageBreakerCountCOM100", resourceCulture);
            }
        }
        
        public static string CheckMessageBreakerCountCOM800 {
            get {
                return ResourceManager.GetString("CheckMessageBreakerCountCOM800", resourceCulture);
            }
        }
        
        public static string CheckMessageProfibusDuplicateAddress {
            get {
                return ResourceManager.GetString("CheckMessageProfibusDuplicateAddress", resourceCulture);
            }
        }
        
        public static string CheckMessageRs485DuplicateAddress {
            get {
                return ResourceManager.GetString("CheckMessageRs485DuplicateAddress", resourceCulture);
            }
        }
        
        public static string CheckMessageRs485InvalidProtocol {
            get {
                return ResourceManager.GetString("CheckMessageRs485InvalidProtocol", resourceCulture);
            }
        }
        
        public static string CheckMessageTcpDuplicateIpAddress {
            get {
                return ResourceManager.GetString("CheckMessageTcpDuplicateIpAddress", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string CloseBreaker1 {
            get {
                return ResourceManager.GetString("CloseBreaker1", resourceCulture);
            }
        }
        
        public static string CloseBreaker1OpenBreaker2 {
            get {
                return ResourceManager.GetString("CloseBreaker1OpenBreaker2", resourceCulture);
            }
        }
        
        public static string CloseBreaker2 {
            get {
                return ResourceManager.GetString("CloseBreaker2", resourceCulture);
            }
        }
        
        public static string CloseTieBreaker1 {
            get {
                return ResourceManager.GetString("CloseTieBreaker1", resourceCulture);
            }
        }
        
        public static string Cloud_CopyTo {
            get {
                return ResourceManager.GetString("Cloud_CopyTo", resourceCulture);
            }
        }
        
        public static string Cloud_DelGroup {
            get {
                return ResourceManager.GetString("Cloud_DelGroup", resourceCulture);
            }
        }
        
        public static string Cloud_MoveTo {
            get {
                return ResourceManager.GetString("Cloud_MoveTo", resourceCulture);
            }
        }
        
        public static string Cloud_NewGroup {
            get {
                return ResourceManager.GetString("Cloud_NewGroup", resourceCulture);
            }
        }
        
        public static string CockpitCommunicationLink {
            get {
                return ResourceManager.GetString("CockpitCommunicationLink", resourceCulture);
            }
        }
        
        public static string CockpitSecurityLink {
            get {
                return ResourceManager.GetString("CockpitSecurityLink", resourceCulture);
            }
        }
        
        public static string Coming {
            get {
                return ResourceManager.GetString("Coming", resourceCulture);
            }
        }
        
        public static string CommDevices {
            get {
                return ResourceManager.GetString("CommDevices", resourceCulture);
            }
        }
        
        public static string CommunicationInterfaceCOM1020 {
            get {
                return ResourceManager.GetString("CommunicationInterfaceCOM1020", resourceCulture);
            }
        }
        
        public static string CommunicationInterfaceCOM15 {
            get {
                return ResourceManager.GetString("CommunicationInterfaceCOM15", resourceCulture);
            }
        }
        
        public static string CommunicationInterfaceCOM16 {
            get {
                return ResourceManager.GetString("CommunicationInterfaceCOM16", resourceCulture);
            }
        }
        
        public static string CommunicationInterface_COM1121 {
            get {
                return ResourceManager.GetString("CommunicationInterface_COM1121", resourceCulture);
            }
        }
        
        public static string CommunicationInterface_Ethernet {
            get {
                return ResourceManager.GetString("CommunicationInterface_Ethernet", resourceCulture);
            }
        }
        
        public static string CommunicationInterface_Profibus {
            get {
                return ResourceManager.GetString("CommunicationInterface_Profibus", resourceCulture);
            }
        }
        
        public static string CommunicationInterface_RS485 {
            get {
                return ResourceManager.GetString("CommunicationInterface_RS485", resourceCulture);
            }
        }
        
        public static string CommunicationInterface_USB {
            get {
                return ResourceManager.GetString("CommunicationInterface_USB", resourceCulture);
            }
        }
        
        public static string CommunicationInterface_ViaStep7 {
            get {
                return ResourceManager.GetString("CommunicationInterface_ViaStep7", resourceCulture);
            }
        }
        
        public static string CommunicationParameterDeviceAddress {
            get {
                return ResourceManager.GetString("CommunicationParameterDeviceAddress", resourceCulture);
            }
        }
        
        public static string CommunicationParameterDeviceInterface {
            get {
                return ResourceManager.GetString("CommunicationParameterDeviceInterface", resourceCulture);
            }
        }
        
        public static string CommunicationParameterModbusAddress {
            get {
                return ResourceManager.GetString("CommunicationParameterModbusAddress", resourceCulture);
            }
        }
        
        public static string CommunicationParameterPcInterface {
            get {
                return ResourceManager.GetString("CommunicationParameterPcInterface", resourceCulture);
            }
        }
        
        public static string CommunicationParameterProfibusAddress {
            get {
                return ResourceManager.GetString("CommunicationParameterProfibusAddress", resourceCulture);
            }
        }
        
        public static string CommunicationParameterRs485BaudRate {
            get {
                return ResourceManager.GetString("CommunicationParameterRs485BaudRate", resourceCulture);
            }
        }
        
        public static string CommunicationParameterRs485BitSettings {
            get {
                return ResourceManager.GetString("CommunicationParameterRs485BitSettings", resourceCulture);
            }
        }
        
        public static string CommunicationParameterRs485Protocol {
            get {
                return ResourceManager.GetString("CommunicationParameterRs485Protocol", resourceCulture);
            }
        }
        
        public static string CommunicationParameterTcpGateway {
            get {
                return ResourceManager.GetString("CommunicationParameterTcpGateway", resourceCulture);
            }
        }
        
        public static string CommunicationParameterTcpGatewayPort {
            get {
                return ResourceManager.GetString("CommunicationParameterTcpGatewayPort", resourceCulture);
            }
        }
        
        public static string CommunicationParameterTcpHostAddress {
            get {
                return ResourceManager.GetString("CommunicationParameterTcpHostAddress", resourceCulture);
            }
        }
        
        public static string CommunicationParameterTcpMacAddress {
            get {
                return ResourceManager.GetString("CommunicationParameterTcpMacAddress", resourceCulture);
            }
        }
        
        public static string CommunicationParameterTcpPort {
            get {
                return ResourceManager.GetString("CommunicationParameterTcpPort", resourceCulture);
            }
        }
        
        public static string CommunicationParameterTcpProtocol {
            get {
                return ResourceManager.GetString("CommunicationParameterTcpProtocol", resourceCulture);
            }
        }
        
        public static string CommunicationParameterTcpSubnetMask {
            get {
                return ResourceManager.GetString("CommunicationParameterTcpSubnetMask", resourceCulture);
            }
        }
        
        public static string ConfigurationState {
            get {
                return ResourceManager.GetString("ConfigurationState", resourceCulture);
            }
        }
        
        public static string ConfirmMsgFirmwareUpdateWithBridgeFw_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ConfirmMsgFirmwareUpdateWithBridgeFw_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ConfirmMsgSetInstallationDate_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ConfirmMsgSetInstallationDate_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ConfirmMsgSwitchToManualMode_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ConfirmMsgSwitchToManualMode_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ConfirmMsgUpdateBootLoader_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ConfirmMsgUpdateBootLoader_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ConfirmMsgUpdateDevice_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ConfirmMsgUpdateDevice_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ConfirmMsgUpdatePasswordProtectedDevice_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ConfirmMsgUpdatePasswordProtectedDevice_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ConnectionEthernet {
            get {
                return ResourceManager.GetString("ConnectionEthernet", resourceCulture);
            }
        }
        
        public static string ConnectionPROFIBUS {
            get {
                return ResourceManager.GetString("ConnectionPROFIBUS", resourceCulture);
            }
        }
        
        public static string ConnectionSerial {
            get {
                return ResourceManager.GetString("ConnectionSerial", resourceCulture);
            }
        }
        
        public static string ControllerDevices {
            get {
                return ResourceManager.GetString("ControllerDevices", resourceCulture);
            }
        }
        
        public static string CorruptedTestLogRetryQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("CorruptedTestLogRetryQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string CreatingDevice {
            get {
                return ResourceManager.GetString("CreatingDevice", resourceCulture);
            }
        }
        
        public static string DIDOModule {
            get {
                return ResourceManager.GetString("DIDOModule", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterDisplayControl_AxisDaily {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterDisplayControl_AxisDaily", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterDisplayControl_AxisMonthly {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterDisplayControl_AxisMonthly", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterErrorLoadingTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterErrorLoadingTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterFileContainsAnotherDeviceType_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterFileContainsAnotherDeviceType_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterFileContainsSummaryValuesTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterFileContainsSummaryValuesTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterNotValidErrorMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterNotValidErrorMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounterNumberOfExportedEnergyTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounterNumberOfExportedEnergyTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounter_DailyData {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounter_DailyData", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounter_DeleteDataInDeviceConfirmationDetail_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounter_DeleteDataInDeviceConfirmationDetail_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounter_DeleteDataInDeviceConfirmationQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounter_DeleteDataInDeviceConfirmationQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounter_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounter_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounter_MonthlyData {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounter_MonthlyData", resourceCulture);
            }
        }
        
        public static string DailyMonthlyEnergyCounters {
            get {
                return ResourceManager.GetString("DailyMonthlyEnergyCounters", resourceCulture);
            }
        }
        
        public static string DataTransferCommunicationFault {
            get {
                return ResourceManager.GetString("DataTransferCommunicationFault", resourceCulture);
            }
        }
        
        public static string DataTransferInvalidData {
            get {
                return ResourceManager.GetString("DataTransferInvalidData", resourceCulture);
            }
        }
        
        public static string DataTransferNotSupported {
            get {
                return ResourceManager.GetString("DataTransferNotSupported", resourceCulture);
            }
        }
        
        public static string DataTransferOfflineNoLeadingSpace {
            get {
                return ResourceManager.GetString("DataTransferOfflineNoLeadingSpace", resourceCulture);
            }
        }
        
        public static string DateTimeSettingsUDC_ErrorMessage {
            get {
                return ResourceManager.GetString("DateTimeSettingsUDC_ErrorMessage", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string DetailsCommunicationTypeGateway_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("DetailsCommunicationTypeGateway_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string DetailsCommunicationTypeSerialInclCommMod_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("DetailsCommunicationTypeSerialInclCommMod_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string DetailsCommunicationTypeSerial_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("DetailsCommunicationTypeSerial_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string DetailsCommunicationTypeTCP_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("DetailsCommunicationTypeTCP_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string DetailsCommunicationTypeTCP_IpDiff_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("DetailsCommunicationTypeTCP_IpDiff_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string DetailsCommunicationTypeUndefined_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("DetailsCommunicationTypeUndefined_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string DetailsDPWriteEnable {
            get {
                return ResourceManager.GetString("DetailsDPWriteEnable", resourceCulture);
            }
        }
        
        public static string DetailsModuleNotPlugged {
            get {
                return ResourceManager.GetString("DetailsModuleNotPlugged", resourceCulture);
            }
        }
        
        public static string DetailsModulePluggedInSlot {
            get {
                return ResourceManager.GetString("DetailsModulePluggedInSlot", resourceCulture);
            }
        }
        
        public static string DetailsNeutralSensor {
            get {
                return ResourceManager.GetString("DetailsNeutralSensor", resourceCulture);
            }
        }
        
        public static string DetailsNoNeutralSensor {
            get {
                return ResourceManager.GetString("DetailsNoNeutralSensor", resourceCulture);
            }
        }
        
        public static string DetatilsDeviceProfinetModuleIpCannotBeVerified_CAT {
            get {
                return ResourceManager.GetString("DetatilsDeviceProfinetModuleIpCannotBeVerified_CAT", resourceCulture);
            }
        }
        
        public static string DeviceAddress {
            get {
                return ResourceManager.GetString("DeviceAddress", resourceCulture);
            }
        }
        
        public static string DeviceEthernetInterface {
            get {
                return ResourceManager.GetString("DeviceEthernetInterface", resourceCulture);
            }
        }
        
        public static string DifferenceOffline {
            get {
                return ResourceManager.GetString("DifferenceOffline", resourceCulture);
            }
        }
        
        public static string DifferenceOnline {
            get {
                return ResourceManager.GetString("DifferenceOnline", resourceCulture);
            }
        }
        
        public static string DifferentConfigurationsQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DifferentConfigurationsQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DifferentConfigurations_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DifferentConfigurations_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string Disable_PasswordProtectionQuestion {
            get {
                return ResourceManager.GetString("Disable_PasswordProtectionQuestion", resourceCulture);
            }
        }
        
        public static string DisplayDevices {
            get {
                return ResourceManager.GetString("DisplayDevices", resourceCulture);
            }
        }
        
        public static string DownloadFailed_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DownloadFailed_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DownloadMessageText_ReceiveOnlineData {
            get {
                return ResourceManager.GetString("DownloadMessageText_ReceiveOnlineData", resourceCulture);
            }
        }
        
        public static string DownloadMessageText_ValidateDownload {
            get {
                return ResourceManager.GetString("DownloadMessageText_ValidateDownload", resourceCulture);
            }
        }
        
        public static string DownloadMessageText_WaitForDevice {
            get {
                return ResourceManager.GetString("DownloadMessageText_WaitForDevice", resourceCulture);
            }
        }
        
        public static string DownloadPowerconfig_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DownloadPowerconfig_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string DownloadSuccessful_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("DownloadSuccessful_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrMsg3WL10RTUModuleUnconfigured {
            get {
                return ResourceManager.GetString("ErrMsg3WL10RTUModuleUnconfigured", resourceCulture);
            }
        }
        
        public static string ErrMsgDeviceIsInLocalMode_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrMsgDeviceIsInLocalMode_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrMsgInconsistantCOM60AndBdsFW_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrMsgInconsistantCOM60AndBdsFW_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrMsgTripTestPreconditionFailed {
            get {
                return ResourceManager.GetString("ErrMsgTripTestPreconditionFailed", resourceCulture);
            }
        }
        
        public static string ErrSetExtModbusAddress {
            get {
                return ResourceManager.GetString("ErrSetExtModbusAddress", resourceCulture);
            }
        }
        
        public static string ErrorMsgAccessDenied_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgAccessDenied_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgActionCannotProcess_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgActionCannotProcess_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgAddressAlreadyPresentOnTheNetwork_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgAddressAlreadyPresentOnTheNetwork_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgBCMNoModbus_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgBCMNoModbus_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgBLENotSupportedByTheDevice {
            get {
                return ResourceManager.GetString("ErrorMsgBLENotSupportedByTheDevice", resourceCulture);
            }
        }
        
        public static string ErrorMsgBackwardFirmwareUpdate_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgBackwardFirmwareUpdate_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgBadFileFormat_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgBadFileFormat_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgBaudrateNotSupported {
            get {
                return ResourceManager.GetString("ErrorMsgBaudrateNotSupported", resourceCulture);
            }
        }
        
        public static string ErrorMsgBootloaderModePac3100_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgBootloaderModePac3100_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCanNotReadFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCanNotReadFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCanceledByUser_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCanceledByUser_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCannotSaveProjectIsReadonly_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCannotSaveProjectIsReadonly_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCannotSetWriteProtection_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCannotSetWriteProtection_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgComPortAccessDenied_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgComPortAccessDenied_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCommunicationInitiated_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCommunicationInitiated_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCommunicationRejected_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCommunicationRejected_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCommunicationTimeout_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCommunicationTimeout_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgConfigurationErrorDetected_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgConfigurationErrorDetected_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCorruptedDataReceived_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCorruptedDataReceived_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgCouldNotResetDeviceAfterFwUpdate_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgCouldNotResetDeviceAfterFwUpdate_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDailyMonthlyEnergyCounter_FileCorrupt_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDailyMonthlyEnergyCounter_FileCorrupt_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDetailsCommunicationTypeTCP_NotSupported_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgDetailsCommunicationTypeTCP_NotSupported_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgDetailsOnlineConfigMismatch_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgDetailsOnlineConfigMismatch_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgDetailsPNModuleStationNameFormatDetails_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgDetailsPNModuleStationNameFormatDetails_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceChanged_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceChanged_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceHasMultipleConnections_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceHasMultipleConnections_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceHwSwIssue_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceHwSwIssue_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceIsBusyByOtherClient_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceIsBusyByOtherClient_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceIsNotConnected_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceIsNotConnected_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceNameLengthGt40_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceNameLengthGt40_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceProfinetModuleIpCollision_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceProfinetModuleIpCollision_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDevicePropertyFormat_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDevicePropertyFormat_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDevicePropertyInput_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDevicePropertyInput_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDevicePwProtectedCannotUpdateFw_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDevicePwProtectedCannotUpdateFw_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDevicesAccessDenied_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ErrorMsgDevicesAccessDenied_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ErrorMsgDiskFull_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDiskFull_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgDuringTdTestDataExport_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDuringTdTestDataExport_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgEmptyStationName {
            get {
                return ResourceManager.GetString("ErrorMsgEmptyStationName", resourceCulture);
            }
        }
        
        public static string ErrorMsgEnslavingTheMaster_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgEnslavingTheMaster_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgIncorrectStationName {
            get {
                return ResourceManager.GetString("ErrorMsgIncorrectStationName", resourceCulture);
            }
        }
        
        public static string ErrorMsgInvalidDaylightSettings_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgInvalidDaylightSettings_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgInvalidIP {
            get {
                return ResourceManager.GetString("ErrorMsgInvalidIP", resourceCulture);
            }
        }
        
        public static string ErrorMsgInvalidIPWithPropertyName {
            get {
                return ResourceManager.GetString("ErrorMsgInvalidIPWithPropertyName", resourceCulture);
            }
        }
        
        public static string ErrorMsgNoPairedDevices {
            get {
                return ResourceManager.GetString("ErrorMsgNoPairedDevices", resourceCulture);
            }
        }
        
        public static string ErrorMsgPasskey {
            get {
                return ResourceManager.GetString("ErrorMsgPasskey", resourceCulture);
            }
        }
        
        public static string ErrorMsgRemoteLockIsActivated {
            get {
                return ResourceManager.GetString("ErrorMsgRemoteLockIsActivated", resourceCulture);
            }
        }
        
        public static string ErrorMsgResetExtremeMin {
            get {
                return ResourceManager.GetString("ErrorMsgResetExtremeMin", resourceCulture);
            }
        }
        
        public static string ErrorMsgSetDateTimeNotValid {
            get {
                return ResourceManager.GetString("ErrorMsgSetDateTimeNotValid", resourceCulture);
            }
        }
        
        public static string ErrorMsgSystemDateIsInvalid {
            get {
                return ResourceManager.GetString("ErrorMsgSystemDateIsInvalid", resourceCulture);
            }
        }
        
        public static string ErrorMsgUnsupportedFwVersion {
            get {
                return ResourceManager.GetString("ErrorMsgUnsupportedFwVersion", resourceCulture);
            }
        }
        
        public static string ErrorMsgUnsupportedFwVersionConcat {
            get {
                return ResourceManager.GetString("ErrorMsgUnsupportedFwVersionConcat", resourceCulture);
            }
        }
        
        public static string ErrorMsgUnsupportedFwVersionDetails {
            get {
                return ResourceManager.GetString("ErrorMsgUnsupportedFwVersionDetails", resourceCulture);
            }
        }
        
        public static string ErrorMsgUnsupportedFwVersionDetailsHeader {
            get {
                return ResourceManager.GetString("ErrorMsgUnsupportedFwVersionDetailsHeader", resourceCulture);
            }
        }
        
        public static string ErrorMsgWrongFileFormat_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgWrongFileFormat_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgWrongHardwareConfiguration_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgWrongHardwareConfiguration_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgWrongHardwareFound_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgWrongHardwareFound_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ExportDiagnosticDataDialogTitle {
            get {
                return ResourceManager.GetString("ExportDiagnosticDataDialogTitle", resourceCulture);
            }
        }
        
        public static string ExportFileDialogTitle {
            get {
                return ResourceManager.GetString("ExportFileDialogTitle", resourceCulture);
            }
        }
        
        public static string ExportTestDataDeviceToCsv {
            get {
                return ResourceManager.GetString("ExportTestDataDeviceToCsv", resourceCulture);
            }
        }
        
        public static string FileDoesNotExist_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("FileDoesNotExist_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string FileExtensionCsv {
            get {
                return ResourceManager.GetString("FileExtensionCsv", resourceCulture);
            }
        }
        
        public static string FileFilterAll {
            get {
                return ResourceManager.GetString("FileFilterAll", resourceCulture);
            }
        }
        
        public static string FileFilterBootloader {
            get {
                return ResourceManager.GetString("FileFilterBootloader", resourceCulture);
            }
        }
        
        public static string FileFilterCsv {
            get {
                return ResourceManager.GetString("FileFilterCsv", resourceCulture);
            }
        }
        
        public static string FileFilterDiagnosticData {
            get {
                return ResourceManager.GetString("FileFilterDiagnosticData", resourceCulture);
            }
        }
        
        public static string FileFilterFirmware {
            get {
                return ResourceManager.GetString("FileFilterFirmware", resourceCulture);
            }
        }
        
        public static string FileFilterFirmwarePackage {
            get {
                return ResourceManager.GetString("FileFilterFirmwarePackage", resourceCulture);
            }
        }
        
        public static string FileFilterFirmwarePackage_FWP_BIN {
            get {
                return ResourceManager.GetString("FileFilterFirmwarePackage_FWP_BIN", resourceCulture);
            }
        }
        
        public static string FileFilterLanguagePack {
            get {
                return ResourceManager.GetString("FileFilterLanguagePack", resourceCulture);
            }
        }
        
        public static string FileFilter_ATC5300ParametersFile {
            get {
                return ResourceManager.GetString("FileFilter_ATC5300ParametersFile", resourceCulture);
            }
        }
        
        public static string FileOpenSomethingWentWrong_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("FileOpenSomethingWentWrong_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string FileTypeIsNotSupported_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("FileTypeIsNotSupported_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string Find {
            get {
                return ResourceManager.GetString("Find", resourceCulture);
            }
        }
        
        public static string FirmwareCOM060 {
            get {
                return ResourceManager.GetString("FirmwareCOM060", resourceCulture);
            }
        }
        
        public static string FirmwareCOM800 {
            get {
                return ResourceManager.GetString("FirmwareCOM800", resourceCulture);
            }
        }
        
        public static string FirmwareChecker_DialogTextQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("FirmwareChecker_DialogTextQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string FirmwareChecker_DialogTextSetting {
            get {
                return ResourceManager.GetString("FirmwareChecker_DialogTextSetting", resourceCulture);
            }
        }
        
        public static string FirmwareETU {
            get {
                return ResourceManager.GetString("FirmwareETU", resourceCulture);
            }
        }
        
        public static string FirmwareTD500 {
            get {
                return ResourceManager.GetString("FirmwareTD500", resourceCulture);
            }
        }
        
        public static string FirmwareType_BL {
            get {
                return ResourceManager.GetString("FirmwareType_BL", resourceCulture);
            }
        }
        
        public static string FirmwareType_Device {
            get {
                return ResourceManager.GetString("FirmwareType_Device", resourceCulture);
            }
        }
        
        public static string FirmwareType_LP {
            get {
                return ResourceManager.GetString("FirmwareType_LP", resourceCulture);
            }
        }
        
        public static string Firmware_Is_Already_Present {
            get {
                return ResourceManager.GetString("Firmware_Is_Already_Present", resourceCulture);
            }
        }
        
        public static string FolderDefaultText {
            get {
                return ResourceManager.GetString("FolderDefaultText", resourceCulture);
            }
        }
        
        public static string FormattedTimestamp {
            get {
                return ResourceManager.GetString("FormattedTimestamp", resourceCulture);
            }
        }
        
        public static string GatewayParentDeviceNotFound_ParametersNotSynchronized_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("GatewayParentDeviceNotFound_ParametersNotSynchronized_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string GatewayParentDeviceNotFound_SlaveDeviceNotCreated_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("GatewayParentDeviceNotFound_SlaveDeviceNotCreated_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        
        public static string IPAddress_subnet_Validation_msg {
            get {
                return ResourceManager.GetString("IPAddress_subnet_Validation_msg", resourceCulture);
            }
        }
        
        public static string IPfiltering_Validation_msg {
            get {
                return ResourceManager.GetString("IPfiltering_Validation_msg", resourceCulture);
            }
        }
        
        public static string ImportMassParameterizationDevices_OverwriteQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ImportMassParameterizationDevices_OverwriteQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string InfoActionProcessing {
            get {
                return ResourceManager.GetString("InfoActionProcessing", resourceCulture);
            }
        }
        
        public static string InfoActionSuccessFull {
            get {
                return ResourceManager.GetString("InfoActionSuccessFull", resourceCulture);
            }
        }
        
        public static string InfoMsgDataPackageReceived_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("InfoMsgDataPackageReceived_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string InfoMsgDataPackageSent_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("InfoMsgDataPackageSent_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LastModificationDateText {
            get {
                return ResourceManager.GetString("LastModificationDateText", resourceCulture);
            }
        }
        
        public static string Leaving {
            get {
                return ResourceManager.GetString("Leaving", resourceCulture);
            }
        }
        
        public static string LoadProfileDisplayControl_AxisYActivePower {
            get {
                return ResourceManager.GetString("LoadProfileDisplayControl_AxisYActivePower", resourceCulture);
            }
        }
        
        public static string LoadProfileDisplayControl_AxisYApparentPower {
            get {
                return ResourceManager.GetString("LoadProfileDisplayControl_AxisYApparentPower", resourceCulture);
            }
        }
        
        public static string LoadProfileDisplayControl_AxisYPowerFactor {
            get {
                return ResourceManager.GetString("LoadProfileDisplayControl_AxisYPowerFactor", resourceCulture);
            }
        }
        
        public static string LoadProfileDisplayControl_AxisYReactivePower {
            get {
                return ResourceManager.GetString("LoadProfileDisplayControl_AxisYReactivePower", resourceCulture);
            }
        }
        
        public static string LoadProfileErrorLoadingTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileErrorLoadingTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfileErrorMsgCanNotReadFileDetails_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileErrorMsgCanNotReadFileDetails_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfileFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfileFileContainsAnotherDeviceType_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileFileContainsAnotherDeviceType_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_ActiveEnergy {
            get {
                return ResourceManager.GetString("LoadProfileLegend_ActiveEnergy", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_ActiveEnergyTariff {
            get {
                return ResourceManager.GetString("LoadProfileLegend_ActiveEnergyTariff", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_ActivePower {
            get {
                return ResourceManager.GetString("LoadProfileLegend_ActivePower", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_ApparentPower {
            get {
                return ResourceManager.GetString("LoadProfileLegend_ApparentPower", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Average {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Average", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_AverageExport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_AverageExport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_AverageImport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_AverageImport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Cumulated {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Cumulated", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_CumulatedExport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_CumulatedExport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_CumulatedImport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_CumulatedImport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_EnergyExport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_EnergyExport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_EnergyImport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_EnergyImport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Export {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Export", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Import {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Import", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Max {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Max", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_MaxExport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_MaxExport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_MaxImport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_MaxImport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Min {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Min", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_MinExport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_MinExport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_MinImport {
            get {
                return ResourceManager.GetString("LoadProfileLegend_MinImport", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_PowerFactor {
            get {
                return ResourceManager.GetString("LoadProfileLegend_PowerFactor", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_ReactivePower {
            get {
                return ResourceManager.GetString("LoadProfileLegend_ReactivePower", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Tariff1 {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Tariff1", resourceCulture);
            }
        }
        
        public static string LoadProfileLegend_Tariff2 {
            get {
                return ResourceManager.GetString("LoadProfileLegend_Tariff2", resourceCulture);
            }
        }
        
        public static string LoadProfileLoadedFromFileTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileLoadedFromFileTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfileLoadedNoDataFoundTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileLoadedNoDataFoundTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfileLoadedTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileLoadedTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfileNotValidErrorMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfileNotValidErrorMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfile_CalculatingData {
            get {
                return ResourceManager.GetString("LoadProfile_CalculatingData", resourceCulture);
            }
        }
        
        public static string LoadProfile_DeleteDataInDeviceConfirmationDetail_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfile_DeleteDataInDeviceConfirmationDetail_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfile_DeleteDataInDeviceConfirmationQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfile_DeleteDataInDeviceConfirmationQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfile_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfile_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LoadProfile_Overwrite_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LoadProfile_Overwrite_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string LowMemoryWarning_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("LowMemoryWarning_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MCCBVariantValues_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MCCBVariantValues_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MassOp_BlinkingNotSupported_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MassOp_BlinkingNotSupported_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MassOperationConsistencyCheckOptionCancel {
            get {
                return ResourceManager.GetString("MassOperationConsistencyCheckOptionCancel", resourceCulture);
            }
        }
        
        public static string MassOperationConsistencyCheckOptionLoadDifferencesFromDevice {
            get {
                return ResourceManager.GetString("MassOperationConsistencyCheckOptionLoadDifferencesFromDevice", resourceCulture);
            }
        }
        
        public static string MassOperationConsistencyCheckOptionLoadDifferencesToDevice {
            get {
                return ResourceManager.GetString("MassOperationConsistencyCheckOptionLoadDifferencesToDevice", resourceCulture);
            }
        }
        
        public static string MassOperationConsistencyCheckOptionNone {
            get {
                return ResourceManager.GetString("MassOperationConsistencyCheckOptionNone", resourceCulture);
            }
        }
        
        public static string MassParameterColumnCatAndParamName {
            get {
                return ResourceManager.GetString("MassParameterColumnCatAndParamName", resourceCulture);
            }
        }
        
        public static string MassParameterExportAction {
            get {
                return ResourceManager.GetString("MassParameterExportAction", resourceCulture);
            }
        }
        
        public static string MassParameterFileFilter {
            get {
                return ResourceManager.GetString("MassParameterFileFilter", resourceCulture);
            }
        }
        
        public static string MassParameterImportAction {
            get {
                return ResourceManager.GetString("MassParameterImportAction", resourceCulture);
            }
        }
        
        public static string MassParameterImportDeviceImportedSuccessfully_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MassParameterImportDeviceImportedSuccessfully_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MassParameterImportDeviceImportedWithErrors_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MassParameterImportDeviceImportedWithErrors_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MassParameterImportErrorInterpretingValue_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MassParameterImportErrorInterpretingValue_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MassParameterImportErrorSettingValue_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MassParameterImportErrorSettingValue_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MassParameterization_ErrorSettingCommunicationParameter_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MassParameterization_ErrorSettingCommunicationParameter_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MaximumCurvesReached {
            get {
                return ResourceManager.GetString("MaximumCurvesReached", resourceCulture);
            }
        }
        
        public static string MeasureHistoryFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MeasureHistoryFileContainsAnotherDeviceTypeTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MeasureHistoryNotValidErrorMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MeasureHistoryNotValidErrorMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MeasureHistory_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MeasureHistory_DeleteDataInPcfgConfirmationQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MeasuringHistoryErrorLoadingTraceMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MeasuringHistoryErrorLoadingTraceMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MessageLog_LimitNumber {
            get {
                return ResourceManager.GetString("MessageLog_LimitNumber", resourceCulture);
            }
        }
        
        public static string MessageLog_Measurement {
            get {
                return ResourceManager.GetString("MessageLog_Measurement", resourceCulture);
            }
        }
        
        public static string MessagesUpdatedDetails_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MessagesUpdatedDetails_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MessagesUpdated_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MessagesUpdated_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MinMaxValue {
            get {
                return ResourceManager.GetString("MinMaxValue", resourceCulture);
            }
        }
        
        public static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        public static string ModbusGatewayDefaultText {
            get {
                return ResourceManager.GetString("ModbusGatewayDefaultText", resourceCulture);
            }
        }
        
        public static string ModifyConfigurationDecision_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("ModifyConfigurationDecision_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string ModuleInterface_Profibus_Slot1 {
            get {
                return ResourceManager.GetString("ModuleInterface_Profibus_Slot1", resourceCulture);
            }
        }
        
        public static string ModuleInterface_Profibus_Slot2 {
            get {
                return ResourceManager.GetString("ModuleInterface_Profibus_Slot2", resourceCulture);
            }
        }
        
        public static string ModuleInterface_Profinet_Slot1 {
            get {
                return ResourceManager.GetString("ModuleInterface_Profinet_Slot1", resourceCulture);
            }
        }
        
        public static string ModuleInterface_Profinet_Slot2 {
            get {
                return ResourceManager.GetString("ModuleInterface_Profinet_Slot2", resourceCulture);
            }
        }
        
        public static string ModuleInterface_RS485_Slot1 {
            get {
                return ResourceManager.GetString("ModuleInterface_RS485_Slot1", resourceCulture);
            }
        }
        
        public static string ModuleInterface_RS485_Slot2 {
            get {
                return ResourceManager.GetString("ModuleInterface_RS485_Slot2", resourceCulture);
            }
        }
        
        public static string ModulesText {
            get {
                return ResourceManager.GetString("ModulesText", resourceCulture);
            }
        }
        
        public static string MoldedCaseCircuitBreakers {
            get {
                return ResourceManager.GetString("MoldedCaseCircuitBreakers", resourceCulture);
            }
        }
        
        public static string MsgAccessPoint {
            get {
                return ResourceManager.GetString("MsgAccessPoint", resourceCulture);
            }
        }
        
        public static string MsgExportedToPowermanager_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("MsgExportedToPowermanager_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MsgS7dosInterfaceParameters {
            get {
                return ResourceManager.GetString("MsgS7dosInterfaceParameters", resourceCulture);
            }
        }
        
        public static string NConductorDefaultText {
            get {
                return ResourceManager.GetString("NConductorDefaultText", resourceCulture);
            }
        }
        
        public static string NConductorFWVersion {
            get {
                return ResourceManager.GetString("NConductorFWVersion", resourceCulture);
            }
        }
        
        public static string NConductorModule {
            get {
                return ResourceManager.GetString("NConductorModule", resourceCulture);
            }
        }
        
        public static string NewFirmwareUpdateAvailable {
            get {
                return ResourceManager.GetString("NewFirmwareUpdateAvailable", resourceCulture);
            }
        }
        
        public static string NewGatewayDeviceAddNewDevice {
            get {
                return ResourceManager.GetString("NewGatewayDeviceAddNewDevice", resourceCulture);
            }
        }
        
        public static string NewGatewayDeviceNoGateway {
            get {
                return ResourceManager.GetString("NewGatewayDeviceNoGateway", resourceCulture);
            }
        }
        
        public static string NewInternalFirmwareUpdateAvailable {
            get {
                return ResourceManager.GetString("NewInternalFirmwareUpdateAvailable", resourceCulture);
            }
        }
        
        public static string NewMessagesUpdatedDetails_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("NewMessagesUpdatedDetails_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string NewPowerconfigVersionIsAvaliable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("NewPowerconfigVersionIsAvaliable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string NewProjectName {
            get {
                return ResourceManager.GetString("NewProjectName", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoARCFlash {
            get {
                return ResourceManager.GetString("NoARCFlash", resourceCulture);
            }
        }
        
        public static string NoMessagesAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("NoMessagesAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string NotApplicable {
            get {
                return ResourceManager.GetString("NotApplicable", resourceCulture);
            }
        }
        
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        public static string NotInRange {
            get {
                return ResourceManager.GetString("NotInRange", resourceCulture);
            }
        }
        
        public static string NotValidData {
            get {
                return ResourceManager.GetString("NotValidData", resourceCulture);
            }
        }
        
        public static string NoteForLoadSecuritySettings {
            get {
                return ResourceManager.GetString("NoteForLoadSecuritySettings", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        public static string OnlineOfflineValuesTitle {
            get {
                return ResourceManager.GetString("OnlineOfflineValuesTitle", resourceCulture);
            }
        }
        
        public static string OnlineOfflineValues_CAT_MESSAGEDETAILS {
            get {
                return ResourceManager.GetString("OnlineOfflineValues_CAT_MESSAGEDETAILS", resourceCulture);
            }
        }
        
        public static string OnlineReceiverOnline {
            get {
                return ResourceManager.GetString("OnlineReceiverOnline", resourceCulture);
            }
        }
        
        public static string OnlineValueMonitorActionText {
            get {
                return ResourceManager.GetString("OnlineValueMonitorActionText", resourceCulture);
            }
        }
        
        public static string OpenBreaker1 {
            get {
                return ResourceManager.GetString("OpenBreaker1", resourceCulture);
            }
        }
        
        public static string OpenBreaker1CloseBreaker2 {
            get {
                return ResourceManager.GetString("OpenBreaker1CloseBreaker2", resourceCulture);
            }
        }
        
        public static string OpenBreaker2 {
            get {
                return ResourceManager.GetString("OpenBreaker2", resourceCulture);
            }
        }
        
        public static string OpenCSVFile {
            get {
                return ResourceManager.GetString("OpenCSVFile", resourceCulture);
            }
        }
        
        public static string OpenEmailClient {
            get {
                return ResourceManager.GetString("OpenEmailClient", resourceCulture);
            }
        }
        
        public static string OpenFileDialogTitle {
            get {
                return ResourceManager.GetString("OpenFileDialogTitle", resourceCulture);
            }
        }
        
        public static string OpenTieBreaker1 {
            get {
                return ResourceManager.GetString("OpenTieBreaker1", resourceCulture);
            }
        }
        
        public static string OtherDevices {
            get {
                return ResourceManager.GetString("OtherDevices", resourceCulture);
            }
        }
        
        public static string Overflow {
            get {
                return ResourceManager.GetString("Overflow", resourceCulture);
            }
        }
        
        public static string PAC2200_CannotBeSetAsSlaveDevice_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PAC2200_CannotBeSetAsSlaveDevice_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PacDevices {
            get {
                return ResourceManager.GetString("PacDevices", resourceCulture);
            }
        }
        
        public static string PasswordManagementNotEnabled {
            get {
                return ResourceManager.GetString("PasswordManagementNotEnabled", resourceCulture);
            }
        }
        
        public static string PasswordPenaltyCount {
            get {
                return ResourceManager.GetString("PasswordPenaltyCount", resourceCulture);
            }
        }
        
        public static string PasswordProtectionDefaultMain_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PasswordProtectionDefaultMain_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PasswordProtectionDisplaySuccessfullyActivated {
            get {
                return ResourceManager.GetString("PasswordProtectionDisplaySuccessfullyActivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionDisplaySuccessfullyDeactivated {
            get {
                return ResourceManager.GetString("PasswordProtectionDisplaySuccessfullyDeactivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionHardwareFailedActivated {
            get {
                return ResourceManager.GetString("PasswordProtectionHardwareFailedActivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionHardwareFailedDeactivated {
            get {
                return ResourceManager.GetString("PasswordProtectionHardwareFailedDeactivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionHardwareSuccessfullyActivated {
            get {
                return ResourceManager.GetString("PasswordProtectionHardwareSuccessfullyActivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionHardwareSuccessfullyDeactivated {
            get {
                return ResourceManager.GetString("PasswordProtectionHardwareSuccessfullyDeactivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionModbusFailedActivated {
            get {
                return ResourceManager.GetString("PasswordProtectionModbusFailedActivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionModbusFailedDeactivated {
            get {
                return ResourceManager.GetString("PasswordProtectionModbusFailedDeactivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionModbusSuccessfullyActivated {
            get {
                return ResourceManager.GetString("PasswordProtectionModbusSuccessfullyActivated", resourceCulture);
            }
        }
        
        public static string PasswordProtectionModbusSuccessfullyDeactivated {
            get {
                return ResourceManager.GetString("PasswordProtectionModbusSuccessfullyDeactivated", resourceCulture);
            }
        }
        
        public static string PasswordSafeMigrationFinished_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PasswordSafeMigrationFinished_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PasswordSafeMigrationQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PasswordSafeMigrationQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PasswortPenltyTime {
            get {
                return ResourceManager.GetString("PasswortPenltyTime", resourceCulture);
            }
        }
        
        public static string PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PcfgUpdate_Error_DownloadLocationNotAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PcfgUpdate_Error_ErrorDeterminingIfUpdateIsAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PcfgUpdate_Success_NewInternalUpdateAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PcfgUpdate_Success_NewInternalUpdateAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PcfgUpdate_Success_NewUpdateAvailable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PcfgUpdate_Success_NewUpdateAvailable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PcfgUpdate_Success_NewUpdateAvailable_Trace_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PcfgUpdate_Success_NewUpdateAvailable_Trace_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("PcfgUpdate_Success_PcfgUpToDate_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string PingFailed {
            get {
                return ResourceManager.GetString("PingFailed", resourceCulture);
            }
        }
        
        public static string PingOkay {
            get {
                return ResourceManager.GetString("PingOkay", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_DP_name {
            get {
                return ResourceManager.GetString("PowerManagerExport_DP_name", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_DP_type {
            get {
                return ResourceManager.GetString("PowerManagerExport_DP_type", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_IP_address {
            get {
                return ResourceManager.GetString("PowerManagerExport_IP_address", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_area {
            get {
                return ResourceManager.GetString("PowerManagerExport_area", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_frame {
            get {
                return ResourceManager.GetString("PowerManagerExport_frame", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_gateway {
            get {
                return ResourceManager.GetString("PowerManagerExport_gateway", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_port {
            get {
                return ResourceManager.GetString("PowerManagerExport_port", resourceCulture);
            }
        }
        
        public static string PowerManagerExport_unit_address {
            get {
                return ResourceManager.GetString("PowerManagerExport_unit_address", resourceCulture);
            }
        }
        
        public static string PreparingReport {
            get {
                return ResourceManager.GetString("PreparingReport", resourceCulture);
            }
        }
        
        public static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        public static string ProductCatalog {
            get {
                return ResourceManager.GetString("ProductCatalog", resourceCulture);
            }
        }
        
        public static string ProductLink {
            get {
                return ResourceManager.GetString("ProductLink", resourceCulture);
            }
        }
        
        public static string ProfibusModule {
            get {
                return ResourceManager.GetString("ProfibusModule", resourceCulture);
            }
        }
        
        public static string ProfinetModule {
            get {
                return ResourceManager.GetString("ProfinetModule", resourceCulture);
            }
        }
        
        public static string ProfinetModule2 {
            get {
                return ResourceManager.GetString("ProfinetModule2", resourceCulture);
            }
        }
        
        public static string ProgrammingError {
            get {
                return ResourceManager.GetString("ProgrammingError", resourceCulture);
            }
        }
        
        public static string ProgrammingSource {
            get {
                return ResourceManager.GetString("ProgrammingSource", resourceCulture);
            }
        }
        
        public static string ProjectDescriptionNominalCurrentText {
            get {
                return ResourceManager.GetString("ProjectDescriptionNominalCurrentText", resourceCulture);
            }
        }
        
        public static string ProjectDescriptionOrderNumberText {
            get {
                return ResourceManager.GetString("ProjectDescriptionOrderNumberText", resourceCulture);
            }
        }
        
        public static string ProjectDescriptionRatedCurrentText {
            get {
                return ResourceManager.GetString("ProjectDescriptionRatedCurrentText", resourceCulture);
            }
        }
        
        public static string ProjectNotSaved_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ProjectNotSaved_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ProjectRemovedFromRecentList_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ProjectRemovedFromRecentList_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ProtectionDeviceIsBusy_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ProtectionDeviceIsBusy_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string QueryAutodetectionCommParamsInclCommMod_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("QueryAutodetectionCommParamsInclCommMod_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string RCDSuccessfullyTripped_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("RCDSuccessfullyTripped_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string RatedCurrent {
            get {
                return ResourceManager.GetString("RatedCurrent", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string ReportDeviceName {
            get {
                return ResourceManager.GetString("ReportDeviceName", resourceCulture);
            }
        }
        
        public static string ReportLogo {
            get {
                return ResourceManager.GetString("ReportLogo", resourceCulture);
            }
        }
        
        public static string ReportPageInfo {
            get {
                return ResourceManager.GetString("ReportPageInfo", resourceCulture);
            }
        }
        
        public static string ReportProjectDescription {
            get {
                return ResourceManager.GetString("ReportProjectDescription", resourceCulture);
            }
        }
        
        public static string ReportProjectFileName {
            get {
                return ResourceManager.GetString("ReportProjectFileName", resourceCulture);
            }
        }
        
        public static string ReportProjectFolder {
            get {
                return ResourceManager.GetString("ReportProjectFolder", resourceCulture);
            }
        }
        
        public static string ReportProjectName {
            get {
                return ResourceManager.GetString("ReportProjectName", resourceCulture);
            }
        }
        
        public static string ReportProjectVersion {
            get {
                return ResourceManager.GetString("ReportProjectVersion", resourceCulture);
            }
        }
        
        public static string ReportTimestamp {
            get {
                return ResourceManager.GetString("ReportTimestamp", resourceCulture);
            }
        }
        
        public static string ReportViewName {
            get {
                return ResourceManager.GetString("ReportViewName", resourceCulture);
            }
        }
        
        public static string ResetDasPlusConfirmation_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ResetDasPlusConfirmation_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ResetEnergyCounters_ActiveEnergy_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ResetEnergyCounters_ActiveEnergy_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ResetEnergyCounters_All_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ResetEnergyCounters_All_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ResetEnergyCounters_ReactiveEnergy_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ResetEnergyCounters_ReactiveEnergy_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SEODefaultText {
            get {
                return ResourceManager.GetString("SEODefaultText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The report logo; the tree holds no image resources, so it is a plain coloured plate.
        /// </summary>
        public static System.Drawing.Bitmap SIEMENS {
            get {
                System.Drawing.Bitmap logo = new System.Drawing.Bitmap(120, 30);
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(logo)) {
                    graphics.Clear(System.Drawing.Color.Teal);
                }
                return logo;
            }
        }
        
        public static string SaveFileDialogTitle {
            get {
                return ResourceManager.GetString("SaveFileDialogTitle", resourceCulture);
            }
        }
        
        public static string SearchDevices_CreateDevices {
            get {
                return ResourceManager.GetString("SearchDevices_CreateDevices", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_IpLess_CommunicationError {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_IpLess_CommunicationError", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_IpLess_CommunicationErrorCannotOpenUdp_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_IpLess_CommunicationErrorCannotOpenUdp_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_SerialError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_SerialError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_Serial_ComPortCannotBeWrittenTo_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_Serial_ComPortCannotBeWrittenTo_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_Serial_ComPortIsInUse_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_Serial_ComPortIsInUse_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_Serial_CouldNotDetermineDeviceType_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_Serial_CouldNotDetermineDeviceType_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_Serial_PausingSerialSearch {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_Serial_PausingSerialSearch", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_Serial_TextEmpty {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_Serial_TextEmpty", resourceCulture);
            }
        }
        
        public static string SearchForAccessibleDevices_Serial_TextInvalid {
            get {
                return ResourceManager.GetString("SearchForAccessibleDevices_Serial_TextInvalid", resourceCulture);
            }
        }
        
        public static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        
        public static string SelfTestWithTripText {
            get {
                return ResourceManager.GetString("SelfTestWithTripText", resourceCulture);
            }
        }
        
        public static string SelfTestWithoutTripText {
            get {
                return ResourceManager.GetString("SelfTestWithoutTripText", resourceCulture);
            }
        }
        
        public static string Sentron3WL10CustomTriggerEditor_CustomValue {
            get {
                return ResourceManager.GetString("Sentron3WL10CustomTriggerEditor_CustomValue", resourceCulture);
            }
        }
        
        public static string Sentron3WL10CustomTriggerEditor_High {
            get {
                return ResourceManager.GetString("Sentron3WL10CustomTriggerEditor_High", resourceCulture);
            }
        }
        
        public static string Sentron3WL10CustomTriggerEditor_Low {
            get {
                return ResourceManager.GetString("Sentron3WL10CustomTriggerEditor_Low", resourceCulture);
            }
        }
        
        public static string SerialGatewayDiscover_CommunicationError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SerialGatewayDiscover_CommunicationError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SerialGatewayDiscover_ModuleProtocolError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SerialGatewayDiscover_ModuleProtocolError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SerialGatewayDiscover_NoRs485ModuleError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SerialGatewayDiscover_NoRs485ModuleError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SerialGatewayDiscover_NotAGatewayDeviceError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SerialGatewayDiscover_NotAGatewayDeviceError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SetResetIOConfirmationText {
            get {
                return ResourceManager.GetString("SetResetIOConfirmationText", resourceCulture);
            }
        }
        
        public static string Simaris3WLError_UnknownETUError {
            get {
                return ResourceManager.GetString("Simaris3WLError_UnknownETUError", resourceCulture);
            }
        }
        
        public static string SimarisErrorMsgBoxText_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisErrorMsgBoxText_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SimarisOpenXmlError_DataMissingFromFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisOpenXmlError_DataMissingFromFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SimarisOpenXmlError_ErrorOpeningFile_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisOpenXmlError_ErrorOpeningFile_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SimarisOpenXmlError_FileInvalidFormat_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisOpenXmlError_FileInvalidFormat_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SimarisOpenXmlError_FileNotFound_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisOpenXmlError_FileNotFound_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SimarisParseError_UnknownError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisParseError_UnknownError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SimarisParseError_UnsupportedData_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisParseError_UnsupportedData_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string SimarisParseError_UnsupportedOrderNumber_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SimarisParseError_UnsupportedOrderNumber_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string StandardConfirmation_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("StandardConfirmation_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string SubnetFirewallWarningDialog_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("SubnetFirewallWarningDialog_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string TD400CheckStatus {
            get {
                return ResourceManager.GetString("TD400CheckStatus", resourceCulture);
            }
        }
        
        public static string TD400No3VAConnected {
            get {
                return ResourceManager.GetString("TD400No3VAConnected", resourceCulture);
            }
        }
        
        public static string TciBreakerName {
            get {
                return ResourceManager.GetString("TciBreakerName", resourceCulture);
            }
        }
        
        public static string TdBreakerTestDataExportToCsv_FileNameBase {
            get {
                return ResourceManager.GetString("TdBreakerTestDataExportToCsv_FileNameBase", resourceCulture);
            }
        }
        
        public static string TdBreakerTestDataExportToCsv_FolderBase {
            get {
                return ResourceManager.GetString("TdBreakerTestDataExportToCsv_FolderBase", resourceCulture);
            }
        }
        
        public static string TdEtuNotReady_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("TdEtuNotReady_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string TdManualAckownledgeNeeded_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("TdManualAckownledgeNeeded_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string TdTestLogFullNoResultAvailableMessage_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("TdTestLogFullNoResultAvailableMessage_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string TdTestsDisplayControl_LocationIdentifierColumnCaption {
            get {
                return ResourceManager.GetString("TdTestsDisplayControl_LocationIdentifierColumnCaption", resourceCulture);
            }
        }
        
        public static string TdTestsDisplayControl_NameColumnCaption {
            get {
                return ResourceManager.GetString("TdTestsDisplayControl_NameColumnCaption", resourceCulture);
            }
        }
        
        public static string TdTestsDisplayControl_OrderNumberColumnCaption {
            get {
                return ResourceManager.GetString("TdTestsDisplayControl_OrderNumberColumnCaption", resourceCulture);
            }
        }
        
        public static string TdTestsDisplayControl_PlantIdentifierColumnCaption {
            get {
                return ResourceManager.GetString("TdTestsDisplayControl_PlantIdentifierColumnCaption", resourceCulture);
            }
        }
        
        public static string TdTestsDisplayControl_SerialNumberColumnCaption {
            get {
                return ResourceManager.GetString("TdTestsDisplayControl_SerialNumberColumnCaption", resourceCulture);
            }
        }
        
        public static string TestDataExportCategory3VAIndentification {
            get {
                return ResourceManager.GetString("TestDataExportCategory3VAIndentification", resourceCulture);
            }
        }
        
        public static string TestDataExportCategory3VAParameter {
            get {
                return ResourceManager.GetString("TestDataExportCategory3VAParameter", resourceCulture);
            }
        }
        
        public static string TestDataExportCategoryProjectInfoExaminer {
            get {
                return ResourceManager.GetString("TestDataExportCategoryProjectInfoExaminer", resourceCulture);
            }
        }
        
        public static string TestDataExportCategoryProjectInfoInspection {
            get {
                return ResourceManager.GetString("TestDataExportCategoryProjectInfoInspection", resourceCulture);
            }
        }
        
        public static string TestDataExportCategoryProjectInfoPlanner {
            get {
                return ResourceManager.GetString("TestDataExportCategoryProjectInfoPlanner", resourceCulture);
            }
        }
        
        public static string TestDataExportCategoryProjectInfoRaiser {
            get {
                return ResourceManager.GetString("TestDataExportCategoryProjectInfoRaiser", resourceCulture);
            }
        }
        
        public static string TestDataExportCategoryProjectInfoUser {
            get {
                return ResourceManager.GetString("TestDataExportCategoryProjectInfoUser", resourceCulture);
            }
        }
        
        public static string TestDataExportCategoryTd500Identification {
            get {
                return ResourceManager.GetString("TestDataExportCategoryTd500Identification", resourceCulture);
            }
        }
        
        public static string TestDataExportCategoryTest {
            get {
                return ResourceManager.GetString("TestDataExportCategoryTest", resourceCulture);
            }
        }
        
        public static string TestDataReportName {
            get {
                return ResourceManager.GetString("TestDataReportName", resourceCulture);
            }
        }
        
        public static string TestDataReportNameText {
            get {
                return ResourceManager.GetString("TestDataReportNameText", resourceCulture);
            }
        }
        
        public static string TestDataResultDateText {
            get {
                return ResourceManager.GetString("TestDataResultDateText", resourceCulture);
            }
        }
        
        public static string TestDataResultGTest {
            get {
                return ResourceManager.GetString("TestDataResultGTest", resourceCulture);
            }
        }
        
        public static string TestDataResultITest {
            get {
                return ResourceManager.GetString("TestDataResultITest", resourceCulture);
            }
        }
        
        public static string TestDataResultLTest {
            get {
                return ResourceManager.GetString("TestDataResultLTest", resourceCulture);
            }
        }
        
        public static string TestDataResultMeterTest {
            get {
                return ResourceManager.GetString("TestDataResultMeterTest", resourceCulture);
            }
        }
        
        public static string TestDataResultNTest {
            get {
                return ResourceManager.GetString("TestDataResultNTest", resourceCulture);
            }
        }
        
        public static string TestDataResultSTest {
            get {
                return ResourceManager.GetString("TestDataResultSTest", resourceCulture);
            }
        }
        
        public static string TestDataResultTestTypeText {
            get {
                return ResourceManager.GetString("TestDataResultTestTypeText", resourceCulture);
            }
        }
        
        public static string TestDataResultTransformerTest {
            get {
                return ResourceManager.GetString("TestDataResultTransformerTest", resourceCulture);
            }
        }
        
        public static string TestDevices {
            get {
                return ResourceManager.GetString("TestDevices", resourceCulture);
            }
        }
        
        public static string TestNotSupported_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("TestNotSupported_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string TestTrip {
            get {
                return ResourceManager.GetString("TestTrip", resourceCulture);
            }
        }
        
        public static string TimeFormatOptions {
            get {
                return ResourceManager.GetString("TimeFormatOptions", resourceCulture);
            }
        }
        
        public static string TimestampState {
            get {
                return ResourceManager.GetString("TimestampState", resourceCulture);
            }
        }
        
        public static string TitleOpenFile {
            get {
                return ResourceManager.GetString("TitleOpenFile", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string ToolTipClose {
            get {
                return ResourceManager.GetString("ToolTipClose", resourceCulture);
            }
        }
        
        public static string ToolTipLock {
            get {
                return ResourceManager.GetString("ToolTipLock", resourceCulture);
            }
        }
        
        public static string TripCurveDisplayControl_CalculatePosition_Current {
            get {
                return ResourceManager.GetString("TripCurveDisplayControl_CalculatePosition_Current", resourceCulture);
            }
        }
        
        public static string TripCurveDisplayControl_CalculatePosition_Protection {
            get {
                return ResourceManager.GetString("TripCurveDisplayControl_CalculatePosition_Protection", resourceCulture);
            }
        }
        
        public static string TripCurveDisplayControl_CalculatePosition_Time {
            get {
                return ResourceManager.GetString("TripCurveDisplayControl_CalculatePosition_Time", resourceCulture);
            }
        }
        
        public static string TripTestFailed {
            get {
                return ResourceManager.GetString("TripTestFailed", resourceCulture);
            }
        }
        
        public static string TripTestSuccess {
            get {
                return ResourceManager.GetString("TripTestSuccess", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UnknownDropDownValueText {
            get {
                return ResourceManager.GetString("UnknownDropDownValueText", resourceCulture);
            }
        }
        
        public static string UnknownEvent {
            get {
                return ResourceManager.GetString("UnknownEvent", resourceCulture);
            }
        }
        
        public static string UpdatingBreakers {
            get {
                return ResourceManager.GetString("UpdatingBreakers", resourceCulture);
            }
        }
        
        public static string UpdatingEnddevices {
            get {
                return ResourceManager.GetString("UpdatingEnddevices", resourceCulture);
            }
        }
        
        public static string UploadDevicePicker_OtherDeviceQuestion_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("UploadDevicePicker_OtherDeviceQuestion_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string UploadMessageText_UploadOnlineDevice {
            get {
                return ResourceManager.GetString("UploadMessageText_UploadOnlineDevice", resourceCulture);
            }
        }
        
        public static string ValueTreeDisplayControl_ShowHideInRealTimeChart_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ValueTreeDisplayControl_ShowHideInRealTimeChart_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WarningDtls_DSPMonitoredDeviceCannotBeReached {
            get {
                return ResourceManager.GetString("WarningDtls_DSPMonitoredDeviceCannotBeReached", resourceCulture);
            }
        }
        
        public static string WarningMsgATCFirmwareCannotBeReadDetails_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WarningMsgATCFirmwareCannotBeReadDetails_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WarningMsgATCFirmwareCannotBeRead_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WarningMsgATCFirmwareCannotBeRead_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WarningMsgNotPowermanagerDevices_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WarningMsgNotPowermanagerDevices_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WarningMsgOldVersionWarning_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WarningMsgOldVersionWarning_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WarningMsgSetBreakerAddress_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WarningMsgSetBreakerAddress_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WarningMsgSetToDefaultBreakerAddress_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WarningMsgSetToDefaultBreakerAddress_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WarningMsgUnknownETUFirmware_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WarningMsgUnknownETUFirmware_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WarningMsg_DSPMonitoredDeviceCannotBeReached {
            get {
                return ResourceManager.GetString("WarningMsg_DSPMonitoredDeviceCannotBeReached", resourceCulture);
            }
        }
        
        public static string WaveformChartAnnotationDuration {
            get {
                return ResourceManager.GetString("WaveformChartAnnotationDuration", resourceCulture);
            }
        }
        
        public static string WaveformDisplayControl_SecondaryYAxisTitle {
            get {
                return ResourceManager.GetString("WaveformDisplayControl_SecondaryYAxisTitle", resourceCulture);
            }
        }
        
        public static string WaveformDisplayControl_XAxisTitle {
            get {
                return ResourceManager.GetString("WaveformDisplayControl_XAxisTitle", resourceCulture);
            }
        }
        
        public static string WaveformDisplayControl_YAxisTitle {
            get {
                return ResourceManager.GetString("WaveformDisplayControl_YAxisTitle", resourceCulture);
            }
        }
        
        public static string WaveformFileIsOpenToWriteError_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("WaveformFileIsOpenToWriteError_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string WaveformGroupText {
            get {
                return ResourceManager.GetString("WaveformGroupText", resourceCulture);
            }
        }
        
        public static string WaveformRecordingStateWarningTextA {
            get {
                return ResourceManager.GetString("WaveformRecordingStateWarningTextA", resourceCulture);
            }
        }
        
        public static string WaveformRecordingStateWarningTextB {
            get {
                return ResourceManager.GetString("WaveformRecordingStateWarningTextB", resourceCulture);
            }
        }
        
        public static string WaveformRecordingState_Recording {
            get {
                return ResourceManager.GetString("WaveformRecordingState_Recording", resourceCulture);
            }
        }
        
        public static string WaveformRecordingState_Stopped {
            get {
                return ResourceManager.GetString("WaveformRecordingState_Stopped", resourceCulture);
            }
        }
        
        public static string WaveformRecordingState_Triggered {
            get {
                return ResourceManager.GetString("WaveformRecordingState_Triggered", resourceCulture);
            }
        }
        
        public static string WaveformSeries_IG {
            get {
                return ResourceManager.GetString("WaveformSeries_IG", resourceCulture);
            }
        }
        
        public static string WaveformSeries_IL1 {
            get {
                return ResourceManager.GetString("WaveformSeries_IL1", resourceCulture);
            }
        }
        
        public static string WaveformSeries_IL2 {
            get {
                return ResourceManager.GetString("WaveformSeries_IL2", resourceCulture);
            }
        }
        
        public static string WaveformSeries_IL3 {
            get {
                return ResourceManager.GetString("WaveformSeries_IL3", resourceCulture);
            }
        }
        
        public static string WaveformSeries_IN {
            get {
                return ResourceManager.GetString("WaveformSeries_IN", resourceCulture);
            }
        }
        
        public static string WaveformSeries_UL1N {
            get {
                return ResourceManager.GetString("WaveformSeries_UL1N", resourceCulture);
            }
        }
        
        public static string WaveformSeries_UL2N {
            get {
                return ResourceManager.GetString("WaveformSeries_UL2N", resourceCulture);
            }
        }
        
        public static string WaveformSeries_UL3N {
            get {
                return ResourceManager.GetString("WaveformSeries_UL3N", resourceCulture);
            }
        }
        
        public static string WaveformTooltipOnlineValue {
            get {
                return ResourceManager.GetString("WaveformTooltipOnlineValue", resourceCulture);
            }
        }
        
        public static string WaveformTooltipPreTrigger {
            get {
                return ResourceManager.GetString("WaveformTooltipPreTrigger", resourceCulture);
            }
        }
        
        public static string WaveformTooltipTrigger {
            get {
                return ResourceManager.GetString("WaveformTooltipTrigger", resourceCulture);
            }
        }
        
        public static string WaveformTriggerText {
            get {
                return ResourceManager.GetString("WaveformTriggerText", resourceCulture);
            }
        }
        
        public static string Waveform_VL1_N {
            get {
                return ResourceManager.GetString("Waveform_VL1_N", resourceCulture);
            }
        }
        
        public static string Waveform_VL2_N {
            get {
                return ResourceManager.GetString("Waveform_VL2_N", resourceCulture);
            }
        }
        
        public static string Waveform_VL3_N {
            get {
                return ResourceManager.GetString("Waveform_VL3_N", resourceCulture);
            }
        }
        
        public static string WrongPasswordEntered {
            get {
                return ResourceManager.GetString("WrongPasswordEntered", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string dmChartDevice {
            get {
                return ResourceManager.GetString("dmChartDevice", resourceCulture);
            }
        }
        
        public static string dmChartFile {
            get {
                return ResourceManager.GetString("dmChartFile", resourceCulture);
            }
        }
        
        public static string dmChartTitle1 {
            get {
                return ResourceManager.GetString("dmChartTitle1", resourceCulture);
            }
        }
        
        public static string dmChartTitle2 {
            get {
                return ResourceManager.GetString("dmChartTitle2", resourceCulture);
            }
        }
        
        public static string strNewRS485ConnFailed {
            get {
                return ResourceManager.GetString("strNewRS485ConnFailed", resourceCulture);
            }
        }
        
        public static string syncCommParameters_Text {
            get {
                return ResourceManager.GetString("syncCommParameters_Text", resourceCulture);
            }
        }
        
        public static string Export_Project_Warning {
            get {
                return ResourceManager.GetString("Export_Project_Warning", resourceCulture);
            }
        }
        
        public static string ActLoadProjectToDevice_FinishedMsg {
            get {
                return ResourceManager.GetString("ActLoadProjectToDevice_FinishedMsg", resourceCulture);
            }
        }
        
        public static string Workspace {
            get {
                return ResourceManager.GetString("Workspace", resourceCulture);
            }
        }
        
        public static string ViaTD500NotAllParametersAreReachable_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ViaTD500NotAllParametersAreReachable_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ResetSavePasswords_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ResetSavePasswords_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string MenuEntryEmpty {
            get {
                return ResourceManager.GetString("MenuEntryEmpty", resourceCulture);
            }
        }
        
        public static string Hostname {
            get {
                return ResourceManager.GetString("Hostname", resourceCulture);
            }
        }
        
        public static string BreakerAddressWithAddress {
            get {
                return ResourceManager.GetString("BreakerAddressWithAddress", resourceCulture);
            }
        }
        
        public static string ModbusAddressWithAddress {
            get {
                return ResourceManager.GetString("ModbusAddressWithAddress", resourceCulture);
            }
        }
        
        public static string ProfibusAddressWithAddress {
            get {
                return ResourceManager.GetString("ProfibusAddressWithAddress", resourceCulture);
            }
        }
        
        public static string ErrorMsgDeviceNotUnique_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgDeviceNotUnique_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ErrorMsgEmptyDeviceName_CAT_MESSAGE {
            get {
                return ResourceManager.GetString("ErrorMsgEmptyDeviceName_CAT_MESSAGE", resourceCulture);
            }
        }
        
        public static string ImportFileDialogTitle {
            get {
                return ResourceManager.GetString("ImportFileDialogTitle", resourceCulture);
            }
        }
    }
}
