/*
 * Reads a packaged firmware container through System.IO.Packaging. Load takes the Content.xml
 * part, checks the product name against the device type given to the constructor and parses the
 * version. It then loads each listed module part into a SnGFirmwareFile and gathers release notes,
 * the default note first and any localized ones after it. Results are exposed through ProductName,
 * ProductVersion, Modules and ReleaseNotesL. Every failure is logged and returned as false,
 * including exceptions raised by missing parts or elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class SnGFirmwareZipFile
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Load appends to this list and nothing here clears it, so a second Load on the same
        /// instance keeps the first call's modules.
        /// </summary>
        private readonly List<SnGFirmwareFile> m_FirmwareFiles = new List<SnGFirmwareFile>();
        private readonly SystemFileDeviceId m_DeviceType;

        public string ProductName { get; private set; }
        public DeviceVersion ProductVersion { get; private set; }
        public List<ReleaseNote> ReleaseNotesL { get; private set; }

        public IEnumerable<SnGFirmwareFile> Modules
        {
            get { return m_FirmwareFiles; }
        }

        public SnGFirmwareZipFile(SystemFileDeviceId deviceType)
        {
            m_DeviceType = deviceType;
        }


        /// <summary>
        /// Loads the zipped firmware file. It extracts the data from this file into the instance.
        /// </summary>
        /// <param name="fileName">The file name of the zipped firmware file.</param>
        public bool Load(string fileName, string ComIomModuleName = "")
        {
            if (String.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                s_Logger.Error("Load: Empty path");
                return false;
            }

            try
            {
                using (var package = Package.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A null XmlResolver keeps the parser from resolving external references.
                    var content = new XmlDocument { XmlResolver = null };
                    // First throws when the package has no /Content.xml part, and the catch below
                    // turns that into false.
                    using (Stream data = package.GetParts().First(x => x.Uri.OriginalString == "/Content.xml").GetStream())
                    {
                        content.Load(data);
                    }

                    if (content.DocumentElement == null)
                    {
                        s_Logger.Error("Load: Error with elements in the Content.xml");
                        return false;
                    }

                    XmlNodeList nodes = content.DocumentElement.ChildNodes;
                    XmlNode productNode = nodes.Cast<XmlNode>().FirstOrDefault(x => x.NodeType == XmlNodeType.Element && x.Name == "ProductName");
                    // The name is accepted when it is contained in the code of the configured
                    // device type; an exact match is not required.
                    if (productNode == null || !m_DeviceType.ToCode().Contains(productNode.InnerText))
                    {
                        s_Logger.ErrorFormat("Load: Error with ProductName {0} in the Content.xml", productNode == null ? "null" : productNode.InnerText);            
                        return false;
                    }
                    ProductName = productNode.InnerText;

                    XmlNode versionNode = nodes.Cast<XmlNode>().FirstOrDefault(x => x.NodeType == XmlNodeType.Element && x.Name == "ProductVersion");
                    if (versionNode == null)
                    {
                        s_Logger.Error("Load: Error with ProductVersion \"null\" in the Content.xml");
                        return false;
                    }
                    // "V." becomes "V" and everything from the first '-' on is dropped, so
                    // "V.1.2.3-45" is parsed as "V1.2.3".
                    versionNode.InnerText = versionNode.InnerText.Replace("V.", "V");

                    ProductVersion = new DeviceVersion(versionNode.InnerText.IsNotNullOrEmpty() && versionNode.InnerText.Contains("-") ? versionNode.InnerText.Split('-')[0] : versionNode.InnerText);

                    // A missing Modules element, or a Module naming no existing part, makes First
                    // throw, which ends Load with false.
                    foreach (var module in nodes.Cast<XmlNode>().First(x => x.NodeType == XmlNodeType.Element && x.Name == "Modules").ChildNodes.Cast<XmlNode>().Where(x => x.NodeType == XmlNodeType.Element && x.Name == "Module"))
                    {
                        var firmware = new SnGFirmwareFile();
                        using (Stream data = package.GetParts().First(x => x.Uri.OriginalString == "/" + module.InnerText).GetStream(FileMode.Open, FileAccess.Read))
                        {
                            // For 3WA products the module load also receives the product name and
                            // the module name passed to Load.
                            if (ProductName.StartsWith("3WA"))
                            {
                                if (!firmware.Load(data, ProductName, ComIomModuleName))
                                {
                                    s_Logger.ErrorFormat("Load: Problem loading the firmware stream {0}", module.InnerText);
                                    // On failure, modules loaded earlier stay in the list and
                                    // properties already set keep their values.
                                    return false;
                                }
                            }
                            else
                            {
                                if (!firmware.Load(data))
                                {
                                    s_Logger.ErrorFormat("Load: Problem loading the firmware stream {0}", module.InnerText);
                                    return false;
                                }
                            }
                        }
                        m_FirmwareFiles.Add(firmware);
                    }

                    ReleaseNotesL = new List<ReleaseNote>();
                    // The default note always comes first. Its Text stays null when no
                    // ReleaseNotes element names a part. GetCurrentNote falls back to the first
                    // note.
                    var releaseNote = new ReleaseNote { Language = "_default" };
                    var releaseNotes = nodes.Cast<XmlNode>().FirstOrDefault(x => x.NodeType == XmlNodeType.Element && x.Name == "ReleaseNotes");

                    if (releaseNotes != null && !String.IsNullOrEmpty(releaseNotes.InnerText))
                    {
                        using (Stream data = package.GetParts().First(x => x.Uri.OriginalString == "/" + releaseNotes.InnerText).GetStream(FileMode.Open, FileAccess.Read))
                        using (TextReader tr = new StreamReader(data))
                        {
                            releaseNote.Text = tr.ReadToEnd();
                        }
                    }

                    ReleaseNotesL.Add(releaseNote);

                    var releaseNotesL = nodes.Cast<XmlNode>().FirstOrDefault(x => x.NodeType == XmlNodeType.Element && x.Name == "ReleaseNotesL");
                    if (releaseNotesL != null)
                    {
                        foreach (var note in releaseNotesL.ChildNodes.Cast<XmlNode>().Where(x => x.NodeType == XmlNodeType.Element && x.Name == "ReleaseNote"))
                        {
                            // A ReleaseNote element without a Language attribute throws, which the
                            // catch turns into false.
                            var item = new ReleaseNote { Language = note.Attributes["Language"].Value };

                            using (Stream data = package.GetParts().First(x => x.Uri.OriginalString == "/" + note.InnerText).GetStream(FileMode.Open, FileAccess.Read))
                            using (TextReader tr = new StreamReader(data))
                            {
                                item.Text = tr.ReadToEnd();
                            }
                            ReleaseNotesL.Add(item);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception detail is discarded; only this generic message is logged.
                s_Logger.Error("Load: Unknown error while handling zip file.");
                return false;
            }
            return true;
        }
    }
}
