namespace Siemens.Automation.PMC.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal Resources()
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Siemens.Automation.PMC.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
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
        
        internal static string btnCancelDownload {
            get {
                return ResourceManager.GetString("btnCancelDownload", resourceCulture);
            }
        }
        
        internal static string btnCloseDownload {
            get {
                return ResourceManager.GetString("btnCloseDownload", resourceCulture);
            }
        }
        
        internal static string cptAppPconfig {
            get {
                return ResourceManager.GetString("cptAppPconfig", resourceCulture);
            }
        }
        
        internal static string cptAppPcontrol {
            get {
                return ResourceManager.GetString("cptAppPcontrol", resourceCulture);
            }
        }
        
        internal static string cptPrintErrror {
            get {
                return ResourceManager.GetString("cptPrintErrror", resourceCulture);
            }
        }
        
        internal static string cptSaveProject {
            get {
                return ResourceManager.GetString("cptSaveProject", resourceCulture);
            }
        }
        
        internal static string dlgConnectEDI_CannotConnect {
            get {
                return ResourceManager.GetString("dlgConnectEDI_CannotConnect", resourceCulture);
            }
        }
        
        internal static string dlgConnectEDI_Caption {
            get {
                return ResourceManager.GetString("dlgConnectEDI_Caption", resourceCulture);
            }
        }
        
        internal static string dlgConnectEDI_Disconect_Caption {
            get {
                return ResourceManager.GetString("dlgConnectEDI_Disconect_Caption", resourceCulture);
            }
        }
        
        internal static string dlgConnectEDI_Disconnect {
            get {
                return ResourceManager.GetString("dlgConnectEDI_Disconnect", resourceCulture);
            }
        }
        
        internal static string dlgConnectEDI_ProjectNotSaved {
            get {
                return ResourceManager.GetString("dlgConnectEDI_ProjectNotSaved", resourceCulture);
            }
        }
        
        internal static string dlgProjectFilterSentronPowerconfig {
            get {
                return ResourceManager.GetString("dlgProjectFilterSentronPowerconfig", resourceCulture);
            }
        }
        
        internal static string dlgProjectFilterSimaticPowercontrol {
            get {
                return ResourceManager.GetString("dlgProjectFilterSimaticPowercontrol", resourceCulture);
            }
        }
        
        internal static string expDuplicateObjectName {
            get {
                return ResourceManager.GetString("expDuplicateObjectName", resourceCulture);
            }
        }

        internal static string expInvalidCharacterException {
            get {
                return ResourceManager.GetString("expInvalidCharacterException", resourceCulture);
            }
        }

        internal static string expNameLenghtException {
            get {
                return ResourceManager.GetString("expNameLenghtException", resourceCulture);
            }
        }
        
        internal static string expPropertyIsNotValid {
            get {
                return ResourceManager.GetString("expPropertyIsNotValid", resourceCulture);
            }
        }
        
        internal static string frmDownloadProgressTitle {
            get {
                return ResourceManager.GetString("frmDownloadProgressTitle", resourceCulture);
            }
        }
        
        internal static string msgArchive_SaveChangesQuestion {
            get {
                return ResourceManager.GetString("msgArchive_SaveChangesQuestion", resourceCulture);
            }
        }
        
        internal static string msgArchiveManagement_Caption {
            get {
                return ResourceManager.GetString("msgArchiveManagement_Caption", resourceCulture);
            }
        }
        
        internal static string msgArchiveManagement_ConnectInfo {
            get {
                return ResourceManager.GetString("msgArchiveManagement_ConnectInfo", resourceCulture);
            }
        }
        
        internal static string msgArchiveManagement_EmptyArchiveDBQuestion {
            get {
                return ResourceManager.GetString("msgArchiveManagement_EmptyArchiveDBQuestion", resourceCulture);
            }
        }
        
        internal static string msgArchiveManagement_EmptyRuntimeDBQuestion {
            get {
                return ResourceManager.GetString("msgArchiveManagement_EmptyRuntimeDBQuestion", resourceCulture);
            }
        }
        
        internal static string msgArchiveManagement_SaveChangesBefore {
            get {
                return ResourceManager.GetString("msgArchiveManagement_SaveChangesBefore", resourceCulture);
            }
        }
        
        internal static string msgArchiveManagement_SaveChangesBeforeImportArchive {
            get {
                return ResourceManager.GetString("msgArchiveManagement_SaveChangesBeforeImportArchive", resourceCulture);
            }
        }
        
        internal static string msgArchiveManagement_SaveChangesQuestion {
            get {
                return ResourceManager.GetString("msgArchiveManagement_SaveChangesQuestion", resourceCulture);
            }
        }
        
        internal static string msgBoxCaption {
            get {
                return ResourceManager.GetString("msgBoxCaption", resourceCulture);
            }
        }
        
        internal static string MsgBtnAbort {
            get {
                return ResourceManager.GetString("MsgBtnAbort", resourceCulture);
            }
        }
        
        internal static string MsgBtnCancel {
            get {
                return ResourceManager.GetString("MsgBtnCancel", resourceCulture);
            }
        }
        
        internal static string MsgBtnIgnore {
            get {
                return ResourceManager.GetString("MsgBtnIgnore", resourceCulture);
            }
        }
        
        internal static string MsgBtnNo {
            get {
                return ResourceManager.GetString("MsgBtnNo", resourceCulture);
            }
        }
        
        internal static string MsgBtnOK {
            get {
                return ResourceManager.GetString("MsgBtnOK", resourceCulture);
            }
        }
        
        internal static string MsgBtnRetry {
            get {
                return ResourceManager.GetString("MsgBtnRetry", resourceCulture);
            }
        }
        
        internal static string MsgBtnYes {
            get {
                return ResourceManager.GetString("MsgBtnYes", resourceCulture);
            }
        }
        
        internal static string msgCannotCloseApp {
            get {
                return ResourceManager.GetString("msgCannotCloseApp", resourceCulture);
            }
        }
        
        internal static string msgChangeLanguage {
            get {
                return ResourceManager.GetString("msgChangeLanguage", resourceCulture);
            }
        }
        
        internal static string msgChangeLanguage_Caption {
            get {
                return ResourceManager.GetString("msgChangeLanguage_Caption", resourceCulture);
            }
        }
        
        internal static string msgCheckDevicesFree {
            get {
                return ResourceManager.GetString("msgCheckDevicesFree", resourceCulture);
            }
        }

        internal static string msgCheckingUserRights {
            get {
                return ResourceManager.GetString("msgCheckingUserRights", resourceCulture);
            }
        }

        internal static string msgCheckProjectVersion {
            get {
                return ResourceManager.GetString("msgCheckProjectVersion", resourceCulture);
            }
        }

        internal static string msgCreateProject {
            get {
                return ResourceManager.GetString("msgCreateProject", resourceCulture);
            }
        }
        
        internal static string MsgDevicesBusy {
            get {
                return ResourceManager.GetString("MsgDevicesBusy", resourceCulture);
            }
        }
        
        internal static string msgDownloadAborted {
            get {
                return ResourceManager.GetString("msgDownloadAborted", resourceCulture);
            }
        }
        
        internal static string msgDownloadFailed {
            get {
                return ResourceManager.GetString("msgDownloadFailed", resourceCulture);
            }
        }
        
        internal static string msgDownloadFinished {
            get {
                return ResourceManager.GetString("msgDownloadFinished", resourceCulture);
            }
        }
        
        internal static string msgDownloading {
            get {
                return ResourceManager.GetString("msgDownloading", resourceCulture);
            }
        }
        
        internal static string msgDownloadIsRunning {
            get {
                return ResourceManager.GetString("msgDownloadIsRunning", resourceCulture);
            }
        }
        
        internal static string msgDownloadNotPossible {
            get {
                return ResourceManager.GetString("msgDownloadNotPossible", resourceCulture);
            }
        }
        
        internal static string msgDownloadProject {
            get {
                return ResourceManager.GetString("msgDownloadProject", resourceCulture);
            }
        }
        
        internal static string msgDownloadProject_Caption {
            get {
                return ResourceManager.GetString("msgDownloadProject_Caption", resourceCulture);
            }
        }
        
        internal static string msgDownloadVerProblem {
            get {
                return ResourceManager.GetString("msgDownloadVerProblem", resourceCulture);
            }
        }
        
        internal static string msgDownloadWarning {
            get {
                return ResourceManager.GetString("msgDownloadWarning", resourceCulture);
            }
        }
        
        internal static string msgEmptyArchiveDB {
            get {
                return ResourceManager.GetString("msgEmptyArchiveDB", resourceCulture);
            }
        }
        
        internal static string msgEmptyRuntimeDB {
            get {
                return ResourceManager.GetString("msgEmptyRuntimeDB", resourceCulture);
            }
        }
        
        internal static string msgFileCouldNotBeCreated {
            get {
                return ResourceManager.GetString("msgFileCouldNotBeCreated", resourceCulture);
            }
        }
        
        internal static string msgFileCouldNotBeCreatedCaption {
            get {
                return ResourceManager.GetString("msgFileCouldNotBeCreatedCaption", resourceCulture);
            }
        }
        
        internal static string msgFileCouldNotBeOpened {
            get {
                return ResourceManager.GetString("msgFileCouldNotBeOpened", resourceCulture);
            }
        }
        
        internal static string msgFileCouldNotBeOpenedCaption {
            get {
                return ResourceManager.GetString("msgFileCouldNotBeOpenedCaption", resourceCulture);
            }
        }
        
        internal static string msgFileNotFound {
            get {
                return ResourceManager.GetString("msgFileNotFound", resourceCulture);
            }
        }
        
        internal static string msgFileNotFoundCaption {
            get {
                return ResourceManager.GetString("msgFileNotFoundCaption", resourceCulture);
            }
        }
        
        internal static string msgFunctionNotFound {
            get {
                return ResourceManager.GetString("msgFunctionNotFound", resourceCulture);
            }
        }
        
        internal static string msgGetLicenseInfo {
            get {
                return ResourceManager.GetString("msgGetLicenseInfo", resourceCulture);
            }
        }

        internal static string msgLimitRuntimeValue {
            get {
                return ResourceManager.GetString("msgLimitRuntimeValue", resourceCulture);
            }
        }

        internal static string msgLogIsOpened {
            get {
                return ResourceManager.GetString("msgLogIsOpened", resourceCulture);
            }
        }
        
        internal static string msgMessages {
            get {
                return ResourceManager.GetString("msgMessages", resourceCulture);
            }
        }
        
        internal static string msgMustStopRTValues {
            get {
                return ResourceManager.GetString("msgMustStopRTValues", resourceCulture);
            }
        }
        
        internal static string msgNoConnection {
            get {
                return ResourceManager.GetString("msgNoConnection", resourceCulture);
            }
        }
        
        internal static string msgNoDeleteItemHasReferences {
            get {
                return ResourceManager.GetString("msgNoDeleteItemHasReferences", resourceCulture);
            }
        }
        
        internal static string msgNoDeleteItemHasReferences_Plural {
            get {
                return ResourceManager.GetString("msgNoDeleteItemHasReferences_Plural", resourceCulture);
            }
        }
        
        internal static string msgNoMultiSelectionSupported {
            get {
                return ResourceManager.GetString("msgNoMultiSelectionSupported", resourceCulture);
            }
        }
        
        internal static string msgNoPrinter {
            get {
                return ResourceManager.GetString("msgNoPrinter", resourceCulture);
            }
        }
        
        internal static string msgNotDownloadableProject {
            get {
                return ResourceManager.GetString("msgNotDownloadableProject", resourceCulture);
            }
        }

        internal static string msgOtherProjectInServer {
            get {
                return ResourceManager.GetString("msgOtherProjectInServer", resourceCulture);
            }
        }

        internal static string msgPrepareProject {
            get {
                return ResourceManager.GetString("msgPrepareProject", resourceCulture);
            }
        }

        internal static string msgProjectNotSaved {
            get {
                return ResourceManager.GetString("msgProjectNotSaved", resourceCulture);
            }
        }
        
        internal static string msgProjectSaveChanges {
            get {
                return ResourceManager.GetString("msgProjectSaveChanges", resourceCulture);
            }
        }
        
        internal static string msgReadmeNotFound {
            get {
                return ResourceManager.GetString("msgReadmeNotFound", resourceCulture);
            }
        }
        
        internal static string msgReadmeNotFound_Caption {
            get {
                return ResourceManager.GetString("msgReadmeNotFound_Caption", resourceCulture);
            }
        }
        
        internal static string msgRemoveOldProject {
            get {
                return ResourceManager.GetString("msgRemoveOldProject", resourceCulture);
            }
        }
        
        internal static string msgServerIsDead {
            get {
                return ResourceManager.GetString("msgServerIsDead", resourceCulture);
            }
        }
        
        internal static string msgServerNOtAlive {
            get {
                return ResourceManager.GetString("msgServerNOtAlive", resourceCulture);
            }
        }
        
        internal static string msgStartDownload {
            get {
                return ResourceManager.GetString("msgStartDownload", resourceCulture);
            }
        }
        
        internal static string msgStartupInfo {
            get {
                return ResourceManager.GetString("msgStartupInfo", resourceCulture);
            }
        }
        
        internal static string msgStartUpload {
            get {
                return ResourceManager.GetString("msgStartUpload", resourceCulture);
            }
        }
        
        internal static string msgSureRemoveProjectFromServer {
            get {
                return ResourceManager.GetString("msgSureRemoveProjectFromServer", resourceCulture);
            }
        }
        
        internal static string msgTaskCouldNotBeConducted {
            get {
                return ResourceManager.GetString("msgTaskCouldNotBeConducted", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_Delete_Question_DataLoss {
            get {
                return ResourceManager.GetString("msgTreeModel_Delete_Question_DataLoss", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_Delete_Question_DataLoss_Plural {
            get {
                return ResourceManager.GetString("msgTreeModel_Delete_Question_DataLoss_Plural", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_DeleteQuestion {
            get {
                return ResourceManager.GetString("msgTreeModel_DeleteQuestion", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_DeleteQuestion_Caption {
            get {
                return ResourceManager.GetString("msgTreeModel_DeleteQuestion_Caption", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_DeleteQuestion_Children {
            get {
                return ResourceManager.GetString("msgTreeModel_DeleteQuestion_Children", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_DeleteQuestion_Children_Plural {
            get {
                return ResourceManager.GetString("msgTreeModel_DeleteQuestion_Children_Plural", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_DeleteQuestion_MP {
            get {
                return ResourceManager.GetString("msgTreeModel_DeleteQuestion_MP", resourceCulture);
            }
        }
        
        internal static string msgTreeModel_DeleteQuestion_Plural {
            get {
                return ResourceManager.GetString("msgTreeModel_DeleteQuestion_Plural", resourceCulture);
            }
        }
        
        internal static string msgUploadAborted {
            get {
                return ResourceManager.GetString("msgUploadAborted", resourceCulture);
            }
        }
        
        internal static string msgUploadCannotConnect {
            get {
                return ResourceManager.GetString("msgUploadCannotConnect", resourceCulture);
            }
        }
        
        internal static string msgUploadConnecting {
            get {
                return ResourceManager.GetString("msgUploadConnecting", resourceCulture);
            }
        }
        
        internal static string msgUploadFailed {
            get {
                return ResourceManager.GetString("msgUploadFailed", resourceCulture);
            }
        }
        
        internal static string msgUploadFinished {
            get {
                return ResourceManager.GetString("msgUploadFinished", resourceCulture);
            }
        }
        
        internal static string msgUploadFinishedsuccessfully {
            get {
                return ResourceManager.GetString("msgUploadFinishedsuccessfully", resourceCulture);
            }
        }
        
        internal static string msgUploadIsRunning {
            get {
                return ResourceManager.GetString("msgUploadIsRunning", resourceCulture);
            }
        }
        
        internal static string msgUploadNotPossible {
            get {
                return ResourceManager.GetString("msgUploadNotPossible", resourceCulture);
            }
        }
        
        internal static string msgUploadProject_Caption {
            get {
                return ResourceManager.GetString("msgUploadProject_Caption", resourceCulture);
            }
        }
        
        internal static string msgUploadProjectNotSaved {
            get {
                return ResourceManager.GetString("msgUploadProjectNotSaved", resourceCulture);
            }
        }
        
        internal static string msgUploadSavingProject {
            get {
                return ResourceManager.GetString("msgUploadSavingProject", resourceCulture);
            }
        }
        
        internal static string msgUserManagement_Caption {
            get {
                return ResourceManager.GetString("msgUserManagement_Caption", resourceCulture);
            }
        }
        
        internal static string msgUserManagement_ConnectInfo {
            get {
                return ResourceManager.GetString("msgUserManagement_ConnectInfo", resourceCulture);
            }
        }
        
        internal static string msgUserManagement_NewPasswordIsWrong {
            get {
                return ResourceManager.GetString("msgUserManagement_NewPasswordIsWrong", resourceCulture);
            }
        }
        
        internal static string msgUserManagement_NewPasswordNotValid {
            get {
                return ResourceManager.GetString("msgUserManagement_NewPasswordNotValid", resourceCulture);
            }
        }
        
        internal static string msgUserManagement_OldPasswordIsWrong {
            get {
                return ResourceManager.GetString("msgUserManagement_OldPasswordIsWrong", resourceCulture);
            }
        }
        
        internal static string msgUserManagement_SaveChangesQuestion {
            get {
                return ResourceManager.GetString("msgUserManagement_SaveChangesQuestion", resourceCulture);
            }
        }
        
        internal static string msgUsernamePasswordWrong {
            get {
                return ResourceManager.GetString("msgUsernamePasswordWrong", resourceCulture);
            }
        }
        
        internal static string msgUserNotAllowed {
            get {
                return ResourceManager.GetString("msgUserNotAllowed", resourceCulture);
            }
        }
        
        internal static string strPowerTagsFormat {
            get {
                return ResourceManager.GetString("strPowerTagsFormat", resourceCulture);
            }
        }
        
        internal static string ttPanelAutoHide {
            get {
                return ResourceManager.GetString("ttPanelAutoHide", resourceCulture);
            }
        }
        
        internal static string ttPanelClose {
            get {
                return ResourceManager.GetString("ttPanelClose", resourceCulture);
            }
        }
        
        internal static string txtArchiveDb {
            get {
                return ResourceManager.GetString("txtArchiveDb", resourceCulture);
            }
        }

        internal static string txtBookmarkCc {
            get {
                return ResourceManager.GetString("txtBookmarkCc", resourceCulture);
            }
        }
        
        internal static string txtBookmarkEd {
            get {
                return ResourceManager.GetString("txtBookmarkEd", resourceCulture);
            }
        }
        
        internal static string txtBookmarkNew {
            get {
                return ResourceManager.GetString("txtBookmarkNew", resourceCulture);
            }
        }
        
        internal static string txtCostCenterLicenseMissing {
            get {
                return ResourceManager.GetString("txtCostCenterLicenseMissing", resourceCulture);
            }
        }
        
        internal static string txtEmptyRtDb {
            get {
                return ResourceManager.GetString("txtEmptyRtDb", resourceCulture);
            }
        }
        
        internal static string txtGrantedLicense {
            get {
                return ResourceManager.GetString("txtGrantedLicense", resourceCulture);
            }
        }
        
        internal static string txtGrantedLicenseNotEnough {
            get {
                return ResourceManager.GetString("txtGrantedLicenseNotEnough", resourceCulture);
            }
        }
        
        internal static string txtGrantedLicenseWarning {
            get {
                return ResourceManager.GetString("txtGrantedLicenseWarning", resourceCulture);
            }
        }
        
        internal static string txtLongWhatsNewSentronPowerconfig {
            get {
                return ResourceManager.GetString("txtLongWhatsNewSentronPowerconfig", resourceCulture);
            }
        }
        
        internal static string txtLongWhatsNewSimaticPowercontrol {
            get {
                return ResourceManager.GetString("txtLongWhatsNewSimaticPowercontrol", resourceCulture);
            }
        }
        
        internal static string txtPowerTags {
            get {
                return ResourceManager.GetString("txtPowerTags", resourceCulture);
            }
        }
        
        internal static string txtPowerTagsInfo {
            get {
                return ResourceManager.GetString("txtPowerTagsInfo", resourceCulture);
            }
        }
        
        internal static string txtPowerTagsNotAvailable {
            get {
                return ResourceManager.GetString("txtPowerTagsNotAvailable", resourceCulture);
            }
        }
        
        internal static string txtProductSupportSentronPowerconfig {
            get {
                return ResourceManager.GetString("txtProductSupportSentronPowerconfig", resourceCulture);
            }
        }
        
        internal static string txtProductSupportSimaticPowercontrol {
            get {
                return ResourceManager.GetString("txtProductSupportSimaticPowercontrol", resourceCulture);
            }
        }
        
        internal static string txtProjectGUIDEmpty {
            get {
                return ResourceManager.GetString("txtProjectGUIDEmpty", resourceCulture);
            }
        }
        
        internal static string txtReadmeFile {
            get {
                return ResourceManager.GetString("txtReadmeFile", resourceCulture);
            }
        }
        
        internal static string txtRemainedLicense {
            get {
                return ResourceManager.GetString("txtRemainedLicense", resourceCulture);
            }
        }
        
        internal static string txtRemoveProjectFromServer {
            get {
                return ResourceManager.GetString("txtRemoveProjectFromServer", resourceCulture);
            }
        }
        
        internal static string txtSimaticDealer {
            get {
                return ResourceManager.GetString("txtSimaticDealer", resourceCulture);
            }
        }
        
        internal static string txtUnknow {
            get {
                return ResourceManager.GetString("txtUnknow", resourceCulture);
            }
        }
        
        internal static string txtUnlimted {
            get {
                return ResourceManager.GetString("txtUnlimted", resourceCulture);
            }
        }
        
        internal static string txtUnlimtedsgn {
            get {
                return ResourceManager.GetString("txtUnlimtedsgn", resourceCulture);
            }
        }
        
        internal static string txtUsedLicense {
            get {
                return ResourceManager.GetString("txtUsedLicense", resourceCulture);
            }
        }
    }
}
