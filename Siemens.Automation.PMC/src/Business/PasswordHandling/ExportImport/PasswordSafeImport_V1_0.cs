/*
 * Reads the unversioned password safe format. Each Entry element becomes a device-specific entry
 * keyed by order and serial number, with its password decrypted.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.PasswordHandling.ExportImport {
    internal class PasswordSafeImport_V1_0 : PasswordSafeImport {
        static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public override PasswordSafe LoadFromFile(string fileName) {
            PasswordSafe resultPasswordSafe = new PasswordSafe();

            if (File.Exists(fileName)) {
                XDocument importedPasswords = XDocument.Load(fileName);

                // The format has no per-entry timestamps, so the file's last write time is used as
                // both the last-used and the last-changed time of every entry.
                DateTime lastTimeUsed = File.GetLastWriteTime(fileName);
                DateTime lastChangedTime = lastTimeUsed;

                foreach (XElement entry in importedPasswords.XPathSelectElements("//Entry")) {
                    // Missing attributes read as empty strings, so an entry without them still
                    // gets added rather than skipped.
                    string orderNumber = entry.GetAttributeValue("orderNumber", "");
                    string serialNumber = entry.GetAttributeValue("serialNumber", "");
                    string password = "";
                    try {
                        // On a decryption failure the error is logged and the entry is still
                        // added, with an empty password.
                        password = PasswordCryptography.Decrypt(entry.GetAttributeValue("password", ""));
                    }
                    catch (Exception e) {
                        s_Logger.ErrorFormat("Could not decrypt value for entry {0}: {1}", entry, e);
                        // continue;
                    }

                    // Save values to collection.
                    PasswordSafeEntry importedEntry = new PasswordSafeEntry(new PasswordSafeKey(orderNumber, serialNumber), new PasswordSafeValue("", password, lastTimeUsed, lastChangedTime));
                    resultPasswordSafe.PasswordSafeDeviceSpecific.AddEntry(importedEntry);
                }
            }

            // A missing file yields an empty safe, not null.
            return resultPasswordSafe;
        }
    }
}
