/*
 * Converts a project package from the V35 format to V36 in place. Do(string) backs up the file,
 * opens it as a read-write System.IO.Packaging package and hands it to Do(Package), which runs the
 * steps in a fixed sequence: stamp the new format version, rename an Efb property, copy two
 * properties into communication parameters, rename reset-event-log properties, replace PAC1500
 * order numbers and insert a GatewayPort element. Each step filters devices by their typeId
 * attribute and edits their Properties.xml or CommunicationParameter.xml parts, either through
 * ConversionHelper or through the local helper that loads both parts together. The open package is
 * the only state the steps share.
 */
using System;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper;
using Siemens.Automation.PMC.Utils;
using System.Globalization;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Conversion
{
    /// <summary>
    /// Upgrades a project from V35 to V36. The order below matters: the environment mappings read
    /// properties and write communication parameters, and the gateway step adds an element that
    /// must not already exist.
    /// </summary>
    internal class ProjectConverterToV36 : ProjectConverter
    {
        /// <summary>
        /// Compared with each device's typeId, after Int16 parsing, in both ApplyMapping calls.
        /// </summary>
        private const int Sentron3WLStorageId = 6;

        internal override ProjectConverterResult Do(string fileName)
        {
            // The backup is taken before the package is opened for writing, so it holds the file
            // as it was before any step ran.
            BackupFile(fileName, ProjectHandler.ReleaseVersion.V35, true);
            // Disposing the package at the end of the using block flushes the edited parts back to
            // the file.
            using (Package package = Package.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            {
                // Any exception from a step leaves this method before the result is built, so a
                // returned result always reports success.
                Do(package);
                return new ProjectConverterResult(true, fileName, null);
            }
        }

        internal void Do(Package package)
        {
            // The version is stamped first; every later step edits device parts only.
            UpdateProjectFormatVersion(package, ProjectHandler.ReleaseVersion.V36);
            // This step and ConvertResetEventLog3VA both touch typeId "8" devices but different
            // properties, so their relative order does not change the outcome.
            ConvertEFBToxFB(package);
            // Mapping of Environment Variables
            ApplyMapping(package, Sentron3WLStorageId, "EnvCatalogBreaker", "OrderNumber");
            // Example: a device with typeId 6 whose Properties.xml has Property n='SerialNumber'
            // gets that value written into its first EnvIdentCircuitBreaker element.
            ApplyMapping(package, Sentron3WLStorageId, "EnvIdentCircuitBreaker", "SerialNumber");

            ConvertResetEventLogCOMx00(package);
            ConvertResetEventLog3VA(package);
            //PAC1500 new ordernumber
            ConvertOrdernNumberPAC1500(package);
            ConvertGatewayPort(package);
        }

        /// <summary>
        /// Copies the named property into every element of the given name, but only when both
        /// exist; otherwise the device is left as it is.
        /// </summary>
        private void ApplyMapping(Package package, int storageId, string propertyName, string communicationParameterName)
        {
            // Properties.xml is opened in Read mode because only CommunicationParameter.xml
            // changes here. A typeId that is not an integer within Int16 range makes
            // Convert.ToInt16 throw.
            OnCommunicationParameterXmlFromPropertiesXml(package, Mode.Read, Mode.Write,
                x => Convert.ToInt16(x.Attribute("typeId").Value) == storageId,
                (id, propertiesXml, communicationParametersXml) =>
                {
                    // XPath "//" with XPathSelectElement returns the first matching element at any
                    // depth, so only that element is updated when several share the name.
                    var envCatalogBreaker = communicationParametersXml.XPathSelectElement($"//{communicationParameterName}");
                    var property = propertiesXml.XPathSelectElement($"//Property[@n='{propertyName}']");

                    if (envCatalogBreaker != null && property != null)
                    {
                        // SetValue with a string replaces the element's whole content with the
                        // property text.
                        envCatalogBreaker.SetValue(property.Value);
                    }
                });
        }

        void ConvertGatewayPort(Package package)
        {
            //ETU
            //add GatewayPort(=502, 17002 or 17003)
            ConversionHelper.OnPropertiesXml(package, Mode.Read,
                x => Convert.ToInt16(x.Attribute("typeId").Value) == 5,
                (id, propertiesXml) =>
                {
                    // The device id from the properties pass selects which
                    // CommunicationParameter.xml is opened and rewritten.
                    ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id,
                        communicationParameterXml =>
                        {
                            // For typeId 5 the port depends on the slot: Slot1 set gives 17002,
                            // otherwise Slot2 set gives 17003, otherwise 502. Slot1 wins if both
                            // are "1".
                            int gatewayPort = 502;

                            // CommunicationParameters, its Slot1 and Slot2 children, and
                            // Tcp/Gateway must all exist, or the chained Element calls throw a
                            // NullReferenceException.
                            var comParamXmlCommunicationParameters = communicationParameterXml.Element("CommunicationParameters");
                            if (comParamXmlCommunicationParameters.Element("Slot1").Value == "1")
                            {
                                // Example: Slot1 "1" and Slot2 "1" gives 17002; Slot1 "0" and
                                // Slot2 "1" gives 17003; both "0" gives 502.
                                gatewayPort = 17002;
                            }
                            else if(comParamXmlCommunicationParameters.Element("Slot2").Value == "1")
                            {
                                gatewayPort = 17003;
                            }
                            
                            // Adds GatewayPort directly after Gateway; running the step twice
                            // would add a second element.
                            comParamXmlCommunicationParameters.Element("Tcp").Element("Gateway").AddAfterSelf(new XElement("GatewayPort", gatewayPort.ToString(CultureInfo.InvariantCulture)));
                        });
                });

            //rest
            //add GatewayPort(=502)
            ConversionHelper.OnPropertiesXml(package, Mode.Read,
                x => !(Convert.ToInt16(x.Attribute("typeId").Value) == 5),
                (id, propertiesXml) =>
                {
                    // The two filters are complements, so each device that either pass visits gets
                    // exactly one GatewayPort per run.
                    ConversionHelper.OnCommunicationParameterXml(package, Mode.Write, id,
                        communicationParameterXml =>
                        {
                            var gatewayPort = 502;
                            // InvariantCulture keeps the port text independent of the machine's
                            // regional settings.
                            communicationParameterXml.Element("CommunicationParameters").Element("Tcp").Element("Gateway").AddAfterSelf(new XElement("GatewayPort", gatewayPort.ToString(CultureInfo.InvariantCulture)));
                        });
                });
        }

        void ConvertEFBToxFB(Package package)
        {
            // The filter compares the typeId text exactly, so only the literal string "8" matches.
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "8",
                (id, propertiesXml) =>
                {
                    // Only the first Configuration/Efb property is replaced; a device without one
                    // is left as it is.
                    XElement efbElement = propertiesXml.XPathSelectElement("//Property[@n='Configuration/Efb']");
                    if (efbElement != null)
                    {
                        // The renamed element keeps the pb attribute and the content as CDATA, and
                        // goes in right after the old one to keep document order.
                        XElement newxFBElement = new XElement("Property", new XAttribute("n", "Configuration/xfb"), new XAttribute("pb", efbElement.Attribute("pb").Value),
                            new XCData(efbElement.Value));
                        // The efbElement.Value used above is read before Remove, so the content is
                        // captured before the old element leaves the tree. The old element must
                        // have a pb attribute, or building the new one throws.
                        efbElement.AddAfterSelf(newxFBElement);
                        efbElement.Remove();
                    }
                });
        }

        private void ConvertResetEventLogCOMx00(Package package)
        {
            // These two device types use the unsuffixed property names.
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "9" || x.Attribute("typeId").Value == "10",
                (id, propertiesXml) =>
                {
                    ConvertResetEventLog(propertiesXml);
                });
        }

        private void ConvertResetEventLog3VA(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "8",
                (id, propertiesXml) =>
                {
                    // Example: RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_Link becomes
                    // RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_TRANSPARENT_ENTRY_Link.
                    ConvertResetEventLog(propertiesXml, "_Link");
                });
        }

        private void ConvertOrdernNumberPAC1500(Package package)
        {
            ConversionHelper.OnPropertiesXml(package, Mode.Write, x => x.Attribute("typeId").Value == "17",
                (id, propertiesXml) =>
                {
                    // Order numbers that are not listed fall back to 5I7A, the same value as
                    // 7KT1540. A missing OrderNumber property makes this throw.
                    string newOrderNumber = "5I7A";
                    // Only the first OrderNumber property in the document is read and rewritten.
                    XElement orderNumberElement = propertiesXml.XPathSelectElement("//Property[@n='OrderNumber']");
                    switch (orderNumberElement.Value)
                    {
                        case "7KT1530":
                            // Example: 7KT1530 is rewritten to 7G7A.
                            newOrderNumber = "7G7A";
                            break;
                        case "7KT1531":
                            newOrderNumber = "7H7A";
                            break;
                        case "7KT1533":
                            newOrderNumber = "7H8A";
                            break;
                        case "7KT1540":
                            newOrderNumber = "5I7A";
                            break;
                        case "7KT1542":
                            newOrderNumber = "5I8A";
                            break;
                        case "7KT1543":
                            newOrderNumber = "7I7A";
                            break;
                        case "7KT1545":
                            newOrderNumber = "7I8A";
                            break;
                        case "7KT1546":
                            newOrderNumber = "1I7A";
                            break;
                        case "7KT1548":
                            newOrderNumber = "1I8A";
                            break;
                    }
                    // The old order number is overwritten unconditionally, including when it
                    // already has the new form, since such a value also falls to the default.
                    orderNumberElement.Value = newOrderNumber;
                });
        }

        /// <summary>
        /// Renames the six reset-event-log properties to their ENTRY_TRANSPARENT names. The suffix
        /// is added to both old and new names, e.g. "_Link" for typeId 8. Each property that is
        /// missing is skipped.
        /// </summary>
        private static void ConvertResetEventLog(XDocument propertiesXml, string suffix = "")
        {
            // The match on @n is an exact string comparison, so a name already carrying
            // ENTRY_TRANSPARENT is not found again by the later lookups, and HMI_POPUP does not
            // match HMI_POPUP_PRIORITY.
            var propertyElement = propertiesXml.XPathSelectElement("//Property[@n='RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_SELECTOR_ID" + suffix + "']");
            if (propertyElement != null)
            {
                // Only the first element with each old name is renamed.
                propertyElement.Attribute("n").Value = "RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_TRANSPARENT_SELECTOR_ID" + suffix;
            }

            propertyElement = propertiesXml.XPathSelectElement("//Property[@n='RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY" + suffix + "']");
            if (propertyElement != null)
            {
                propertyElement.Attribute("n").Value = "RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_TRANSPARENT_ENTRY" + suffix;
            }

            propertyElement = propertiesXml.XPathSelectElement("//Property[@n='RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_VALENCY" + suffix + "']");
            if (propertyElement != null)
            {
                propertyElement.Attribute("n").Value = "RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_TRANSPARENT_VALENCY" + suffix;
            }

            propertyElement = propertiesXml.XPathSelectElement("//Property[@n='RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_HMI_POPUP" + suffix + "']");
            if (propertyElement != null)
            {
                propertyElement.Attribute("n").Value = "RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_TRANSPARENT_HMI_POPUP" + suffix;
            }

            propertyElement = propertiesXml.XPathSelectElement("//Property[@n='RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_HMI_POPUP_PRIORITY" + suffix + "']");
            if (propertyElement != null)
            {
                propertyElement.Attribute("n").Value = "RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_TRANSPARENT_HMI_POPUP_PRIORITY" + suffix;
            }

            propertyElement = propertiesXml.XPathSelectElement("//Property[@n='RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_RESERVED" + suffix + "']");
            if (propertyElement != null)
            {
                propertyElement.Attribute("n").Value = "RESET_EVENTLOG_EVENTPARAM_BDS_EVENT_PARAM_ENTRY_TRANSPARENT_RESERVED" + suffix;
            }
        }

        /// <summary>
        /// Reads Index.xml, then for each matching device opens its Properties.xml and
        /// CommunicationParameter.xml together so the action can move values between them. Each
        /// part is rewritten only in Write mode; both parts must exist, or GetPart throws.
        /// </summary>
        private static void OnCommunicationParameterXmlFromPropertiesXml(Package package, Mode propertiesMode, Mode comParamMode, Func<XElement, bool> handleFilter,
           Action<string, XDocument, XDocument> action)
        {
            // The Index.xml stream stays open for the whole loop; the device query below filters
            // the document already loaded from it.
            using (var indexXmlStream = package.GetPart(new Uri("/Index.xml", UriKind.Relative)).GetStream())
            {
                // Where is deferred, so handleFilter runs for each H element as the foreach
                // reaches it, and an exception there stops the loop part way.
                var allDevices = XML.LoadValidXmlFromStream(indexXmlStream).Descendants("H").Where<XElement>(handleFilter);

                foreach (var device in allDevices)
                {
                    var deviceId = device.Attribute("id").Value;

                    // Example: device id "12" maps to /ProjectItems/12/Properties.xml and
                    // /ProjectItems/12/CommunicationParameter.xml.
                    var propertiesXmlUri = new Uri($"/ProjectItems/{deviceId}/Properties.xml", UriKind.Relative);
                    var propertiesXmlPart = package.GetPart(propertiesXmlUri);
                    var communicationParameterXmlUri = new Uri($"/ProjectItems/{deviceId}/CommunicationParameter.xml", UriKind.Relative);
                    var communicationParameterXmlPart = package.GetPart(communicationParameterXmlUri);


                    // Both streams are open before either document is loaded, and the action sees
                    // both documents before anything is saved.
                    using (var propertiesXmlStream = propertiesXmlPart.GetStream())
                    {
                        using (var communicationParameterXmlStream = communicationParameterXmlPart.GetStream())
                        {
                            var propertiesXml = XML.LoadValidXmlFromStream(propertiesXmlStream);
                            var communicationParametersXml = XML.LoadValidXmlFromStream(communicationParameterXmlStream);
                            // The action edits the documents in memory only; nothing reaches the
                            // package until the Save calls below.
                            action(deviceId, propertiesXml, communicationParametersXml);

                            if (comParamMode == Mode.Write)
                            {
                                // The stream is truncated before saving so a shorter document
                                // leaves no trailing old bytes.
                                communicationParameterXmlStream.SetLength(0);
                                // Position is reset after SetLength(0) so Save writes from the
                                // start of the emptied stream.
                                communicationParameterXmlStream.Position = 0;
                                communicationParametersXml.Save(communicationParameterXmlStream);
                            }

                            if (propertiesMode == Mode.Write)
                            {
                                // In Read mode this block is skipped and the part's bytes stay as
                                // they were.
                                propertiesXmlStream.SetLength(0);
                                propertiesXmlStream.Position = 0;
                                propertiesXml.Save(propertiesXmlStream);
                            }
                        }
                    }
                }
            }
        }
    }
}
