/*
 * Upgrades a project package to format V34 by rewriting each project item's properties XML and its
 * communication parameters XML in place. Do stamps the new format version and then runs the update
 * steps in a fixed order. Each step walks the items through ConversionHelper.OnPropertiesXml and,
 * for each item id, edits that item's communication parameters through
 * OnCommunicationParameterXml. The early steps copy, rename or replace elements (FirmwareCom,
 * HostAddress, ModbusAddress). UpdateMappingCommunication then turns stored numeric codes for
 * serial settings into text or baud values, and UpdateTD500 runs last so its fixed values win for
 * typeId 11.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;

namespace Siemens.Automation.PMC.Business.Conversion
{
    class ProjectConverterToV34 : ProjectConverter
    {
        /// <summary>
        /// Each entry holds, in order: a comma-separated list of typeIds it applies to, an XPath
        /// into the communication parameters XML (empty means skip that document), an XPath into
        /// the properties XML, and a map from stored code to new value. For example, a typeId 13
        /// item whose RS485_BaudRate property holds "2" ends up with "9600". Entries run in list
        /// order, and a value with no key in the map is left unchanged.
        /// </summary>
        readonly List<Tuple<String, String, string, Dictionary<String, String>>> m_MappingCommunication = new List<Tuple<String, String, String, Dictionary<String, String>>>()
            {
                new Tuple<String, String, String, Dictionary<String, String>>("3,4,5,6,7,11", "//Rs485/Bits", "//Property[@n='RS485_BitSettings']", new Dictionary<string, string>{ { "0", "8N2" }, { "1", "8E1" }, { "2", "8O1" }, { "3", "8N1" } }),
                new Tuple<String, String, String, Dictionary<String, String>>("4,5",          "",           "//Property[@n='Slot1_PacRS485_BitSettings' or @n='Slot2_PacRS485_BitSettings']", new Dictionary<string, string>{ { "0", "8N2" }, { "1", "8E1" }, { "2", "8O1" }, { "3", "8N1" } }),
                new Tuple<String, String, String, Dictionary<String, String>>("6,7",          "",           "//Property[@n='CommunicationBitSettings']", new Dictionary<string, string>{ { "0", "8N2" }, { "1", "8E1" }, { "2", "8O1" } }),
                new Tuple<String, String, String, Dictionary<String, String>>("11",           "",           "//Property[@n='RS485Interface/BitSettings']", new Dictionary<string, string>{ { "1", "8E1" } }),
                new Tuple<String, String, String, Dictionary<String, String>>("13",           "//Rs485/Bits",             "//Property[@n='RS485_BitSettings' or @n='RS232_BitSettings']", new Dictionary<string, string>{ { "0", "8N1" }, { "1", "8O1" }, { "2", "8E1" } }),

                new Tuple<String, String, String, Dictionary<String, String>>("4,5", "//Rs485/BaudRate", "//Property[@n='RS485_BaudRate' or @n='RS232_BaudRate' or @n='Slot1_PacRS485_BaudRate' or @n='Slot2_PacRS485_BaudRate']", new Dictionary<string, string>{ { "0", "4800" }, { "1", "9600" }, { "2", "19200" }, { "3", "38400" } }),
                new Tuple<String, String, String, Dictionary<String, String>>("6,7", "//Rs485/BaudRate", "//Property[@n='RS485_BaudRate' or @n='RS232_BaudRate' or @n='Slot1_PacRS485_BaudRate' or @n='Slot2_PacRS485_BaudRate']", new Dictionary<string, string>{ { "0", "1200" }, { "1", "2400" }, { "2", "4800" }, { "3", "9600" }, { "4", "19200" } }),
                new Tuple<String, String, String, Dictionary<String, String>>("13", "//Rs485/BaudRate",               "//Property[@n='RS485_BaudRate' or @n='RS232_BaudRate']", new Dictionary<string, string>{ { "0", "2400" }, { "1", "4800" }, { "2", "9600" }, { "3", "19200" }, { "4", "38400" } }),
                new Tuple<String, String, String, Dictionary<String, String>>("13", "//Rs485/Protocol",               "//Property[@n='RS485_Protocol' or @n='RS232_Protocol']", new Dictionary<string, string>{ { "0", "0" }, { "1", "4" }, { "2", "5" } })
            };

        internal override ProjectConverterResult Do(String fileName)
        {
            // Called before the package is opened read-write, so the file is still closed while it
            // is backed up.
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V33, true);

            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                // The result is built inside the using block, so the package is disposed, and its
                // changes written, before the caller receives it.
                return new ProjectConverterResult(true, fileName);
            }
        }

        internal void Do(Package package)
        {
            // The format version is written first, independent of the update steps that follow.
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V34);

            UpdateFirmwareCom(package);
            UpdateHostAddress(package);
            UpdateModbusAddress(package);

            // Runs after the rename steps above, and its Item2 paths reach only Rs485 elements,
            // which those steps leave alone apart from removing Rs485/Address.
            UpdateMappingCommunication(package);
            // Must stay after UpdateMappingCommunication: typeId 11 also matches the first mapping
            // row for //Rs485/Bits, and this step overwrites BaudRate and Bits with fixed values
            // afterwards.
            UpdateTD500(package);
        }

        private void UpdateFirmwareCom(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => true, (id, propertiesXml) =>
            {
                var firmwareNode = propertiesXml.XPathSelectElement("//Property[@n='FirmwareCom']");
                // Items without a FirmwareCom property keep their communication parameters
                // untouched.
                if (firmwareNode == null)
                {
                    return;
                }

                ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id
                    , communicationParameterXml =>
                    {
                        // The copied value goes directly after the existing Firmware element, so
                        // element order in the communication parameters stays predictable.
                        communicationParameterXml.XPathSelectElement("CommunicationParameters/Firmware")
                            .AddAfterSelf(new XElement("FirmwareCom", firmwareNode.Value));
                    });
            });
        }

        private void UpdateHostAddress(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => true, (id, propertiesXml) =>
            {
                ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id
                    , communicationParameterXml =>
                    {
                        var ipAddress = communicationParameterXml.XPathSelectElement("/CommunicationParameters/Tcp/IpAddress");
                        // HostAddress is inserted before IpAddress is removed: AddAfterSelf needs
                        // the node to still have a parent, and this keeps the new element in the
                        // old position.
                        ipAddress.AddAfterSelf(new XElement("HostAddress", ipAddress.Value));

                        ipAddress.Remove();
                    });
            });
        }

        private void UpdateModbusAddress(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => true, (id, propertiesXml) =>
            {
                ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id
                    , communicationParameterXml =>
                    {
                        var pcInterface = communicationParameterXml.XPathSelectElement("/CommunicationParameters/PCInterface");
                        var address = communicationParameterXml.XPathSelectElement("/CommunicationParameters/Rs485/Address");
                        // The old Rs485/Address value is the default, kept for any device type the
                        // switch does not override.
                        var addressValue = address.GetValue();

                        var deviceType = propertiesXml.XPathSelectElement("/ProjectItem/Properties/Property[@n='DeviceType']");
                        // A missing DeviceType property becomes an empty string, which matches no
                        // case, so the old address is kept.
                        switch (deviceType != null ? deviceType.Value : "")
                        {
                            case "3VA2":
                                // For this device type the address is replaced only when
                                // PCInterface is "OverTD"; any other interface keeps the old Rs485
                                // address.
                                if (pcInterface.Value != "OverTD")
                                {
                                    break;
                                }

                                addressValue = "11";
                                break;
                            case "COM100":
                            case "COM800":
                                addressValue = "2" + "4" + "7";
                                break;
                            case "TD500":
                                addressValue = "10";
                                break;
                        }

                        // ModbusAddress is placed after PCInterface before Rs485/Address is
                        // removed, so the value has been read and stored first.
                        pcInterface.AddAfterSelf(new XElement("ModbusAddress", addressValue));
                        address.Remove();
                    });
            });
        }

        private void UpdateMappingCommunication(Package package)
        {
            foreach (var mappingTmp in m_MappingCommunication)
            {
                // Each lambda below captures this local, so it sees the entry of the current pass.
                var param = mappingTmp;
                // For example, "4,5" becomes the set {"4", "5"}, matched against each item's
                // typeId attribute as a string.
                var typeIds = mappingTmp.Item1.Split(',').ToHashSet();
                // Opened in write mode because the properties XML itself may be rewritten here,
                // not only the communication parameters.
                ConversionHelper.OnPropertiesXml(package, Mode.Write, x => typeIds.Contains(x.Attribute("typeId").Value), (id, propertiesXml) =>
                {
                    if (!String.IsNullOrEmpty(param.Item3))
                    {
                        foreach (var elemOfPropertiesXml in propertiesXml.XPathSelectElements(param.Item3))
                        {
                            // Only values that are keys in the map are rewritten, so a value
                            // already translated, such as "8E1", is left as it is.
                            if (param.Item4.ContainsKey(elemOfPropertiesXml.Value))
                            {
                                elemOfPropertiesXml.SetValue(param.Item4[elemOfPropertiesXml.Value]);
                            }
                        }
                    }

                    // Rows with an empty Item2 change only the properties XML.
                    if (!String.IsNullOrEmpty(param.Item2))
                    {
                        ConversionHelper.OnCommunicationParameterXml(package, Mode.Write,id, communicationParameterXml =>
                        {
                            var value = communicationParameterXml.XPathSelectElement(param.Item2);
                            if (param.Item4.ContainsKey(value.Value))
                            {
                                value.SetValue(param.Item4[value.Value]);
                            }
                        });
                    }
                });
            }
        }
        private void UpdateTD500(Package package)
        {
            // Applies only to items whose typeId is "11".
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => x.Attribute("typeId").Value == "11", (id, propertiesXml) =>
            {
                ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
                {
                    communicationParameterXml.XPathSelectElement("/CommunicationParameters/Rs485/BaudRate").Value = "38400";
                    communicationParameterXml.XPathSelectElement("/CommunicationParameters/Rs485/Bits").Value = "8E1";
                });
            });
        }
    }
}
