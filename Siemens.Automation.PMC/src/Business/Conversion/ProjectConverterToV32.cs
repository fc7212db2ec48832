/*
 * Converts a project held as one XML document into a package of separate XML parts in the V32
 * format, and writes that package next to the source file. Do(fileName) loads the source and picks
 * an unused .splx name. It then has Do(document, stream) build the whole package in memory,
 * creates the output file, backs up the source and copies the package bytes across. Do(document,
 * stream) runs a fixed series of steps: version, project, index, per-item parts, test data and,
 * last, the relationships between item parts, which need the Properties parts written earlier.
 * Communication settings are read through a Mapping per device type, which translates a common
 * property name into the P key used in the old file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;


namespace Siemens.Automation.PMC.Business.Conversion
{
    /// <summary>
    /// Its only own field is the mapping table, which is filled at construction and never changed
    /// afterwards. The source document and the package being built are passed from step to step as
    /// arguments.
    /// </summary>
    internal class ProjectConverterToV32 : ProjectConverter
    {
        /// <summary>
        /// Translates a common property name such as "Rs485.Address" into the K attribute of a P
        /// node, then reads that node's C attribute. The base class tries only the exact name.
        /// Subclasses add candidate names with suffixes built from other P nodes of the same
        /// Parameters node.
        /// </summary>
        private class Mapping
        {
            /// <summary>
            /// Maps property names to old K keys for one device type; it is given once by the
            /// m_Mapping initializer.
            /// </summary>
            private readonly Dictionary<string, string> m_Mapping;

            public Mapping(Dictionary<string, string> mapping)
            {
                // The dictionary reference is stored as given; lookups read the very dictionary
                // built in the initializer.
                m_Mapping = mapping;
            }

            /// <summary>
            /// A direct key match is tried before any dynamic name, so an undecorated entry such as
            /// "Slot1" always beats one suffixed with interface or slot values.
            /// </summary>
            public string Get(XElement parametersNode, string propertyName, string defaultValue)
            {
                // Exact match first. For example, for a PAC3200Device the name "Rs485.Address" is
                // a key, so the value comes from the P node whose K is "Slot1_PacRS485_Address",
                // whatever the slot or interface settings are.
                if (m_Mapping.TryGetValue(propertyName, out string key))
                {
                    // The value lives in the C attribute of the matched P node; defaultValue is
                    // passed as the fallback for reading it.
                    return parametersNode.XPathSelectElement("./P[@K='" + key + "']").GetAttributeValue("C", defaultValue);
                }
                else if (GetDynamicNames(parametersNode, propertyName).Any(x => m_Mapping.TryGetValue(x, out key)))
                {
                    // Any stops at the first candidate found in the dictionary, so the out
                    // variable key, which is assigned inside the lambda, still holds that
                    // candidate's K value when this line runs.
                    return parametersNode.XPathSelectElement("./P[@K='" + key + "']").GetAttributeValue("C", defaultValue);
                }
                return defaultValue;
            }

            /// <summary>
            /// The base version yields no candidates, so only the exact name can match. Overrides
            /// are iterators: Any pulls one name at a time, and code after a yield runs only if the
            /// earlier names all missed.
            /// </summary>
            protected virtual IEnumerable<string> GetDynamicNames(XElement parametersNode, string propertyName)
            {
                yield break;
            }
        }

        /// <summary>
        /// Adds one candidate: the property name with the DeviceInterface value as a suffix. TCP
        /// settings therefore come from different old keys depending on the interface the device
        /// used.
        /// </summary>
        private class MappingCOM800 : Mapping
        {
            public MappingCOM800(Dictionary<string, string> mapping) : base(mapping)
            {
            }

            /// <summary>
            /// Builds the lookup name from the DeviceInterface value, defaulting to 0 when absent.
            /// For example "Tcp.IpAddress" with DeviceInterface 2 becomes
            /// "Tcp.IpAddress.DeviceInterface.2".
            /// </summary>
            protected override IEnumerable<string> GetDynamicNames(XElement parametersNode, string propertyName)
            {
                // The interface is read on every lookup, because the candidates are built per call
                // from the current Parameters node; 0 is passed as the default.
                int deviceInterface = parametersNode.XPathSelectElement("./P[@K='DeviceInterface']").GetAttributeValue("C", 0);
                yield return propertyName + ".DeviceInterface." + deviceInterface;
            }
        }

        /// <summary>
        /// Uses the same candidate rule as MappingCOM800, applied to the PAC3200Device table.
        /// Example: with DeviceInterface 0, "Tcp.SubnetMask" resolves through
        /// "Tcp.SubnetMask.DeviceInterface.0" to the old "SubnetMask" key.
        /// </summary>
        private class MappingPAC3200 : Mapping
        {
            public MappingPAC3200(Dictionary<string, string> mapping) : base(mapping)
            {
            }

            protected override IEnumerable<string> GetDynamicNames(XElement parametersNode, string propertyName)
            {
                // With DeviceInterface 2, "Tcp.MacAddress" becomes
                // "Tcp.MacAddress.DeviceInterface.2" and is read from
                // "Slot1_PROFINET_MACAddress_1".
                int deviceInterface = parametersNode.XPathSelectElement("./P[@K='DeviceInterface']").GetAttributeValue("C", 0);
                yield return propertyName + ".DeviceInterface." + deviceInterface;
            }
        }

        /// <summary>
        /// Builds candidates from two slot modules and the device interface, because the
        /// PAC4200Device table keys its Profibus, RS485 and PROFINET entries by which slot holds
        /// which module.
        /// </summary>
        private class MappingPAC4200 : Mapping
        {
            public MappingPAC4200(Dictionary<string, string> mapping) : base(mapping)
            {
            }

            /// <summary>
            /// Yields names from least to most specific; the first one found in the dictionary is
            /// used. With Slot1 module 4, Slot2 module 0 and DeviceInterface 2, "Tcp.IpAddress"
            /// first tries ".Slot1.4", then ".Slot2.0", then ".DeviceInterface.2", then
            /// ".DeviceInterface.2.Slot1.4", which matches.
            /// </summary>
            protected override IEnumerable<string> GetDynamicNames(XElement parametersNode, string propertyName)
            {
                // RS485 example: Slot1 module 0 and Slot2 module 1 make "Rs485.BaudRate" miss
                // ".Slot1.0" and match ".Slot2.1", which gives "Slot2_PacRS485_BaudRate".
                int slot1 = parametersNode.XPathSelectElement("./P[@K='Slot1_PluggedModule']").GetAttributeValue("C", 0);
                yield return propertyName + ".Slot1." + slot1;
                // Because the iterator runs lazily under Any, Slot2 is read only after the Slot1
                // candidate has already missed.
                int slot2 = parametersNode.XPathSelectElement("./P[@K='Slot2_PluggedModule']").GetAttributeValue("C", 0);
                yield return propertyName + ".Slot2." + slot2;
                // For "Tcp.IpAddress" with DeviceInterface 0, this candidate matches the plain
                // "IPAddress" key, since the table has no slot-only TCP names.
                int deviceInterface = parametersNode.XPathSelectElement("./P[@K='DeviceInterface']").GetAttributeValue("C", 0);
                yield return propertyName + ".DeviceInterface." + deviceInterface;
                // Combined names are tried only after the single-criterion names, so a TCP entry
                // keyed on interface alone would shadow the slot-specific ones.
                yield return propertyName + ".DeviceInterface." + deviceInterface + ".Slot1." + slot1;
                // Reached only when no earlier candidate matched. With Slot2 module 4 and
                // DeviceInterface 2, "Tcp.Gateway" ends here on "Slot2_PROFINET_Gateway". If this
                // misses as well, the caller's default is used.
                yield return propertyName + ".DeviceInterface." + deviceInterface + ".Slot2." + slot2;
            }
        }

        /// <summary>
        /// Keyed by the item's xsi:type. Inner keys are the communication property names asked for
        /// by CreateProjectItems, optionally suffixed with the dynamic names of the mapping class.
        /// Values are the K attributes of P nodes in the old file. A device type missing here gets
        /// only default values.
        /// </summary>
        private readonly Dictionary<string, Mapping> m_Mapping = new Dictionary<string, Mapping>
        {
            {
                "BDSDevice", new MappingCOM800(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "BDS_ID_IM0_DATA_OrderNumber"},
                        {"SerialNumber", "BDS_ID_IM0_DATA_SerialNumber"},
                        {"PlantIdentifier", "BDS_ID_IM1_DATA_IM1_DATA_TAG_FUNKTION"},
                        {"LocationIdentifier", "BDS_ID_IM1_DATA_IM1_DATA_TAG_LOCATION"},
                        {"Slot1", "Slot1_PluggedModule"},
                        {"Profibus.Address", "SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS"},
                        {"Tcp.IpAddress.DeviceInterface.0", "IPAddress"},
                        {"Tcp.IpAddress.DeviceInterface.2", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR"},
                        {"Tcp.Gateway.DeviceInterface.0", "Gateway"},
                        {"Tcp.Gateway.DeviceInterface.2", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_GATEWAY_IPV4_ADDR"},
                        {"Tcp.SubnetMask.DeviceInterface.0", "SubnetMask"},
                        {"Tcp.SubnetMask.DeviceInterface.2", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_SUBNET_IPV4_ADDR"},
                        {"Tcp.MacAddress.DeviceInterface.0", "MACAddress"},
                        {"Tcp.MacAddress.DeviceInterface.2", "SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_MAC_ADDRESS_1_MAC_ADDR"},
                    })
            },
            {
                "PAC3100Device", new Mapping(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "OrderNumber"},
                        {"SerialNumber", "SerialNumber"},
                        {"PlantIdentifier", "PlantIdentifier"},
                        {"LocationIdentifier", "LocationIdentifier"},
                        {"Rs485.Address", "RS485_Address"},
                        {"Rs485.BaudRate", "RS485_BaudRate"},
                        {"Rs485.Bits", "RS485_BitSettings"},
                        {"Rs485.Protocol", "RS485_Protocol"},
                    })
            },
            {
                "PAC3120Device", new Mapping(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "OrderNumber"},
                        {"SerialNumber", "SerialNumber"},
                        {"PlantIdentifier", "PlantIdentifier"},
                        {"LocationIdentifier", "LocationIdentifier"},
                        {"Rs485.Address", "RS485_Address"},
                        {"Rs485.BaudRate", "RS485_BaudRate"},
                        {"Rs485.Bits", "RS485_BitSettings"},
                        {"Rs485.Protocol", "RS485_Protocol"},
                    })
            },
            {
                "PAC3200Device", new MappingPAC3200(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "OrderNumber"},
                        {"SerialNumber", "SerialNumber"},
                        {"PlantIdentifier", "PlantIdentifier"},
                        {"LocationIdentifier", "LocationIdentifier"},
                        {"Slot1", "Slot1_PluggedModule"},
                        {"Profibus.Address", "Slot1_PROFIBUSAddress"},
                        {"Rs485.Address", "Slot1_PacRS485_Address"},
                        {"Rs485.BaudRate", "Slot1_PacRS485_BaudRate"},
                        {"Rs485.Bits", "Slot1_PacRS485_BitSettings"},
                        {"Rs485.Protocol", "Slot1_PacRS485_Protocol"},
                        {"Tcp.IpAddress.DeviceInterface.0", "IPAddress"},
                        {"Tcp.IpAddress.DeviceInterface.2", "Slot1_PROFINET_IPAddress"},
                        {"Tcp.Gateway.DeviceInterface.0", "Gateway"},
                        {"Tcp.Gateway.DeviceInterface.2", "Slot1_PROFINET_Gateway"},
                        {"Tcp.SubnetMask.DeviceInterface.0", "SubnetMask"},
                        {"Tcp.SubnetMask.DeviceInterface.2", "Slot1_PROFINET_Subnet"},
                        {"Tcp.MacAddress.DeviceInterface.0", "MACAddress"},
                        {"Tcp.MacAddress.DeviceInterface.2", "Slot1_PROFINET_MACAddress_1"},
                    })
            },
            {
                "PAC4200Device", new MappingPAC4200(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "OrderNumber"},
                        {"SerialNumber", "SerialNumber"},
                        {"PlantIdentifier", "PlantIdentifier"},
                        {"LocationIdentifier", "LocationIdentifier"},
                        {"Slot1", "Slot1_PluggedModule"},
                        {"Slot2", "Slot2_PluggedModule"},
                        {"Profibus.Address.Slot1.2", "Slot1_PROFIBUSAddress"},
                        {"Profibus.Address.Slot2.2", "Slot2_PROFIBUSAddress"},
                        {"Rs485.Address.Slot1.1", "Slot1_PacRS485_Address"},
                        {"Rs485.Address.Slot2.1", "Slot2_PacRS485_Address"},
                        {"Rs485.BaudRate.Slot1.1", "Slot1_PacRS485_BaudRate"},
                        {"Rs485.BaudRate.Slot2.1", "Slot2_PacRS485_BaudRate"},
                        {"Rs485.Bits.Slot1.1", "Slot1_PacRS485_BitSettings"},
                        {"Rs485.Bits.Slot2.1", "Slot2_PacRS485_BitSettings"},
                        {"Rs485.Protocol.Slot1.1", "Slot1_PacRS485_Protocol"},
                        {"Rs485.Protocol.Slot2.1", "Slot2_PacRS485_Protocol"},
                        {"Tcp.IpAddress.DeviceInterface.0", "IPAddress"},
                        {"Tcp.IpAddress.DeviceInterface.2.Slot1.4", "Slot1_PROFINET_IPAddress"},
                        {"Tcp.IpAddress.DeviceInterface.2.Slot2.4", "Slot2_PROFINET_IPAddress"},
                        {"Tcp.Gateway.DeviceInterface.0", "Gateway"},
                        {"Tcp.Gateway.DeviceInterface.2.Slot1.4", "Slot1_PROFINET_Gateway"},
                        {"Tcp.Gateway.DeviceInterface.2.Slot2.4", "Slot2_PROFINET_Gateway"},
                        {"Tcp.SubnetMask.DeviceInterface.0", "SubnetMask"},
                        {"Tcp.SubnetMask.DeviceInterface.2.Slot1.4", "Slot1_PROFINET_Subnet"},
                        {"Tcp.SubnetMask.DeviceInterface.2.Slot2.4", "Slot2_PROFINET_Subnet"},
                        {"Tcp.MacAddress.DeviceInterface.0", "MACAddress"},
                        {"Tcp.MacAddress.DeviceInterface.2.Slot1.4", "Slot1_PROFINET_MACAddress_1"},
                        {"Tcp.MacAddress.DeviceInterface.2.Slot2.4", "Slot2_PROFINET_MACAddress_1"},
                    })
            },
            {
                "MCCBDevice", new Mapping(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "IDENT_BREAKER_IM0_DATA_ORIG_OrderNumber"},
                        {"SerialNumber", "IDENT_BREAKER_IM0_DATA_ORIG_SerialNumber"},
                        {"PlantIdentifier", "IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_FUNKTION"},
                        {"LocationIdentifier", "IDENT_BREAKER_IM1_DATA_IM1_DATA_TAG_LOCATION"},
                        {"Rs485.Address", "ModbusAddress"},
                    })
            },
            {
                "Sentron3VLDevice", new Mapping(
                    new Dictionary<string, string>
                    {
                        {"Profibus.Address", "ProfibusAddress"},
                        {"Rs485.Address", "ModbusAddress"},
                        {"Rs485.BaudRate", "CommunicationBaudRate"},
                        {"Rs485.Bits", "CommunicationBitSettings"},
                        {"Rs485.Protocol", "CommunicationProtocol"},
                    })
            },
            {
                "Sentron3WLDevice", new Mapping(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "EnvCatalogTripUnit"},
                        {"SerialNumber", "EnvIdentTripUnit"},
                        {"PlantIdentifier", "EnvEquipID"},
                        {"Profibus.Address", "ProfibusAddress"},
                        {"Rs485.Address", "ModbusAddress"},
                        {"Rs485.BaudRate", "CommunicationBaudRate"},
                        {"Rs485.Bits", "CommunicationBitSettings"},
                        {"Rs485.Protocol", "CommunicationProtocol"},
                    })
            },
            {
                "TDDevice", new Mapping(
                    new Dictionary<string, string>
                    {
                        {"OrderNumber", "TD_IM0_DATA_OrderNumber"},
                        {"SerialNumber", "TD_IM0_DATA_SerialNumber"},
                    })
            }
        };

        /// <summary>
        /// Nothing here catches exceptions, so a failure at any step reaches the caller as an
        /// exception and no result object is made; a returned result always reports success with
        /// the new file name.
        /// </summary>
        internal override ProjectConverterResult Do(String fileName)
        {
            // The loaded document is the only input every later step reads; it is not modified by
            // the conversion.
            XDocument document = LoadSplSafe(fileName);
            // The output sits beside the input with the .splx extension. If that name is taken, a
            // counter is appended, for example "plant.splx", then "plant_1.splx", "plant_2.splx".
            String responseFileName = Path.Combine(Path.GetDirectoryName(fileName) ?? ".", Path.GetFileNameWithoutExtension(fileName) + ".splx");
            // Starts at 1, so the first fallback name ends in "_1".
            var fileCounter = 1;
            // Each pass rebuilds the name from the original file name rather than from the last
            // candidate, so suffixes never pile up, as in "plant_1_2".
            while (File.Exists(responseFileName))
            {
                responseFileName = Path.Combine(Path.GetDirectoryName(fileName) ?? ".", $"{Path.GetFileNameWithoutExtension(fileName)}_{fileCounter++}.splx");
            }
            // The whole package is built in memory first, so a failure during conversion leaves
            // neither a partial .splx nor a backup behind.
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Do disposes the package before it returns, and that writes all parts into
                // memoryStream. Only after that call is the stream a complete package ready to
                // copy.
                Do(document, memoryStream);
                // CreateNew throws if the file appeared since the existence check, rather than
                // overwriting it.
                using (FileStream fileStream = new FileStream(responseFileName, FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    // The backup is made only after conversion succeeded and the target file could
                    // be created.
                    BackupFile(fileName, ProjectHandler.ReleaseVersion.V31, false);
                    // Package writing leaves the stream at its end; rewind before copying.
                    memoryStream.Position = 0;
                    memoryStream.CopyTo(fileStream);
                }
            }

            return new ProjectConverterResult(true, responseFileName, null);
        }

        /// <summary>
        /// Builds the package on any writable stream. The stream holds a complete package only once
        /// the Package is disposed at the end of the using block below.
        /// </summary>
        internal void Do(XDocument document, Stream stream)
        {
            // All parts are created on this package. The relation steps must run after
            // CreateProjectItems because they look up the Properties parts it writes.
            using (Package package = Package.Open(stream, FileMode.CreateNew, FileAccess.ReadWrite))
            {
                // The format version written is that of V32, whatever version the source was.
                CreateVersion(ProjectHandler.ReleaseVersion.V32, package);
                // Writes Project.xml plus a package-level relationship to the project's Properties
                // part; that part itself comes from CreateProjectItems in a later step.
                CreateProject(document, package);
                // Index.xml lists the project and every item whose ID is not the empty GUID.
                CreateIndex(document, package);
                // Writes a CommunicationParameter part and a Properties part for each Parameters
                // node. Every relation step below looks up these Properties parts, so moving them
                // earlier makes GetPart fail.
                CreateProjectItems(document, package);
                // TestData parts go into the same per-item folders but are not linked by any of
                // the relation steps.
                CreateTestData(document, package);
                // Parent and child links between item Properties parts.
                CreateParentChildrenRelations(document, package);
                // Links from devices to the gateway item they are reached through.
                CreateGatewayParentChildrenRelations(document, package);
                // Links between COM800 items and the MCCB devices mapped to them.
                CreateCOM800MappingRelations(document, package);
            }
        }

        /// <summary>
        /// Writes Version.xml, which holds only the package format version of the given release.
        /// </summary>
        private static void CreateVersion(ProjectHandler.ReleaseVersion releaseVersion, Package package)
        {
            XDocument version = new XDocument();
            // The Format element gets the release's format version, written through ToString(2).
            version.Add(new XElement("Version",
                    new XAttribute("version", "1.0"),
                    new XElement("Format", releaseVersion.GetProjectFormatVersion().ToString(2))));
            // The part URI is fixed, so a second call on the same package fails, because
            // CreatePart rejects a URI that already exists.
            WriteToPart(version, package.CreatePart(new Uri("/Version.xml", UriKind.Relative), "application/xml"));
        }

        private static void CreateProject(XDocument document, Package package)
        {
            XDocument project = new XDocument();
            // Missing root attributes fall back to "" for CommServerProgId and "false" for
            // IsStep7Project. ReportProperty elements are gathered from anywhere in the document,
            // in document order.
            project.Add(new XElement("Project",
                    new XAttribute("version", "1.0"),
                    new XElement("CommServerProgId", document.Element("Project").GetAttributeValue("CommServerProgId", "")),
                    new XElement("IsStep7Project", document.Element("Project").GetAttributeValue("IsStep7Project", "false")),
                    new XElement("ReportProperties", document.Descendants("ReportProperty").Select(CreateReportProperty))));
            // The relationship points at the Properties part for the fixed project id.
            // CreateProjectItems writes that part from a Parameters node whose parent has no ID.
            WriteToPart(project, package.CreatePart(new Uri("/Project.xml", UriKind.Relative), "application/xml"));
            package.CreateRelationship(GetProjectItemUri(GetProjectId(), "Properties"), TargetMode.Internal, "http://powerconfig.de/package/2013/relationships/ProjectProperties");
        }

        /// <summary>
        /// Rebuilds one ReportProperty with lower-case attribute names. Optional pieces evaluate to
        /// null when their source is absent, and LINQ to XML ignores null content, so they are
        /// simply left out of the element.
        /// </summary>
        private static XElement CreateReportProperty(XElement reportPropertyNode)
        {
            // The Font branch also reads the FontColor sibling, so a property with Font needs
            // FontColor next to it. Example: Size with Width 120 and Height 40 becomes a Size
            // element with width="120" and height="40".
            return new XElement("ReportProperty",
                new XAttribute("type", reportPropertyNode.GetAttributeValue("{http://www.w3.org/2001/XMLSchema-instance}type", "")),
                new XAttribute("id", reportPropertyNode.GetAttributeValue("ID", "")),
                new XAttribute("placement", reportPropertyNode.GetAttributeValue("Placement", "")),
                new XAttribute("visible", reportPropertyNode.GetAttributeValue("Visible", "")),
                reportPropertyNode.Attribute("Format") != null
                    ? new XAttribute("format", reportPropertyNode.GetAttributeValue("Format", ""))
                    : null,
                reportPropertyNode.Element("Font") != null
                    ? new XElement("Font",
                        new XAttribute("name", reportPropertyNode.GetElement("Font").GetAttributeValue("Name", "")),
                        new XAttribute("size", reportPropertyNode.GetElement("Font").GetAttributeValue("Size", "")),
                        new XAttribute("style", reportPropertyNode.GetElement("Font").GetAttributeValue("Style", "")),
                        new XAttribute("color", reportPropertyNode.GetElement("FontColor").GetValue()))
                    : null,
                reportPropertyNode.Element("Image") != null ? new XElement("Image", reportPropertyNode.GetElement("Image").GetValue().Trim()) : null,
                reportPropertyNode.Element("Size") != null
                    ? new XElement("Size",
                        new XAttribute("width", reportPropertyNode.GetElement("Size").GetElement("Width").GetValue()),
                        new XAttribute("height", reportPropertyNode.GetElement("Size").GetElement("Height").GetValue()))
                    : null);
        }

        /// <summary>
        /// The project itself is always the first entry, with the fixed project id and type 1.
        /// Items with an empty GUID are left out; an item whose ID is missing or not a GUID makes
        /// Guid.Parse throw.
        /// </summary>
        private static void CreateIndex(XDocument document, Package package)
        {
            // Each entry is an H element with id, name and typeId. The typeId comes from
            // GetStorageId, the same number CreateProjectItems writes into the item's Properties
            // part.
            XDocument index = new XDocument();
            // The project name comes from MasterData Parameters, and each item's name from its own
            // Parameters. //Item also finds nested items, so the index is flat.
            index.Add(new XElement("Index",
                new XAttribute("version", "1.0"),
                new XElement("H",
                    new XAttribute("id", GetProjectId().ToString()),
                    new XAttribute("name", document.XPathSelectElement("/Project/MasterData/Parameters/P[@K='Name']").GetAttributeValue("C", "")),
                    new XAttribute("typeId", "1")),
                    document.XPathSelectElements("//Item")
                        .Where(x => !Guid.Parse(x.GetAttributeValue("ID", "")).Equals(Guid.Empty))
                        .Select(x => new XElement("H",
                            new XAttribute("id", x.GetAttributeValue("ID", "")),
                            new XAttribute("name", x.XPathSelectElement("./Parameters/P[@K='Name']").GetAttributeValue("C", "")),
                            new XAttribute("typeId", GetStorageId(x))))));
            WriteToPart(index, package.CreatePart(new Uri("/Index.xml", UriKind.Relative), "application/xml"));
        }

        /// <summary>
        /// Writes two parts for each Parameters node. The node's parent supplies the id, the
        /// xsi:type that selects the mapping, and the typeId.
        /// </summary>
        private void CreateProjectItems(XDocument document, Package package)
        {
            // Every Parameters node with at least one P child becomes a project item. A node whose
            // parent has no ID is written under the fixed project id, which is how the master data
            // of the project gets its parts.
            foreach (XElement parametersNode in document.XPathSelectElements("//Parameters[./P]"))
            {
                // This id is used when the parent has no ID attribute.
                Guid id = GetProjectId();
                String itemId = parametersNode.Parent.GetAttributeValue("ID", "");
                // A non-empty ID must be a GUID, or Guid.Parse throws and the whole conversion
                // stops.
                if (itemId.IsNotNullOrEmpty())
                {
                    id = Guid.Parse(itemId);
                }
                XDocument communicationParameter = new XDocument();
                // TpfDeviceReference, DeviceInterface and PCInterface are read directly rather
                // than through the mapping. The four text identifiers are wrapped in CDATA after
                // ToNotNull, so a null result is written as an empty CDATA section.
                communicationParameter.Add(new XElement("CommunicationParameters",
                    new XAttribute("version", "1.0"),
                    new XElement("TpfDeviceReference", parametersNode.XPathSelectElement("./P[@K='TpfDeviceReference']").GetAttributeValue("C", "")),
                    new XElement("OrderNumber", new XCData(GetCommunicationParameter(parametersNode, "OrderNumber", "").ToNotNull())),
                    new XElement("SerialNumber", new XCData(GetCommunicationParameter(parametersNode, "SerialNumber", "").ToNotNull())),
                    new XElement("PlantIdentifier", new XCData(GetCommunicationParameter(parametersNode, "PlantIdentifier", "").ToNotNull())),
                    new XElement("LocationIdentifier", new XCData(GetCommunicationParameter(parametersNode, "LocationIdentifier", "").ToNotNull())),
                    new XElement("Slot1", GetCommunicationParameter(parametersNode, "Slot1", "0")),
                    new XElement("Slot2", GetCommunicationParameter(parametersNode, "Slot2", "0")),
                    new XElement("DeviceInterface", parametersNode.XPathSelectElement("./P[@K='DeviceInterface']").GetAttributeValue("C", 0)),
                    new XElement("PCInterface", parametersNode.XPathSelectElement("./P[@K='PCInterface']").GetAttributeValue("C", "")),
                    new XElement("Profibus", new XElement("Address", GetCommunicationParameter(parametersNode, "Profibus.Address", "0"))),
                    new XElement("Rs485",
                        new XElement("Address", GetCommunicationParameter(parametersNode, "Rs485.Address", "0")),
                        new XElement("BaudRate", GetCommunicationParameter(parametersNode, "Rs485.BaudRate", "0")),
                        new XElement("Bits", GetCommunicationParameter(parametersNode, "Rs485.Bits", "0")),
                        new XElement("Protocol", GetCommunicationParameter(parametersNode, "Rs485.Protocol", "0"))),
                    new XElement("Tcp",
                        new XElement("IpAddress", GetCommunicationParameter(parametersNode, "Tcp.IpAddress", "0.0.0.0")),
                        new XElement("Gateway", GetCommunicationParameter(parametersNode, "Tcp.Gateway", "0.0.0.0")),
                        new XElement("SubnetMask", GetCommunicationParameter(parametersNode, "Tcp.SubnetMask", "0.0.0.0")),
                        new XElement("MacAddress", GetCommunicationParameter(parametersNode, "Tcp.MacAddress", ""))))
                );
                // Two Parameters nodes that resolve to the same id, such as two whose parents have
                // no ID, produce the same part URI, and CreatePart throws on the second one.
                WriteToPart(communicationParameter, package.CreatePart(GetProjectItemUri(id, "CommunicationParameter"), "application/xml"));

                XDocument properties = new XDocument();
                // Resolves to "1" for the project's master data, because its parent has no
                // xsi:type.
                String projectItemStorageId = GetStorageId(parametersNode.Parent);
                // "File" entries are not carried over as properties. A missing V attribute
                // defaults the visibility to "Visible".
                List<XElement> propertyNodes = parametersNode.Elements("P")
                    .Where(x => x.GetAttributeValue("K", "") != "File")
                    .Select(x => new XElement("Property", new XAttribute("n", x.GetAttributeValue("K", "")), new XAttribute("pb", x.GetAttributeValue("V", "Visible")), new XCData(x.GetAttributeValue("C", "").ToNotNull()))).ToList();
                // Type 8 is MCCBDevice; its items get an extra empty MLFB property.
                if (projectItemStorageId == "8")
                {
                    propertyNodes.Add(new XElement("Property", new XAttribute("n", "MLFB"), new XAttribute("pb", "Visible"), new XCData("")));
                }

                // Each remaining P node is copied as a Property: n from K, pb from V, and C as
                // CDATA. The typeId ties the part to the index entry.
                properties.Add(new XElement("ProjectItem",
                        new XAttribute("typeId", projectItemStorageId),
                        new XAttribute("version", "1.0"),
                        new XElement("Properties", propertyNodes)));
                WriteToPart(properties, package.CreatePart(GetProjectItemUri(id, "Properties"), "application/xml"));
            }
        }

        /// <summary>
        /// The mapping is chosen by the xsi:type of the element owning the Parameters node.
        /// </summary>
        private String GetCommunicationParameter(XElement parametersNode, String propertyName, String defaultValue = "")
        {
            // For the master data node the parent has no xsi:type, so no mapping is found and
            // every communication value takes its default.
            String type = parametersNode.Parent.GetAttributeValue("{http://www.w3.org/2001/XMLSchema-instance}type", "");
            if (m_Mapping.TryGetValue(type, out Mapping mapping))
            {
                // Example: for a PAC3100Device, "Rs485.Protocol" is read from the P node with K
                // "RS485_Protocol".
                return mapping.Get(parametersNode, propertyName, defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// Writes one TestData part for each TestData element, combining its max-OID entries and
        /// its device records.
        /// </summary>
        private void CreateTestData(XDocument document, Package package)
        {
            // Each TestData node is written under its parent's ID, which must be a valid GUID or
            // Guid.Parse throws.
            IEnumerable<XElement> testDatas = document.XPathSelectElements("//TestData");
            foreach (XElement testData in testDatas)
            {
                // Two TestData elements under the same parent produce the same part URI, and
                // CreatePart then throws.
                Guid id = Guid.Parse(testData.Parent.GetAttributeValue("ID", ""));
                XDocument testDataNew = new XDocument();
                // MaxOid collects every OIDContainerData descendant; the Device elements follow it
                // as siblings inside Root.
                testDataNew.Add(new XElement("TestData",
                    new XAttribute("version", "1.0"),
                    new XElement("Root",
                        new XElement("MaxOid", CreateTestDataMaxOidContainerNodes(testData.Descendants("OIDContainerData"))),
                        CreateTestDataDevice(testData.Descendants("TestDataDevice")))));
                WriteToPart(testDataNew, package.CreatePart(GetProjectItemUri(id, "TestData"), "application/xml"));
            }
        }

        /// <summary>
        /// Each entry becomes an E element with the MaxOid text as an attribute and the TdIm0 text
        /// as CDATA.
        /// </summary>
        private static IEnumerable<XElement> CreateTestDataMaxOidContainerNodes(IEnumerable<XElement> oidContainerData)
        {
            foreach (XElement oidContainerDatum in oidContainerData)
            {
                // Element returns null for a missing child, and reading .Value on it throws
                // NullReferenceException, so TdIm0 and MaxOid are both required.
                string tdIm0 = oidContainerDatum.Element("TdIm0").Value;
                string maxOid = oidContainerDatum.Element("MaxOid").Value;
                yield return new XElement("E", new XAttribute("maxoid", maxOid), new XCData(tdIm0));
            }
        }

        /// <summary>
        /// Produces one Device per TestDataDevice in document order, built lazily while the
        /// enclosing element consumes the sequence.
        /// </summary>
        private IEnumerable<XElement> CreateTestDataDevice(IEnumerable<XElement> testDataDevices)
        {
            foreach (XElement testDataDevice in testDataDevices)
            {
                // IM0 and Serial are base64 strings. Properties come from MasterData descendants,
                // and the Report elements from TestDataReport descendants follow as siblings.
                XElement device = new XElement("Device",
                    new XElement("IM0", CreateTestDataIm0(testDataDevice.Element("TDIm0"))),
                    new XElement("Serial", CreateTestDataSerial(testDataDevice.Element("SerialNumber"))),
                    new XElement("Properties", CreateTestDataProperties(testDataDevice.Descendants("MasterData"))),
                    CreateTestDataReports(testDataDevice.Descendants("TestDataReport")));
                yield return device;
            }
        }

        /// <summary>
        /// Field order and byte order are fixed. Most 16-bit fields use BitConverter, which follows
        /// machine byte order (little-endian on the usual platforms). FirmwareRevision and
        /// IMVersion go through BigEndianConverter. Order and serial strings are appended as raw
        /// ASCII without length or padding.
        /// </summary>
        private string CreateTestDataIm0(XElement im0)
        {
            // The fixed fields take 18 bytes. With a 20-character order number and a 16-character
            // serial, the block is 2+20+16+2+4+2+2+2+2+2 = 54 bytes before base64 encoding.
            return Convert.ToBase64String(
                BitConverter.GetBytes(im0.Element("ManufacturerId").GetValue<UInt16>())
                    .Concat(Encoding.ASCII.GetBytes(im0.Element("OrderNumber").GetValue()))
                    .Concat(Encoding.ASCII.GetBytes(im0.Element("SerialNumber").GetValue()))
                    .Concat(BitConverter.GetBytes(im0.Element("HardwareRevision").GetValue<UInt16>()))
                    .Concat(BigEndianConverter.GetBytes(im0.Element("FirmwareRevision").GetValue<UInt32>()))
                    .Concat(BitConverter.GetBytes(im0.Element("RevisionCounter").GetValue<UInt16>()))
                    .Concat(BitConverter.GetBytes(im0.Element("ProfileIdentifier").GetValue<UInt16>()))
                    .Concat(BitConverter.GetBytes(im0.Element("ProfileSpecificType").GetValue<UInt16>()))
                    .Concat(BigEndianConverter.GetBytes(im0.Element("IMVersion").GetValue<UInt16>()))
                    .Concat(BitConverter.GetBytes(im0.Element("IMSupportedData").GetValue<UInt16>())).ToArray());
        }

        /// <summary>
        /// Packs the unsignedByte children, in order, into one base64 string. For example, the
        /// values 1, 2 and 3 give "AQID".
        /// </summary>
        private static string CreateTestDataSerial(XElement serialNumber)
        {
            // Initial capacity only; the serial may have any number of bytes.
            List<Byte> bytes = new List<byte>(16);
            foreach (XElement entry in serialNumber.Elements("unsignedByte"))
            {
                bytes.Add(entry.GetValue<Byte>());
            }
            return Convert.ToBase64String(bytes.ToArray());
        }

        /// <summary>
        /// Each MasterData descendant becomes a Property named by K with C as CDATA; "" is passed
        /// as the default for both.
        /// </summary>
        private IEnumerable<XElement> CreateTestDataProperties(IEnumerable<XElement> masterData)
        {
            foreach (XElement masterDatum in masterData)
            {
                yield return new XElement("Property", new XAttribute("n", masterDatum.GetAttributeValue("K", "")), new XCData(masterDatum.GetAttributeValue("C", "")));
            }
        }

        /// <summary>
        /// For each report: collects every serialized parameter as base64 register data, marks
        /// those also found in the shown list as visible, then adds the report's results.
        /// </summary>
        private IEnumerable<XElement> CreateTestDataReports(IEnumerable<XElement> testDataReports)
        {
            foreach (XElement testDataReport in testDataReports)
            {
                // Keyed by data point id. A duplicate id in the serialized parameter list makes
                // Add throw.
                Dictionary<int, Tuple<string, bool>> reportValues = new Dictionary<int, Tuple<string, bool>>();
                foreach (XElement parameter in testDataReport.GetElement("Parameters").GetElement("ParameterListForSerialization").Descendants("Parameter"))
                {
                    Int32 dataPointId = parameter.GetElement("DataPointId").GetValue<Int32>();
                    // The registers are the unsignedShort children of ModbusData, kept in document
                    // order.
                    UInt16[] data = parameter.GetElement("ModbusData").GetElements("unsignedShort").Select(x => x.GetValue<UInt16>()).ToArray();
                    // Two bytes for each 16-bit register, so the block length is always even.
                    byte[] memoryBlock = new byte[data.Length * 2];
                    // Each register is copied in BitConverter byte order. Register 0x1234 becomes
                    // bytes 34 12 on a little-endian machine.
                    for (int i = 0; i < data.Length; i++)
                    {
                        // Example: the registers 0x0001 and 0xABCD give the bytes 01 00 CD AB on a
                        // little-endian machine, which encode as "AQDNqw==".
                        byte[] valueBytes = BitConverter.GetBytes(data[i]);
                        memoryBlock[i * 2] = valueBytes[0];
                        memoryBlock[i * 2 + 1] = valueBytes[1];
                    }
                    string base64MemoryBlock = Convert.ToBase64String(memoryBlock);
                    // Every entry starts hidden (false); only the shown list below can turn it on.
                    reportValues.Add(dataPointId, Tuple.Create(base64MemoryBlock, false));
                }
                // Shown parameters mark existing entries as visible. An id not present in the
                // serialized list throws KeyNotFoundException.
                foreach (XElement parameter in testDataReport.GetElement("Parameters").GetElement("ShownParameterListForSerialization").Descendants("Parameter"))
                {
                    Int32 dataPointId = parameter.GetElement("DataPointId").GetValue<Int32>();
                    // Only the flag changes, and the data is kept, so an id listed twice in the
                    // shown list does no harm.
                    reportValues[dataPointId] = Tuple.Create(reportValues[dataPointId].Item1, true);
                }
                // Each P holds sId as the data point id, v as the visibility written as "true" or
                // "false", and the base64 data as text. The Result elements follow Parameters
                // inside the report.
                yield return new XElement("Report",
                    new XElement("Name", testDataReport.GetElement("Name").GetValue()),
                    new XElement("Parameters", reportValues.Select(x => new XElement("P",
                        new XAttribute("sId", x.Key),
                        new XAttribute("v", x.Value.Item2),
                        x.Value.Item1))),
                    testDataReport.GetElement("TestDataResults").GetElements("TestDataResult").Select(x => CreateTestDataResult(x)));
            }
        }

        /// <summary>
        /// Maps one TestDataResult to a Result element; its TestLog children become properties
        /// built from K and C.
        /// </summary>
        private static XElement CreateTestDataResult(XElement testDataResult)
        {
            // Type, Result, Time and OID are copied as text, with Time written unchanged into
            // dateTime.
            return new XElement("Result",
                new XAttribute("type", testDataResult.GetElement("Type").GetValue()),
                new XAttribute("result", testDataResult.GetElement("Result").GetValue()),
                new XAttribute("dateTime", testDataResult.GetElement("Time").GetValue()),
                new XAttribute("oid", testDataResult.GetElement("OID").GetValue()),
                new XElement("Properties", testDataResult.GetElements("TestLog").Select(x => new XElement("Property", new XAttribute("n", x.GetAttributeValue("K", "")), new XCData(x.GetAttributeValue("C", ""))))));
        }

        /// <summary>
        /// Only items that got a Properties part are linked. Top-level items get the project's
        /// Properties part as parent, and that part must exist or GetPart throws. Links are written
        /// in both directions.
        /// </summary>
        private static void CreateParentChildrenRelations(XDocument document, Package package)
        {
            // Descendants finds items at any depth, and each is linked only to its direct parent.
            foreach (XElement item in document.Descendants("Item"))
            {
                // Every Item needs a GUID ID here, including one with the empty GUID that the
                // index leaves out.
                Uri target = GetProjectItemUri(Guid.Parse(item.GetAttributeValue("ID", "")), "Properties");
                // An Item whose Parameters had no P child got no Properties part, and it is
                // skipped.
                if (package.PartExists(target))
                {
                    PackagePart targetPart = package.GetPart(target);
                    Guid parentId = GetProjectId();
                    // Only an Item directly inside another Item counts as nested. An Item under
                    // any other element is attached to the project.
                    if (item.Parent.Name == "Item")
                    {

                        // The parent item's ID must parse as well, and its Properties part must
                        // exist for the GetPart call below.
                        parentId = Guid.Parse(item.Parent.GetAttributeValue("ID", ""));
                    }
                    Uri hostUri = GetProjectItemUri(parentId, "Properties");
                    // Parent goes from child to host, and the matching Children link goes from
                    // host to child.
                    targetPart.CreateRelationship(hostUri, TargetMode.Internal, "http://powerconfig.de/package/2013/relationships/Parent");
                    package.GetPart(hostUri).CreateRelationship(target, TargetMode.Internal, "http://powerconfig.de/package/2013/relationships/Children");
                }
            }
        }

        /// <summary>
        /// Which parameter holds the gateway id depends on PCInterface. A missing or unparsable id
        /// leaves Guid.Empty and no link is made.
        /// </summary>
        private static void CreateGatewayParentChildrenRelations(XDocument document, Package package)
        {
            foreach (XElement item in document.Descendants("Item"))
            {
                Guid gatewayId = Guid.Empty;
                // PCInterface is read from the item's own Parameters. Any value other than the
                // three handled below leaves gatewayId empty, so no link is made.
                String pcInterface = item.XPathSelectElement("./Parameters/P[@K='PCInterface']").GetAttributeValue("C", "");
                if (pcInterface == "OverGateway")
                {
                    Guid.TryParse(item.XPathSelectElement("./Parameters/P[@K='SerialGateway']").GetAttributeValue("C", ""), out gatewayId);
                }
                else if (pcInterface == "OverBDS")
                {
                    Guid.TryParse(item.XPathSelectElement("./Parameters/P[@K='OverBDS']").GetAttributeValue("C", ""), out gatewayId);
                }
                else if (pcInterface == "OverTD")
                {
                    Guid.TryParse(item.XPathSelectElement("./Parameters/P[@K='OverTD']").GetAttributeValue("C", ""), out gatewayId);
                }
                if (!gatewayId.Equals(Guid.Empty))
                {
                    // The item's own ID must be a GUID here, or Guid.Parse throws.
                    Uri source = GetProjectItemUri(Guid.Parse(item.GetAttributeValue("ID", "")), "Properties");
                    // An item without a Properties part gets no gateway link, even when its
                    // gateway id is set.
                    if (package.PartExists(source))
                    {
                        PackagePart sourcePart = package.GetPart(source);
                        // The gateway's Properties part must exist, or GetPart throws.
                        Uri target = GetProjectItemUri(gatewayId, "Properties");
                        // GatewayParent goes from device to gateway, and GatewayChildren goes back
                        // from gateway to device.
                        sourcePart.CreateRelationship(target, TargetMode.Internal, "http://powerconfig.de/package/2013/relationships/GatewayParent");
                        package.GetPart(target).CreateRelationship(source, TargetMode.Internal, "http://powerconfig.de/package/2013/relationships/GatewayChildren");
                    }
                }
            }
        }

        /// <summary>
        /// Links a BDS item to each MCCB device named by an MCCBToBDSMapElement beneath it.
        /// </summary>
        private static void CreateCOM800MappingRelations(XDocument document, Package package)
        {
            foreach (XElement mapping in document.Descendants("MCCBToBDSMapElement"))
            {
                // The mapping element sits two levels below the BDS item. Both parts must exist,
                // or GetPart throws.
                Uri source = GetProjectItemUri(mapping.Parent.Parent.GetAttributeValue("ID", default(Guid)), "Properties");
                PackagePart sourcePart = package.GetPart(source);

                // MCCBDeviceId is read as a GUID and names the mapped MCCB item.
                Uri target = GetProjectItemUri(mapping.GetElement("MCCBDeviceId").GetValue<Guid>(), "Properties");
                PackagePart targetPart = package.GetPart(target);

                // The same relationship type is written in both directions.
                targetPart.CreateRelationship(source, TargetMode.Internal, "http://powerconfig.de/package/2013/relationships/MappingCOM800");
                sourcePart.CreateRelationship(target, TargetMode.Internal, "http://powerconfig.de/package/2013/relationships/MappingCOM800");
            }
        }

        /// <summary>
        /// Fixed id for the project node, used both in the index and as the implicit parent of
        /// top-level items.
        /// </summary>
        private static Guid GetProjectId()
        {
            // Parsed on every call but always the same value, so the project's parts and every
            // link to them use one id.
            return Guid.Parse("20a96e58-8623-402d-8c5b-7b5df8ba5488");
        }

        private static Uri GetProjectItemUri(Guid id, String name)
        {
            // The GUID uses its default lower-case hyphenated form, for example
            // "/ProjectItems/20a96e58-8623-402d-8c5b-7b5df8ba5488/Properties.xml" for the project.
            return new Uri("/ProjectItems/" + id + "/" + name + ".xml", UriKind.Relative);
        }

        /// <summary>
        /// The numeric ids are the typeId values in the new format. An empty xsi:type means the
        /// project itself, and unknown types map to "0". Changing these breaks files written
        /// earlier.
        /// </summary>
        private static String GetStorageId(XElement item)
        {
            // Example: a PAC4200Device item gets "5", and a Folder gets "2".
            switch (item.GetAttributeValue("{http://www.w3.org/2001/XMLSchema-instance}type", ""))
            {
                case "":
                    return "1";
                case "Folder":
                    return "2";
                case "PAC3100Device":
                    return "3";
                case "PAC3200Device":
                    return "4";
                case "PAC4200Device":
                    return "5";
                case "Sentron3WLDevice":
                    return "6";
                case "Sentron3VLDevice":
                    return "7";
                case "MCCBDevice":
                    return "8";
                case "BDSDevice":
                    return "10";
                case "TDDevice":
                    return "11";
                case "PAC3120Device":
                    return "12";
            }
            return "0";
        }

        /// <summary>
        /// Serializes one document into one package part as indented UTF-8 XML.
        /// </summary>
        private static void WriteToPart(XDocument document, PackagePart part)
        {
            // part.GetStream() is owned by the writer and closed along with it.
            using (XmlTextWriter xmlWriter = new XmlTextWriter(part.GetStream(), Encoding.UTF8))
            {
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 2;
                document.WriteTo(xmlWriter);
                // Flushing first makes the stream Position count every byte written, so the
                // SetLength below keeps all of the new content.
                xmlWriter.Flush();
                // Truncates to what was written, so any stale bytes left in the part stream past
                // the new content are removed.
                xmlWriter.BaseStream.SetLength(xmlWriter.BaseStream.Position);
            }
        }
    }
}
