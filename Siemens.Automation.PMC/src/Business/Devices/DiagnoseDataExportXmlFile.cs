/*
 * Builds a diagnostic log XML document from a DiagnosticData value: a root with a creation
 * timestamp, a Group section of devices with their components, product details, firmware versions
 * and log references, and a Data section holding each chunk base64-encoded. Each call replaces the
 * static document, fills Group from Entities, then fills Data from Data, and sets the declaration
 * before returning the same object the field holds.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Builds the SnGLog XML document: devices and components under Group, base64 chunks under
    /// Data.
    /// </summary>
    internal class DiagnoseDataExportXmlFile
    {
        private static readonly XNamespace xmlns = @"http://www.vendor.example/SnG/2014/SnGLog";
        private static readonly XNamespace xsi = @"http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Static and overwritten on every call, so concurrent exports would share it.
        /// </summary>
        private static XDocument m_XDocument;

        public static XDocument CreateDiagnoseDataExportXmlFile(DiagnosticData diagnoseDataList)
        {
            // Date and Time are formatted separately with the invariant culture; zzz appends the
            // local UTC offset, so a time may read 14:05:09+01:00.
            m_XDocument = new XDocument(new XElement(xmlns + "SnGLog",
                new XAttribute(xsi + "schemaLocation", @"http://www.vendor.example/SnG/2014/SngLog sng-log.xsd"),
                new XAttribute(XNamespace.Xmlns + "xsi", xsi.NamespaceName),
                new XAttribute("xmlns", xmlns.NamespaceName),
                new XAttribute("version", @"1.1"),
                new XElement(xmlns + "Created",
                             new XElement(xmlns + "Date", DateTime.Now.ToString( @"yyyy-MM-dd", CultureInfo.InvariantCulture )),
                             new XElement(xmlns + "Time", DateTime.Now.ToString( @"HH:mm:sszzz", CultureInfo.InvariantCulture ))),
                new XElement(xmlns + "Group"),
                new XElement(xmlns + "Data")));

            // Group is found by local name in the root that was just built, so First always finds
            // it here.
            var rootElement = m_XDocument.Element(xmlns + "SnGLog").Elements().First(x => x.Name.LocalName.Equals("Group"));

            foreach (var entityInfo in diagnoseDataList.Entities)
            {
                // A device element is built for every entity, but an entity with no components
                // never reaches the tree, and its component loop below does not run.
                var deviceXElement = new XElement(xmlns + "Device",
                                              new XAttribute("name", entityInfo.Name));

                // Address and identifiers are written only for devices with components, and only
                // then is the device added to Group.
                if (entityInfo.Components.Any())
                {
                    deviceXElement.Add(
                        new XElement(xmlns + "Address", entityInfo.Address),
                        new XElement(xmlns + "PlantIdentifier", entityInfo.PlantIdentifier),
                        new XElement(xmlns + "LocationIdentifier", entityInfo.LocationIdentidier));

                    rootElement.Add(deviceXElement);
                }

                // Components are added after the device is placed under Group; XElement children
                // are held by reference, so these later additions still appear in the document.
                foreach (var component in entityInfo.Components)
                {
                    var componentXElement = new XElement(xmlns + "Component");
                    // Empty names are skipped so the attribute is left out rather than written
                    // empty.
                    if (component.Name != string.Empty)
                    {
                        componentXElement.Add(new XAttribute("name", component.Name));
                    }
                    deviceXElement.Add(componentXElement);
                    // Firmware yields one Version element per entry, with device and kind
                    // attributes and the version number as text; Logs yields one Log element per
                    // entry with kind and chunk attributes.
                    componentXElement.Add(
                        new XElement(xmlns + "Product",
                                     new XElement(xmlns + "MLFB", component.Product.MLFB),
                                     new XElement(xmlns + "SerialNo", component.Product.SerialNumber),
                                     new XElement(xmlns + "Revision", component.Product.Revision),
                                     new XElement(xmlns + "Version", component.Product.Version),
                                     new XElement(xmlns + "Firmware", component.Product.Firmware.Select(x => new XElement(xmlns + "Version",
                                                                                                       new XAttribute("device", x.Device),
                                                                                                       new XAttribute("kind", x.Kind),
                                                                                                       x.VersionNumber)))),
                        new XElement(xmlns + "Logs", component.Logs.Select(x => new XElement(xmlns + "Log",
                                                                               new XAttribute("kind", x.Kind),
                                                                               new XAttribute("chunk", x.Chunk)))));
                }
            }

            foreach (var chunk in diagnoseDataList.Data)
            {
                 // The Data element is looked up again for every chunk; a null ChunkData gives an
                 // empty Chunk, otherwise the bytes are base64 text, so the bytes 1, 2, 3 become
                 // AQID.
                 m_XDocument.Element(xmlns + "SnGLog").Elements().First(x => x.Name.LocalName.Equals("Data")).Add(new XElement(
                    xmlns + "Chunk",
                    new XAttribute("name", chunk.Name),
                    new XAttribute("encoding", chunk.Encoding),
                    chunk.ChunkData != null ? Convert.ToBase64String(chunk.ChunkData) : ""));
            }

            // Set last; XDocument.Save writes this declaration at the top of the file.
            m_XDocument.Declaration = new XDeclaration(@"1.0", @"utf-8", null);

            // The returned object is the static field itself, which the next call replaces with a
            // new document.
            return m_XDocument;
        }
    }
}
