/*
 * Chooses an importer for a password safe file by reading the version attribute of its first
 * PasswordSafe element. It also declares LoadFromFile, which each version-specific subclass
 * implements to build a PasswordSafe from the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.PasswordHandling.ExportImport {
    internal abstract class PasswordSafeImport {
        static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        //! Factory method to get importer class of the right version
        public static PasswordSafeImport GetImporter(string fileName) {
            // A missing file still gets the 1.1 importer; its LoadFromFile then finds no file and
            // returns an empty safe.
            if (File.Exists(fileName)) {
                XDocument xmlSource;
                try {
                    xmlSource = XDocument.Load(fileName);
                }
                catch (Exception) {
                    // An unreadable or malformed document is logged and yields null, which
                    // MigratePasswords skips.
                    s_Logger.ErrorFormat("Could not load file {0}.", fileName);
                    return null;
                }
                // Check file version
                if (xmlSource.XPathSelectElements("//PasswordSafe").First().Attribute("version") != null) {
                    Version currentVersion = new Version(xmlSource.XPathSelectElements("//PasswordSafe").First().GetAttributeValue("version", ""));
                    // Version equality compares all four parts. "1.2" parses to 1.2 and matches,
                    // but "1.2.0" has build 0 instead of -1 and falls through to the
                    // unknown-version branch.
                    if (currentVersion == new Version(1, 2)) {
                        return new PasswordSafeImport_V1_2();
                    }
                    else if (currentVersion == new Version(1, 1)) {
                        return new PasswordSafeImport_V1_1();
                    }

                    s_Logger.ErrorFormat("Unknown version number {0} for PasswordSafe file.", currentVersion);
                    return null;
                }
                // A file without a version attribute is treated as the oldest format.
                return new PasswordSafeImport_V1_0();
            }
            else {
                return new PasswordSafeImport_V1_1();
            }
        }

        public abstract PasswordSafe LoadFromFile(string fileName);
    }
}
