/*
 * Reads a version 1.2 password-safe XML file into a PasswordSafe. A missing file yields an empty
 * safe, while a PasswordSafe element that cannot be read or whose version is not 1.2 yields null
 * after logging. The ordering flag is read from GeneralPasswords; each DevicePasswords entry then
 * becomes a device-specific entry keyed by order and serial number, and each GeneralPasswords
 * entry a general value, with passwords decrypted through PasswordCryptography.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.PasswordHandling.ExportImport;
using Siemens.Automation.PMC.Utils;
using System.Reflection;
using log4net;
using System.Globalization;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    class PasswordSafeImport_V1_2 : PasswordSafeImport
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override PasswordSafe LoadFromFile(string fileName)
        {
            var passwordSafe = new PasswordSafe();

            if (File.Exists(fileName))
            {
                var document = XDocument.Load(fileName);
                try
                {
                    // First throws when no PasswordSafe element exists and Version throws on an
                    // unparsable string; the catch below turns both into null.
                    if (new Version(document.XPathSelectElements("//PasswordSafe")
                        .First().GetAttributeValue("version")) != new Version(1, 2))
                    {
                        s_Logger.ErrorFormat("Wrong import handler (1.2) for file: {0}", fileName);
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    s_Logger.ErrorFormat("Wrong PasswordSafe file format: {0}", ex);
                    return null;
                }
                
                try
                {
                    // A missing or non-boolean orderBySuccessfulUseDesc is only logged, and
                    // SetOrder is then not called.
                    passwordSafe.SetOrder(
                        Convert.ToBoolean(
                            document
                                .XPathSelectElements("//GeneralPasswords")
                                .First()
                                .GetAttributeValue("orderBySuccessfulUseDesc")));
                }
                catch (Exception)
                {
                    s_Logger.Error("PasswordSafeImport_V1_2 Load from file");
                }

                var xmlNodesProjectSpecific = document.XPathSelectElements("//DevicePasswords/Entry");
                foreach (var xmlNode in xmlNodesProjectSpecific)
                {
                    var orderNumber = xmlNode.GetAttributeValue("orderNumber");
                    var serialNumber = xmlNode.GetAttributeValue("serialNumber");
                    var dateLastChanged = ParseDate(xmlNode.GetAttributeValue("lastChanged"));
                    var dateLastUsed = ParseDate(xmlNode.GetAttributeValue("lastUsed"));
                    var password = "";

                    try
                    {
                        // A device password that fails to decrypt, for instance one protected
                        // under another Windows user, aborts the whole import with null.
                        password = PasswordCryptography.Decrypt(xmlNode.GetAttributeValue("password"));
                    }
                    catch (Exception e)
                    {
                        s_Logger.ErrorFormat("Could not decrypt value for entry {0}: {1}",
                            xmlNode, e);
                        return null;
                    }
                    var entry = new PasswordSafeEntry(new PasswordSafeKey(orderNumber, serialNumber),
                                                      new PasswordSafeValue("", password, dateLastChanged,
                                                                            dateLastUsed));

                    passwordSafe.PasswordSafeDeviceSpecific.AddEntry(entry);
                }

                var xmlNodesProject = document.XPathSelectElements("//GeneralPasswords/Entry");
                foreach (var xmlNode in xmlNodesProject)
                {
                    var dateLastUsed = ParseDate(xmlNode.GetAttributeValue("lastUsed"));
                    var password = "";

                    try
                    {
                        // Here a decrypt failure is only logged and the entry is still added with
                        // an empty password.
                        password = PasswordCryptography.Decrypt(xmlNode.GetAttributeValue("password"));
                    }
                    catch (Exception e)
                    {
                        s_Logger.ErrorFormat("Could not decrypt value for entry {0}: {1}",
                            xmlNode, e);
                    }

                    passwordSafe.PasswordSafeGeneral.AddEntry(new PasswordSafeValue("", password, dateLastUsed, dateLastUsed));
                }
            }

            return passwordSafe;
        }

        public PasswordSafeImport_V1_2()
        { }

        /// <summary>
        /// Missing or unparsable dates fall back to the current time; the invariant culture keeps
        /// parsing independent of the machine's locale.
        /// </summary>
        private DateTime ParseDate(string dateTimeString)
        {
            if (dateTimeString.IsNullOrEmpty())
                return DateTime.Now;

            var dateTime = new DateTime();

            if (!DateTime.TryParse(dateTimeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
            {
                return DateTime.Now;
            }

            return dateTime;
        }
    }
}
