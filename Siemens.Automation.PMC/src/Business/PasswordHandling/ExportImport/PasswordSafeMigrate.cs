/*
 * Finds PasswordSafe.xml files in sibling folders of the current user application data folder and
 * asks the user whether to import them. On Yes, it merges each readable file into the current
 * password safe and then saves it. Each file is read through the importer that GetImporter picks
 * for its version. Files without an importer, or whose importer returns null, are skipped.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.PasswordHandling.ExportImport {
    /// <summary>
    /// Handles the special case version migration of PasswordSafe.xml files. 
    /// </summary>
    internal class PasswordSafeMigrate {
        internal static void MigrateIfNeeded() {
            // A stored Yes for this dialog id ends the check at once, so the question is not asked
            // again.
            if (KernelSettings.Default.DialogsToIgnore.Get<DialogState>(DialogId.CheckPasswordSafeImport).DialogResult == DialogResult.Yes) {
                return;
            }

            IEnumerable<FileInfo> oldPasswordSafeFileInfos = GetPasswordSafeFilesFromOtherVersions();
            if (oldPasswordSafeFileInfos == null || !oldPasswordSafeFileInfos.Any()) {
                return;
            }

            // Any answer other than Yes leaves the current safe unchanged.
            if (FeedbackHandler.Show(Resource.PasswordSafeMigrationQuestion_CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK,
                    DialogId.CheckPasswordSafeImport,
                    null) != DialogResult.Yes) {
                return;
            }

            // The safe is loaded, merged and saved in this order; a single save after all merges
            // writes the combined result.
            PasswordSafe currentPasswordSafe = PasswordSafe.Load();
            MigratePasswords(oldPasswordSafeFileInfos, currentPasswordSafe);
            currentPasswordSafe.Save();

            FeedbackHandler.Show(Resource.PasswordSafeMigrationFinished_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
        }

        private static IEnumerable<FileInfo> GetPasswordSafeFilesFromOtherVersions() {
            DirectoryInfo myAppDataWithCurrentVersion = new DirectoryInfo(PowerManagement.GetLocalUserAppDataPath());
            List<FileInfo> result = new List<FileInfo>();

            if (myAppDataWithCurrentVersion.Parent == null) {
                return result;
            }

            foreach (DirectoryInfo subDirectory in myAppDataWithCurrentVersion.Parent.GetDirectories()) {
                string passwordSafeXmlFilePath = Path.Combine(subDirectory.FullName, "PasswordSafe.xml");
                // The current version's own folder is excluded so its file is not merged into
                // itself.
                if (subDirectory.FullName != myAppDataWithCurrentVersion.ToString() && File.Exists(passwordSafeXmlFilePath)) {
                    result.Add(new FileInfo(passwordSafeXmlFilePath));
                }
            }

            return result;
        }

        protected static void MigratePasswords(IEnumerable<FileInfo> files, PasswordSafe mergeIntoPasswordSafe) {
            foreach (FileInfo file in files) {
                PasswordSafeImport importer = PasswordSafeImport.GetImporter(file.FullName);
                if (importer == null) {
                    continue;
                }
                PasswordSafe tmpPasswordSafe = importer.LoadFromFile(file.FullName);
                // Importers return null for a wrong version or, in the 1.1 format, for a device
                // password that cannot be decrypted; such files add nothing.
                if (tmpPasswordSafe != null) {
                    mergeIntoPasswordSafe.Merge(tmpPasswordSafe);
                }
            }
        }
    }
}
