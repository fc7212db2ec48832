/*
 * Upgrades a project file to the newer XML layout in two stages. An external converter tool first
 * rewrites the file into a temporary XML document, and the code here then rebuilds that document
 * as a Project element holding a DeviceTree. A recursive walk through the HWTree nodes turns each
 * node that names a measuring device in the DeviceList into a typed device Item with its
 * parameters, and turns every other node into a Folder Item. Parameter names are mapped through a
 * table loaded when the converter is built, and folder names draw on one set of used names for the
 * converter's whole life.
 */
using Siemens.Automation.PMC.Business.Conversion.ToV21;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV21 : ProjectConverter
    {
        /// <summary>
        /// Name mapping table, loaded once in the constructor and used by CreatePName for every
        /// device parameter.
        /// </summary>
        private readonly ParametersMatching m_ParametersMatching;
        /// <summary>
        /// Every folder name handed out so far. Nothing here clears it, so names stay reserved
        /// across repeated Do calls on the same instance.
        /// </summary>
        private readonly HashSet<string> m_FolderNames = new HashSet<string>();

        internal ProjectConverterToV21()
        {
            m_ParametersMatching = new ParametersMatching().ReadAll();
        }

        /// <summary>
        /// Returns a failed result, leaving the original file untouched, when the external tool
        /// fails. Otherwise the converted document replaces the original file, and a V20 backup is
        /// written first. Exceptions from loading or converting still pass through the finally
        /// block, so the temporary file is removed in every case.
        /// </summary>
        internal override ProjectConverterResult Do(string fileName)
        {
            string file     = Path.GetFileName(fileName);
            string path     = Path.GetDirectoryName(fileName);
            string outFile  = GetTmpFileName();
            
            // The tool may have written a partial output before failing, so the temporary file is
            // removed before returning.
            if (!RunConverterExeFromVersion20(file, path, outFile))
            {
                if (File.Exists(outFile))
                {
                    File.Delete(outFile);
                }
                return new ProjectConverterResult(false, fileName, null);
            }

            try
            {
                XDocument documentInput = XDocument.Load(outFile);
                XDocument documentOutput = new XDocument();

                Do(documentInput, documentOutput);
                // Must run after Do, because the ID attributes go onto the Item elements that Do
                // creates.
                DoPostProcessing(documentOutput);

                // The backup is taken before Save, so the original content survives even though
                // the same path is then overwritten.
                BackupFile(Path.Combine(path, file), ProjectHandler.ReleaseVersion.V20, false);
                documentOutput.Save(fileName);
            }
            finally
            {
                if (File.Exists(outFile))
                {
                    File.Delete(outFile);
                }
            }
            return new ProjectConverterResult(true, fileName, null);
        }

        /// <summary>
        /// The output root is Project &gt; DeviceTree, and its children are built from the first
        /// Node under SPCFGProject/HWTree of the input. The xsi namespace declared here is the one
        /// CreateItems uses for each Item's xsi:type.
        /// </summary>
        internal void Do(XDocument documentInput, XDocument documentOutput)
        {
            documentOutput.Add(
                new XElement("Project",
                new object[]
                {
                    new XAttribute(XNamespace.Xmlns + "xsi", "http://www.w3.org/2001/XMLSchema-instance"),
                    new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                    new XElement("DeviceTree",
                        new object[]
                        {
                            new XAttribute("UniqueNameMode", "None"),
                            new XAttribute("Name", ""),
                            CreateItems(documentInput.Element("SPCFGProject").GetElement("HWTree").GetElement("Node"), "")
                        })
                })
            );
        }

        internal void DoPostProcessing(XDocument documentOutput)
        {
            // Every Item at any depth, whether device or folder, receives its own newly generated
            // GUID as its ID.
            foreach (XElement node in documentOutput.Descendants("Item"))
            {
                node.Add(new XAttribute("ID", Guid.NewGuid().ToString()));
            }
        }

        /// <summary>
        /// Lazily yields one Item per child Node of nodeParent. Recursion builds each Item's
        /// children before its Parameters element is added, so in the output the nested Items come
        /// before Parameters. Device Items call CreateItems(node) without a folder name, so folders
        /// under a device fall back to their own node names.
        /// </summary>
        private IEnumerable<XElement> CreateItems(XElement nodeParent, string folderName = "")
        {
            XNamespace xsiNs = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
            foreach (XElement node in nodeParent.GetElements("Node"))
            {
                string deviceName = node.GetAttributeValue("ConfigurableElementName", "");
                // A node counts as a device when some MeasuringDevice in the input's DeviceList
                // has a Name child whose Value attribute equals the node's
                // ConfigurableElementName. The first such match wins.
                XElement devices = nodeParent.Document
                    .XPathSelectElements("/SPCFGProject/DeviceList/MeasuringDevice")
                    .FirstOrDefault(x => x.Elements("Name").Any(n => (string)n.Attribute("Value") == deviceName));
                if (devices != null)
                {
                    string type = GetDeviceType(
                        devices.GetElement("Type")
                            .GetAttributeValue("Value", ""));

                    XElement child = new XElement("Item",
                                new XAttribute(xsiNs + "type", type),
                                new XAttribute("Name", deviceName)
                            );

                    foreach (var item in CreateItems(node))
                    {
                        child.Add(item);
                    }

                    // One P element per DeviceParameter found at any depth under the device. K
                    // holds the mapped name and C holds the converted value.
                    XElement parameters = new XElement("Parameters",
                                from deviceParameter in devices.Descendants("DeviceParameter")
                                select new XElement("P",
                                    CreatePName(type, deviceParameter),
                                    CreatePValue(deviceParameter)));

                    // Firmware is inserted right after the Description entry, and Variant right
                    // after Firmware. The Firmware insertion must happen first, because the second
                    // lookup searches for the P element it adds.
                    parameters
                        .XPathSelectElement("./P[@K='Description']")
                        .AddAfterSelf(CreateFirmware(type));

                    parameters
                        .XPathSelectElement("./P[@K='Firmware']")
                        .AddAfterSelf(CreateVariant(type));

                    child.Add(parameters);

                    yield return child;
                }
                else
                {
                    // A folder takes the name passed from its parent folder, or else its own node
                    // name, made unique. A name already in use gets a numbered variant, e.g.
                    // "Plant", "Plant #2".
                    string uniqueFolderName = MakeUniqueFolderName(string.IsNullOrEmpty(folderName) ? deviceName : folderName);
                    XElement child = new XElement("Item",
                                new XAttribute(xsiNs + "type", "Folder"),
                                new XAttribute("Name", uniqueFolderName)
                            );

                    foreach (var item in CreateItems(node, uniqueFolderName))
                    {
                        child.Add(item);
                    }


                    XElement parameters = new XElement("Parameters", 
                                    new XElement("P", 
                                        new XAttribute("K", "Name"),
                                        new XAttribute("C", uniqueFolderName)));

                    child.Add(parameters);

                    yield return child;
                }
            }
        }

        /// <summary>
        /// Maps the device's Type text to the output xsi:type. "PAC3200" and "SENTRON PAC3200" both
        /// give "PAC3200Device", and any unlisted type gives an empty string.
        /// </summary>
        private string GetDeviceType(string typeName)
        {
            switch (typeName)
            {
                case "PAC3200":
                case "SENTRON PAC3200":
                    return "PAC3200Device";
                case "SENTRON PAC4200":
                    return "PAC4200Device";
                case "SENTRON 3VL":
                    return "Sentron3VLDevice";
                case "SENTRON 3WL":
                    return "Sentron3WLDevice";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Produces a file in the system temp directory named by a new GUID with an .xml extension,
        /// so repeated conversions don't share an output file.
        /// </summary>
        private static string GetTmpFileName()
        {
            string tmpPath = Path.GetTempPath();
            string tmpFileName = Path.ChangeExtension(System.Guid.NewGuid().ToString(), "xml");
            return Path.Combine(tmpPath, tmpFileName);
        }

        /// <summary>
        /// Always returns a Firmware P element. Its C value is empty for any type other than the
        /// two PAC device types.
        /// </summary>
        private XElement CreateFirmware(string deviceType)
        {
            string firmware = string.Empty;
            switch (deviceType)
            {
                case "PAC3200Device":
                    firmware = "1.0";
                    break;
                case "PAC4200Device":
                    firmware = "1.1";
                    break;
                default:
                    firmware = string.Empty;
                    break;
            }

            return new XElement("P",
                new XAttribute("K", "Firmware"),
                new XAttribute("C", firmware));
        }

        /// <summary>
        /// Unlike CreateFirmware, this returns null for types without a listed variant, so no
        /// Variant entry is built for them.
        /// </summary>
        private XElement CreateVariant(string deviceType)
        {
            string variant = string.Empty;
            switch (deviceType)
            {
                case "PAC3200Device":
                    variant = "7KM2112-0BA00-3AA0";
                    break;
                case "PAC4200Device":
                    variant = "7KM4212-0BA00-3AA0";
                    break;
                default:
                    variant = string.Empty;
                    break;
            }

            if (string.IsNullOrEmpty(variant))
            {
                return null;
            }
            return new XElement("P",
                new XAttribute("K", "Variant"),
                new XAttribute("C", variant));
        }

        /// <summary>
        /// The V21 key depends on both the output device type and the old parameter Name. A missing
        /// Name attribute is looked up as an empty string.
        /// </summary>
        private XAttribute CreatePName(string deviceType, XElement x)
        {
            return new XAttribute("K", m_ParametersMatching.GetNameV21(deviceType, x.GetAttributeValue("Name", "")));
        }

        /// <summary>
        /// Starts from the Value attribute and rewrites it depending on the parameter Name. For
        /// example, a DeviceType of "SENTRON PAC4200" becomes "PAC4200".
        /// </summary>
        private XAttribute CreatePValue(XElement deviceParameterNode)
        {
            string value = deviceParameterNode.GetAttributeValue("Value", "");

            switch (deviceParameterNode.GetAttributeValue("Name", ""))
            {
                case "DeviceType":
                    value = value.Replace("SENTRON ", "");
                    break;

                case "IPAddress":
                case "SubnetMask":
                case "Gateway":
                case "MACAddress":
                case "BootloaderRevision":
                case "LanguagePackRevision":

                // These parameters, like the network and revision entries above, take their text
                // from ValueString instead of Value.
                case "DaylightSaving1_StartDate":
                case "DaylightSaving1_StartTime":
                case "DaylightSaving1_EndDate":
                case "DaylightSaving1_EndTime":
                case "DaylightSaving2_StartDate":
                case "DaylightSaving2_StartTime":
                case "DaylightSaving2_EndDate":
                case "DaylightSaving2_EndTime":
                case "DaylightSaving3_StartDate":
                case "DaylightSaving3_StartTime":
                case "DaylightSaving3_EndDate":
                case "DaylightSaving3_EndTime":
                case "DaylightSaving4_StartDate":
                case "DaylightSaving4_StartTime":
                case "DaylightSaving4_EndDate":
                case "DaylightSaving4_EndTime":
                case "DaylightSaving5_StartDate":
                case "DaylightSaving5_StartTime":
                case "DaylightSaving5_EndDate":
                case "DaylightSaving5_EndTime":
                    value = deviceParameterNode.GetAttributeValue("ValueString", "");
                    break;

                case "ManufacturingDate":
                    // Appends a midnight time part to the date text from ValueString.
                    value = deviceParameterNode.GetAttributeValue("ValueString", "") + " 00:00:00";
                    break;

                case "CommunicationBitSettings":
                case "Slot1_PacRS485_BitSettings":
                case "Slot2_PacRS485_BitSettings":
                    // Serial frame codes become numbers, for example "8E1" becomes "1". Any value
                    // not listed is kept unchanged.
                    switch (value)
                    {
                        case "8N2": value = "0"; break;
                        case "8E1": value = "1"; break;
                        case "8O1": value = "2"; break;
                        case "8N1": value = "3"; break;
                    }
                    break;

                case "ManufacturerID":
                case "Slot1_PacProfibusDB_ManufacturerID":
                case "Slot2_PacProfibusDB_ManufacturerID":
                    value = "42 (SIEMENS AG)";
                    break;
            }

            return new XAttribute("C", value);
        }

        /// <summary>
        /// Worked example: with "Plant" and "Plant #2" already recorded, the loop tries "Plant",
        /// then "Plant #2", then returns "Plant #3", and records it.
        /// </summary>
        private string MakeUniqueFolderName(string folderName)
        {
            // searching for unused folder names, by adding a number.
            int count = 2;
            string uniqueName= folderName;
            while (m_FolderNames.Contains(uniqueName))
            {
                uniqueName = folderName + " #" + count;
                count++;
            }
            m_FolderNames.Add(uniqueName);
            return uniqueName;
        }

        /// <summary>
        /// Returns true only when the tool exists, finishes within the time limit and exits with
        /// code 0. Each failure shows a warning to the user and returns false.
        /// </summary>
        private bool RunConverterExeFromVersion20(string file, string path, string outputFile)
        {
            string exeFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "VersionConverter2_0To2_1", "VersionConverterFromVersion2_0", "Siemens.Automation.PMC.VersionConverterFromVersion2_0.exe");
            if (!File.Exists(exeFileName))
            {
                FeedbackHandler.Show(
                    string.Format(Resource.FileDoesNotExist_CAT_MESSAGE, exeFileName),
                    "",
                    PmcFeedbackBoxButton.OK,
                    PmcFeedbackBoxIcon.Warning,
                    PmcFeedbackBoxAcceptButton.OK,
                    default(DialogId),
                    null);
                return false;
            }

            // Each argument is wrapped in double quotes so that paths containing spaces stay
            // single arguments. They are passed in the order directory, file name, output path.
            string arguments = new List<string> { path, file, outputFile }.Select(x => "\"" + x + "\"").ToString(" ", null);

            using (Process projectConverter = new Process())
            {
                projectConverter.StartInfo.FileName = exeFileName;
                projectConverter.StartInfo.Arguments = arguments;
                projectConverter.StartInfo.CreateNoWindow = true;
                projectConverter.StartInfo.UseShellExecute = false;
                projectConverter.Start();
                // The tool is polled once a second and abandoned after about 30 seconds. When it
                // times out, the process is stopped here.
                DateTime expireDate = DateTime.Now.AddSeconds(30);
                while (!projectConverter.HasExited)
                {
                    System.Threading.Thread.Sleep(1000);
                    if (expireDate < DateTime.Now)
                    {
                        // Kill throws InvalidOperationException if the process exits between the
                        // HasExited check and this call, so that case is ignored.
                        try
                        {
                            projectConverter.Kill();
                            projectConverter.WaitForExit();
                        }
                        catch (InvalidOperationException)
                        {
                        }
                        FeedbackHandler.Show(
                            String.Format(Resource.ErrorMsgBadFileFormat_CAT_MESSAGE, file),
                            "",
                            PmcFeedbackBoxButton.OK,
                            PmcFeedbackBoxIcon.Warning,
                            PmcFeedbackBoxAcceptButton.OK,
                            default(DialogId),
                            null);
                        return false;
                    }
                }
                if (projectConverter.ExitCode != 0)
                {
                    FeedbackHandler.Show(
                            String.Format(Resource.ErrorMsgBadFileFormat_CAT_MESSAGE, file),
                            "",
                            PmcFeedbackBoxButton.OK,
                            PmcFeedbackBoxIcon.Warning,
                            PmcFeedbackBoxAcceptButton.OK,
                            default(DialogId),
                            null);
                    return false;
                }
                return true;
            }
        }
    }
}
