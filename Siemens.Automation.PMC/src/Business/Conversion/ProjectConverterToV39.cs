using System;
using System.Globalization;
using System.IO.Packaging;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Conversion
{
    class ProjectConverterToV39 : ProjectConverter
    {
        internal override ProjectConverterResult Do(String fileName)
        {
            // Called before the package is opened read-write, so the file is still closed while it
            // is backed up.
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V38, true);

            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                Do(package);
                return new ProjectConverterResult(true, fileName);
            }
        }

        internal void Do(Package package)
        {
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V39);

            UpdateSercuritySettings(package);

            //Convert communication port number from properties to CommunicationParameters.xml
            ConvertCommPortFromProperties(package);

            Convert3WLETU776G(package);
        }

        private void UpdateSercuritySettings(Package package)
        {
            // Only items whose typeId equals the storage id of TypeId.PAC2200 are changed.
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => (x.Attribute("typeId").Value == TypeId.PAC2200.ToStorageId().ToString()), (id, propertiesXml) =>
            {
                XElement passwordProtectionNode = propertiesXml.XPathSelectElement("//Property[@n='PasswordProtection']");
                if (passwordProtectionNode == null)
                {
                    return;
                }
                
                // Both new properties copy the pb attribute and the value, stored as CDATA, of
                // PasswordProtection, which itself stays in place.
                var displayProtectionNode = new XElement("Property", new XAttribute("n", "DisplayProtection"),
                                                                     new XAttribute("pb", passwordProtectionNode.Attribute("pb").Value),
                                                                     new XCData(passwordProtectionNode.Value));
                // Insertion order gives PasswordProtection, DisplayProtection,
                // CommunicationPassword as consecutive siblings.
                passwordProtectionNode.AddAfterSelf(displayProtectionNode);
                
                var communicationPasswordNode = new XElement("Property", new XAttribute("n", "CommunicationPassword"),
                                                                new XAttribute("pb", passwordProtectionNode.Attribute("pb").Value),
                                                                new XCData(passwordProtectionNode.Value));
                displayProtectionNode.AddAfterSelf(communicationPasswordNode);
            });
        }

        private void ConvertCommPortFromProperties(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Read, 
                                    x => Convert.ToInt16(x.Attribute("typeId").Value) != 0, (id, propertiesXml) =>
            {
                ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id, communicationParameterXml =>
                {
                    const Int32 DEFAULT_COMMUNICATION_PORT_NUMBER = 502;
                    // This default is written for any item that has neither a Port property nor a
                    // user port selection of "2".
                    var port = DEFAULT_COMMUNICATION_PORT_NUMBER.ToString(CultureInfo.InvariantCulture);

                    XElement commPortElement = propertiesXml.XPathSelectElement("//Property[@n='Port']");
                    if(commPortElement != null)
                    {
                        // A Port property, when present, takes priority over the older
                        // UseAnUserPortNumber pair.
                        port = commPortElement.Value;
                    }
                    else
                    {
                        //It is for the first try, the port key was different (PAC_4200 project)
                        //<Property n="UseAnUserPortNumber" pb="0">2</Property>
                        //<Property n="UserPortNumber" pb="1">9501</Property>
                        XElement useAnUserPortNumberElement = propertiesXml.XPathSelectElement("//Property[@n='UseAnUserPortNumber']");
                        if (useAnUserPortNumberElement != null)
                        {
                            XElement userPortNumberElement = propertiesXml.XPathSelectElement("//Property[@n='UserPortNumber']");
                            // Following the sample above, a selection of "2" with UserPortNumber
                            // 9501 gives Port "9501"; any other selection keeps the default.
                            port = (useAnUserPortNumberElement.Value == "2") ? userPortNumberElement.Value : port;
                        }
                    }

                    // Expects Tcp/HostAddress to exist, which the V34 converter creates from
                    // IpAddress; the new Port is placed directly after it.
                    communicationParameterXml.Element("CommunicationParameters").Element("Tcp").Element("HostAddress").AddAfterSelf(
                                                                    new XElement("Port", port.ToString(CultureInfo.InvariantCulture)));
                });
            });
        }

        private void Convert3WLETU776G(Package package)
        {
            // Only items whose typeId equals the storage id of TypeId.Sentron3WL are changed.
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x =>
                                                                        x.Attribute("typeId").Value == TypeId.Sentron3WL.ToStorageId().ToString(),
                                                                        (id, propertiesXml) =>
                                                            {
                XElement etuSelection = propertiesXml.XPathSelectElement("//Property[@n='ETU']");

                // Items without an ETU property, or with any selection other than "7", are left
                // unchanged.
                if ((etuSelection == null) ||
                    (etuSelection.Value.ToString() != "7"))
                {
                    return;
                }
                
                //<Property n="ETU" pb="0">7</Property>
                //but used value was from point below

                XElement etuFirmwareNew = propertiesXml.XPathSelectElement("//Property[@n='EnvHardSoftTripUnit_ETU776']");
                XElement etuFirmwarePac3200Old = propertiesXml.XPathSelectElement("//Property[@n='EnvHardSoftTripUnit']");

                if (etuFirmwareNew != null && !String.IsNullOrEmpty(etuFirmwareNew.Value))
                {
                    //The PAC3200 used the old etu value before V36. In the future the new key will be used.
                    if (etuFirmwarePac3200Old != null)
                    {
                        etuFirmwarePac3200Old.SetValue(etuFirmwareNew.Value);
                    }

                    //The new ETU 776G version 1.0.5 is used and from ETU 776G folder
                    if (new Version(etuFirmwareNew.Value.ToString()).CompareTo(new Version("1.0.5.0")) >= 0)
                    {
                        etuSelection.SetValue(100);
                    }
                }
                //ETU776G Version 1.0.4 was used and the ETU folder for ETU_776 was used.
                //The field with the new key was not filled.
                else if (etuFirmwarePac3200Old != null && new Version(etuFirmwarePac3200Old.Value.ToString()).CompareTo(new Version("1.0.5.0")) >= 0)
                {
                    //The new ETU 776G version 1.0.5 is used and from ETU 776G folder
                    etuSelection.SetValue(100);
                }
            });
        }
    }
}
