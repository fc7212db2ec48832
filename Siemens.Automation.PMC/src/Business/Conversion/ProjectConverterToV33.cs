/*
 * Upgrades a packaged project from V32 to V33 inside the package file itself, after an overwriting
 * backup of the V32 file. The format version is updated first, and then per-device data is copied
 * or filled in. Properties XML entries are selected by predicates on their typeId attribute, and
 * each match's id is used to edit the communication parameters XML for the same device.
 */
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV33 : ProjectConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V32, overwrite: true);

            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);

                return new ProjectConverterResult(true, fileName, null);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V33);

            UpdateFirmware(package);
            UpdateTcpProtocolNotPAC3200(package);
            UpdateTcpProtocolPAC3200(package);
            UpdateVariantPAC3100(package);
        }

        /// <summary>
        /// Properties are opened only for reading. When a device has a Firmware property, its text
        /// is copied into a new Firmware element placed right after TpfDeviceReference in that
        /// device's communication parameters.
        /// </summary>
        private void UpdateFirmware(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => true, (id, propertiesXml) =>
            {
                XElement firmwareNode = propertiesXml.XPathSelectElement("//Property[@n='Firmware']");
                if (firmwareNode != null)
                {
                    ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
                    {
                        communicationParameterXml.Element("CommunicationParameters").Element("TpfDeviceReference").AddAfterSelf(new XElement("Firmware", firmwareNode.Value));
                    });
                }
            });
        }

        /// <summary>
        /// When DeviceInterface is "2", the protocol comes from Slot1_PROFINET_Protocol, and for
        /// any other value it comes from Protocol. Without a DeviceInterface property, "0" is
        /// written.
        /// </summary>
        private void UpdateTcpProtocolPAC3200(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => x.Attribute("typeId").Value == "4", (id, propertiesXml) =>
            {
                string protocolValue = "0";
                XElement deviceInterfaceNode = propertiesXml.XPathSelectElement("//Property[@n='DeviceInterface']");
                if (deviceInterfaceNode != null)
                {
                    if (deviceInterfaceNode.Value == "2")
                    {
                            protocolValue = propertiesXml.XPathSelectElement("//Property[@n='Slot1_PROFINET_Protocol']").Value;
                    }
                    else
                    {
                        protocolValue = propertiesXml.XPathSelectElement("//Property[@n='Protocol']").Value;
                    }
                }

                ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
                {
                    XElement modbusElement = communicationParameterXml.Element("CommunicationParameters");
                    if (modbusElement != null)
                    {
                        modbusElement = modbusElement.Element("Tcp");
                        if (modbusElement != null)
                        {
                            // The Protocol element is added only when both CommunicationParameters
                            // and Tcp exist. Devices without a Tcp section are left unchanged.
                            modbusElement.Add(new XElement("Protocol", protocolValue));
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Covers every entry whose typeId is not "4", the complement of the method above, so each
        /// entry gets a Protocol element from exactly one of the two. Here the value is always "0".
        /// </summary>
        private void UpdateTcpProtocolNotPAC3200(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, x => x.Attribute("typeId").Value != "4", (id, propertiesXml) =>
            {
                ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
                {
                    XElement modbusElement = communicationParameterXml.Element("CommunicationParameters");
                    if (modbusElement != null)
                    {
                        modbusElement = modbusElement.Element("Tcp");
                        if(modbusElement!=null)
                        {
                            modbusElement.Add(new XElement("Protocol", "0"));
                        }
                    }
                });
            });
        }

        private void UpdateVariantPAC3100(Package package)
        {
            // This is the only step here that opens properties in write mode, because it changes
            // the Variant property itself. Entries whose typeId is "3" and that have a Variant get
            // the fixed value.
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "3", (id, propertiesXml) =>
            {
                XElement variantNode = propertiesXml.Descendants("Property").FirstOrDefault(x => x.Attribute("n").Value == "Variant");
                if (variantNode != null)
                {
                    variantNode.Value = "7KM3133-0BA00-3AA0";
                }
            });
        }
    }
}
