/*
 * Upgrades a project package to format V3.14. The file-based Do backs the file up as V3.12 first,
 * then opens the package read-write. It sets the format version and adds firmware data for UDC
 * devices. Convert does the same work without a backup. ConvertBack only sets the version back to
 * V3.12 and leaves the added firmware elements in place. Firmware conversion makes two passes: the
 * first writes a Firmware property into each UDC's properties XML, and the second copies that
 * value into its communication parameters.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV314 : ProjectConverter, IProjectPackageConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V312, true);
            // Disposing the package at the end of the using block writes the changes back to the
            // file.
            using (var package = Package.Open(fileName, FileMode.Open, FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName, null);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V314);
            ConvertFirmwareFromProperties(package);
        }

        void IProjectPackageConverter.Convert(Package package)
        {
            Do(package);
        }

        void IProjectPackageConverter.ConvertBack(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V312); 
        }

        private void ConvertFirmwareFromProperties(Package package)
        {
            // The first pass inserts a Firmware property with value "1.1" right after the
            // Description property and copies its pb attribute. A UDC with no Description property
            // gets no Firmware property.
            ConversionHelper.OnPropertiesXml(
                package,
                Mode.Write,
                x => x.Attribute("typeId").Value == TypeId.UDC.ToStorageId().ToString(),
                (string id, XDocument propertiesXml) =>
                {
                    var descriptionNode = propertiesXml.XPathSelectElement("//Property[@n='Description']");

                    if (descriptionNode != null)
                    {
                        var firmwareNode = new XElement("Property",
                            new XAttribute("n", "Firmware"),
                            new XAttribute("pb", descriptionNode.Attribute("pb").Value),
                            new XCData("1.1"));
                        descriptionNode.AddAfterSelf(firmwareNode);
                    }
                }
            );

            // The second pass reads each UDC's properties and writes into the communication
            // parameter XML that has the same id. If the Firmware property is missing or blank,
            // "1.1" is used.
            ConversionHelper.OnPropertiesXml(
                package,
                Mode.Read,
                x => TypeId.FromStorageId(x.Attribute("typeId").Value) == TypeId.UDC,
                (string id, XDocument propertiesXml) =>
                {
                    ConversionHelper.OnCommunicationParameterXml(
                        package,
                        Mode.Write,
                        id,
                        communicationParameterXml =>
                        {
                            var firmwareNode = propertiesXml.XPathSelectElement("//Property[@n='Firmware']");
                            var tmpFirmware = "1.1"; //Previous UDC Version be default "1.1"
                            if (firmwareNode != null && (firmwareNode.Value.Trim() != string.Empty))
                            {
                                tmpFirmware = firmwareNode.Value;
                            }

                            // The communication parameter XML must contain
                            // CommunicationParameters/TpfDeviceReference. The Firmware element is
                            // inserted directly after TpfDeviceReference.
                            var tpfDeviceReferenceNode = communicationParameterXml.Element("CommunicationParameters").Element("TpfDeviceReference");
                            var firmwareElement = new XElement("Firmware", tmpFirmware.ToString(CultureInfo.InvariantCulture));
                            tpfDeviceReferenceNode.AddAfterSelf(firmwareElement);
                        }
                    );
                }
            );
        }
    }
}
