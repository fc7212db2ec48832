/*
 * Writes a password safe to an XML file. Export writes format version 1.2: a DevicePasswords
 * section with order number, serial number, both timestamps and encrypted password for each
 * non-empty device entry, and a GeneralPasswords section with the ordering flag and each general
 * password with its last-use time. Export_V10 writes device entries only, with no version
 * attribute and no timestamps. Every password goes through PasswordCryptography.Encrypt. A failed
 * save is logged and not rethrown, so callers get no error.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    internal class PasswordSafeExport
    {
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly Version m_CurrentVersion = new Version(1, 2);

        internal static void Export(PasswordSafe passwordSafe, string fileName)
        {
            var deviceSafe = passwordSafe.PasswordSafeDeviceSpecific.GetAll();
            // Passing false keeps stored list order, including any TryMoveUp or TryMoveDown
            // changes, whatever OrderBySuccessfulUseDesc says.
            var generalSafe = passwordSafe.PasswordSafeGeneral.GetAll(false);

            // XAttribute writes DateTime values in XML date-time format. General entries carry
            // lastUsed only, not lastChanged.
            var doc = new XDocument(
                    new XElement("PasswordSafe",
                        new XAttribute("version", m_CurrentVersion.ToString()),
                        new XElement("DevicePasswords",
                            deviceSafe.Select(
                                x => new XElement("Entry",
                                    new XAttribute("orderNumber", x.Key.Mlfb),
                                    new XAttribute("serialNumber", x.Key.Serial),
                                    new XAttribute("lastUsed", x.Value.LastUsed),
                                    new XAttribute("lastChanged", x.Value.LastChanged),
                                    new XAttribute("password", PasswordCryptography.Encrypt(x.Value.Password))))),
                        new XElement("GeneralPasswords",
                            new XAttribute("orderBySuccessfulUseDesc", passwordSafe.PasswordSafeGeneral.OrderBySuccessfulUseDesc.ToString()),
                            generalSafe.Select(
                                x => new XElement("Entry",
                                   new XAttribute("password", PasswordCryptography.Encrypt(x.Password)),
                                   new XAttribute("lastUsed", x.LastUsed))))
                    )
                );
            // The XElement constructors enumerate the entries while building the document, so an
            // exception from Encrypt escapes; only errors from doc.Save are caught.
            try
            {
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Could not save password safe to {0}: {1}", fileName, ex);
            }
        }

        /// <summary>
        /// Uses version "1.0"
        /// </summary>
        internal static void Export_V10(PasswordSafe passwordSafe, string fileName)
        {
            var doc = new XDocument(
                new XElement("PasswordSafe",
                    passwordSafe.PasswordSafeDeviceSpecific.GetAll().Select(
                        x => new XElement("Entry",
                            new XAttribute("orderNumber", x.Key.Mlfb),
                            new XAttribute("serialNumber", x.Key.Serial),
                            new XAttribute("password", PasswordCryptography.Encrypt(x.Value.Password))))
                    )
                );
            try
            {
                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Could not save password safe to {0}: {1}", fileName, ex);
            }
        }
    }
}
