/*
 * Upgrades a project package to format version V315. After stamping the new version, it rewrites
 * the stored properties of three device families, picked by their typeId attribute through
 * ConversionHelper.OnPropertiesXml in write mode. The file-path overload backs the file up under
 * V314, opens the package read-write and runs the same package overload that
 * IProjectPackageConverter.Convert uses. Each step edits only the properties it finds, so items
 * lacking them pass through unchanged.
 */
using System;
using System.IO.Packaging;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;

namespace Siemens.Automation.PMC.Business.Conversion
{
    internal class ProjectConverterToV315 : ProjectConverter, IProjectPackageConverter
    {
        internal override ProjectConverterResult Do(string fileName)
        {
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V314, true);
            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName, null);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V315);
            ConvertFirmwareFromProperties(package);
            HandleLEDColor(package);
            HandleATC6300DefaultPage(package);
        }

        void IProjectPackageConverter.Convert(Package package)
        {
            Do(package);
        }

        /// <summary>
        /// ConvertBack only restores the V314 version stamp; the firmware, LED and default-page
        /// edits made by Convert stay in the package.
        /// </summary>
        void IProjectPackageConverter.ConvertBack(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V314);
        }

        private void ConvertFirmwareFromProperties(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write,
                x=>x.Attribute("typeId").Value == TypeId.Sentron3WL.ToStorageId().ToString(),
                (id, propertiesXml) =>
                {
                    // Only the first matching property is read. A value of exactly "V1.0.1"
                    // becomes "V1.0" and any other existing value becomes "V1.1", so "V2.0" also
                    // ends up as "V1.1".
                    var firmWareElement = propertiesXml.XPathSelectElement("//Property[@n='COM35 firmware version']");
                    if (firmWareElement != null)
                    {
                        if (firmWareElement.Value == "V1.0.1")
                        {
                            firmWareElement.Value = "V1.0";
                        }
                        else
                        {
                            firmWareElement.Value = "V1.1";
                        }
                    }
                });
        }

        private void HandleLEDColor(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write,
                x => x.Attribute("typeId").Value == TypeId.PAC3220.ToStorageId().ToString()
                || x.Attribute("typeId").Value == TypeId.PAC3120.ToStorageId().ToString(),
                (id, propertiesXml) =>
                {
                    // The presence of ColorOnProp is the trigger: when it is found, both it and
                    // ColorOffProp are removed, and an item without ColorOnProp is left as is.
                    if (propertiesXml.XPathSelectElement("//Property[@n='ColorOnProp']") != null)
                    {
                        propertiesXml.XPathSelectElement("//Property[@n='ColorOnProp']").Remove();
                        propertiesXml.XPathSelectElement("//Property[@n='ColorOffProp']").Remove();
                    }
                });
        }

        private void HandleATC6300DefaultPage(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write,
                x => x.Attribute("typeId").Value == TypeId.ATC6300.ToStorageId().ToString(),
                (id, propertiesXml) =>
                {
                    var el = propertiesXml.XPathSelectElement("//Property[@n='DefaultPage']");
                    // Only a value of exactly "23" is changed, to "22"; other values and a missing
                    // property stay as they are.
                    if (el != null && el.Value == "23")
                    {
                        el.Value = "22";
                    }
                });
        }
    }
}
