/*
 * Reads the 1.1 password safe format. After confirming the version attribute, it loads device
 * passwords keyed by order and serial number, then general passwords that have no key. Dates are
 * parsed with the invariant culture and fall back to the current time. A device password that
 * cannot be decrypted aborts the import with null, while a general password that cannot be
 * decrypted is kept as an empty password.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;
using Siemens.Automation.PMC.Business.PasswordHandling.ExportImport;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.PasswordHandling {
    internal class PasswordSafeImport_V1_1 : PasswordSafeImport {
        static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public override PasswordSafe LoadFromFile(string fileName) {
            PasswordSafe resultPasswordSafe = new PasswordSafe();

            if (File.Exists(fileName)) {
                XDocument importedPasswords = XDocument.Load(fileName);

                // Any failure while reading the version, such as a missing PasswordSafe element or
                // an unparsable version string, is logged and yields null.
                try {
                    // Check if it is a supported version.
                    System.Version currentVersion = new System.Version(importedPasswords.XPathSelectElements("//PasswordSafe").First()
                        .GetAttributeValue("version", ""));

                    // Rejects a file of any other version; for example, a file marked 1.2 returns
                    // null here.
                    if (currentVersion != new System.Version(1, 1)) {
                        s_Logger.ErrorFormat("Wrong import handler (1.1) for file: {0}", fileName);
                        return null;
                    }
                }
                catch (Exception ex) {
                    s_Logger.ErrorFormat("Wrong PasswordSafe file format: {0}", ex);
                    return null;
                }

                // Load all device passwords.
                foreach (XElement entry in importedPasswords.XPathSelectElements("//DevicePasswords/Entry")) {
                    string orderNumber = entry.GetAttributeValue("orderNumber", "");
                    string serialNumber = entry.GetAttributeValue("serialNumber", "");
                    // Missing or unparsable dates become DateTime.Now, so such an entry looks
                    // freshly used.
                    DateTime lastChanged = ParseDate(entry.GetAttributeValue("lastChanged", ""));
                    DateTime lastUsed = ParseDate(entry.GetAttributeValue("lastUsed", ""));
                    string password = "";
                    try {
                        password = PasswordCryptography.Decrypt(entry.GetAttributeValue("password", ""));
                    }
                    catch (Exception e) {
                        s_Logger.ErrorFormat("Could not decrypt value for entry {0}: {1}", entry, e);
                        // One undecryptable device password discards everything loaded so far,
                        // including earlier entries.
                        return null;
                    }

                    PasswordSafeEntry importedEntry = new PasswordSafeEntry(
                        new PasswordSafeKey(orderNumber, serialNumber),
                        new PasswordSafeValue("", password, lastChanged, lastUsed));
                    resultPasswordSafe.PasswordSafeDeviceSpecific.AddEntry(importedEntry);
                }

                // Load general passwords.
                foreach (XElement entry in importedPasswords.XPathSelectElements("//GeneralPasswords/Entry")) {
                    DateTime lastUsed = ParseDate(entry.GetAttributeValue("lastUsed", ""));

                    string password = "";
                    try {
                        password = PasswordCryptography.Decrypt(entry.GetAttributeValue("password", ""));
                    }
                    catch (Exception e) {
                        // Here the failure is only logged, and the general entry is added with an
                        // empty password.
                        s_Logger.ErrorFormat("Could not decrypt value for entry {0}: {1}", entry, e);
                        // continue
                    }

                    // General entries have no lastChanged attribute, so lastUsed fills both date
                    // slots.
                    resultPasswordSafe.PasswordSafeGeneral.AddEntry(new PasswordSafeValue("", password, lastUsed, lastUsed));
                }
            }

            return resultPasswordSafe;
        }

        private DateTime ParseDate(string dateTimeString) {
            if (dateTimeString.IsNullOrEmpty()) {
                return DateTime.Now;
            }

            DateTime dateTime;
            // The invariant culture keeps parsing independent of the machine's regional settings;
            // a string such as "abc" fails TryParse and also yields DateTime.Now.
            return !DateTime.TryParse(dateTimeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime) ? DateTime.Now : dateTime;
        }
    }
}
