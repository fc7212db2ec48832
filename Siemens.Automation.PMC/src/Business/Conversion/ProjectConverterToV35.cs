/*
 * Upgrades a project package to format version V35 through a fixed sequence of edits on one open
 * package. The selector and direction steps pick items by their typeId and rewrite their
 * properties XML in write mode. The address and serial steps walk the items' properties in read
 * mode to get each id, then rewrite that item's communication-parameter XML, using DeviceType from
 * the properties where needed. The final step is delegated to MccbToV35CopyEtuTypeHelper, and no
 * ConvertBack exists here.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV35 : ProjectConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V34, true);
            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName, null);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V35);
            UpdateModbusAddress(package);
            ReplaceTcpIpAddressWithHostAddress(package);
            UpdateTD500(package);
            PAC3100ChangeCurrentDirection(package);
            EventsSelectorIDCOMx00(package);
            EventsSelectorID3VA(package);
            MccbToV35CopyEtuTypeHelper.CopyEtuTypeToCommunicationParametersIfNotExists(package);
        }

        /// <summary>
        /// Handles typeId "8" with the SELECTOR_ID_Link suffix, while EventsSelectorIDCOMx00
        /// handles typeIds "9" and "10" with plain SELECTOR_ID and a shorter PARA_ replacement.
        /// </summary>
        private void EventsSelectorID3VA(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "8",
                 (id, propertiesXml) =>
                 {
                     ReplaceSelectorID(propertiesXml, "EVENTPARAM_", "EVENTPARAM_BDS_EVENT_PARAM_", "SELECTOR_ID_Link");
                     ReplaceSelectorID(propertiesXml, "PARA_", "PARA_STLIMITPARAM_LIMIT_", "SELECTOR_ID_Link");
                 });
        }

        private void EventsSelectorIDCOMx00(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "9" || x.Attribute("typeId").Value == "10",
                 (id, propertiesXml) =>
                 {
                     ReplaceSelectorID(propertiesXml, "EVENTPARAM_", "EVENTPARAM_BDS_EVENT_PARAM_", "SELECTOR_ID");
                     ReplaceSelectorID(propertiesXml, "PARA_", "PARA_STLIMITPARAM_", "SELECTOR_ID");
                 });
        }

        /// <summary>
        /// Renames each Property whose n ends in oldName + selecorIdName by inserting a copy right
        /// after it and then removing the original, which keeps document order. The copy takes the
        /// new name, the old pb attribute and the old value as CDATA, and both n and pb must exist.
        /// Example: "A_EVENTPARAM_SELECTOR_ID" becomes "A_EVENTPARAM_BDS_EVENT_PARAM_SELECTOR_ID".
        /// </summary>
        private static void ReplaceSelectorID(XDocument propertiesXml, string oldName, string newName, string selecorIdName)
        {
            var oldElements = propertiesXml.XPathSelectElements("//Property").Where(x => x.Attribute("n").Value.EndsWith(oldName + selecorIdName));
            List<XElement> toDelete = new List<XElement>();
            foreach (var element in oldElements)
            {
                // string.Replace swaps every occurrence of the suffix text in the name, not only
                // the trailing one.
                XElement newSelecorIdElement = new XElement("Property", new XAttribute("n", element.Attribute("n").Value.Replace(oldName + selecorIdName, newName + selecorIdName)),
                    new XAttribute("pb", element.Attribute("pb").Value), new XCData(element.Value));
                element.AddAfterSelf(newSelecorIdElement);
                toDelete.Add(element);
            }
            // Removal waits until the loop ends, so originals are not taken out of the tree while
            // the query over it is still being enumerated.
            foreach (var xElement in toDelete)
            {
                xElement.Remove();
            }
        }

        private void PAC3100ChangeCurrentDirection(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "3",
                 (id, propertiesXml) =>
                 {
                     var property = propertiesXml.XPathSelectElement("//Property[@n='ChangeCurrentDirection']");
                     if (property != null)
                     {
                         // Three zero entries are put in front of the existing list, e.g. "1"
                         // becomes "0,0,0,1".
                         property.Value = "0,0,0," + property.Value;
                     }
                 });
        }

        private void UpdateModbusAddress(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => true,
                (id, propertiesXml) =>
                {
                    ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id,
                        communicationParameterXml =>
                        {
                            var pcInterface = communicationParameterXml.XPathSelectElement("/CommunicationParameters/PCInterface");
                            var ipAddress = communicationParameterXml.XPathSelectElement("/CommunicationParameters/Rs485/Address");
                            if (ipAddress != null)
                            {
                                // The new ModbusAddress starts as the old Rs485/Address value and
                                // is overridden only for the device types in the switch. An item
                                // without a DeviceType property matches no case and keeps its old
                                // address, so an old 5 stays 5, whereas on a type whose case sets
                                // "10" it becomes 10.
                                var value = ipAddress.GetValue();
                                var deviceTypeElement = propertiesXml.XPathSelectElement("/ProjectItem/Properties/Property[@n='DeviceType']");
                                var deviceType = deviceTypeElement != null ? deviceTypeElement.Value : "";
                                switch (deviceType)
                                {
                                    case "3VA2":
                                        // This case overrides only when PCInterface is "OverTD".
                                        // PCInterface must exist whenever Rs485/Address does,
                                        // since it is also the insertion point.
                                        if (pcInterface.Value == "OverTD")
                                        {
                                            value = "11";
                                        }
                                        break;
                                    case "COM800":
                                    case "COM100":
                                        value = "247";
                                        break;
                                    case "TD500":
                                        value = "10";
                                        break;
                                }
                                // Address is deleted after ModbusAddress is inserted, so an
                                // already converted file has no Address and the null check skips
                                // it.
                                pcInterface.AddAfterSelf(new XElement("ModbusAddress", value));
                                ipAddress.Remove();
                            }
                        });
                });
        }

        private void UpdateTD500(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => x.Attribute("typeId").Value == "11",
                (id, propertiesXml) =>
                {
                    ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id,
                        communicationParameterXml =>
                        {
                            // Only items with typeId "11" get this fixed serial setting, and both
                            // BaudRate and Bits must already exist under Rs485.
                            communicationParameterXml.XPathSelectElement("/CommunicationParameters/Rs485/BaudRate").Value = "38400";
                            communicationParameterXml.XPathSelectElement("/CommunicationParameters/Rs485/Bits").Value = "8E1";
                        });
                });
        }

        private void ReplaceTcpIpAddressWithHostAddress(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => true,
                    (id, propertiesXml) =>
                    {
                        ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id,
                            communicationParameterXml =>
                            {
                                var ipAddress = communicationParameterXml.XPathSelectElement("/CommunicationParameters/Tcp/IpAddress");
                                if (ipAddress != null)
                                {
                                    // ReplaceWith keeps the position and text, so
                                    // <IpAddress>x</IpAddress> becomes
                                    // <HostAddress>x</HostAddress>; only the first match is
                                    // handled.
                                    ipAddress.ReplaceWith(new XElement("HostAddress", ipAddress.Value));
                                }
                            });
                    });
        }
    }
}
