/*
 * Edits XML parts of a package that holds a project, and keeps a cache of sample devices.
 * ConversionHelper reads Index.xml, selects the H elements that a filter accepts, and passes each
 * item's Properties.xml to a callback, saving it back only in Write mode. A second method does the
 * same for one item's CommunicationParameter.xml. MccbToV35CopyEtuTypeHelper nests the two calls:
 * for items with typeId "8" it copies the EtuType property into CommunicationParameter.xml when
 * that element is missing. ConversionHelper also holds a lazily created static helper that creates
 * one in-memory device per type id, all in one in-memory project.
 */
#region Using Directives

using System;
using System.IO.Packaging;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Siemens.Automation.PMC.Utils;

#endregion

namespace Siemens.Automation.PMC.Business.Conversion.ProjectConversionHelper
{
    /// <summary>
    /// Keeps one in-memory device per type id. Later calls for the same type return the same
    /// handle, and a name given renames that shared item.
    /// </summary>
    internal class InMemoryProjectHelperWithSingleInstanceOfEachDeviceType : IInMemoryProjectHelper
    {
        /// <summary>
        /// Entries are only added and never removed, so each type id is created at most once for
        /// each helper instance.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<TypeId, IProjectItemHandle> m_DeviceHandles = new System.Collections.Generic.Dictionary<TypeId, IProjectItemHandle>();
        /// <summary>
        /// Every device this helper creates is attached to this single in-memory project.
        /// </summary>
        private readonly Project m_Project = new Project(new StorageInMemory());

        private IProjectItemHandle CreateDevice(TypeId typeId)
        {
            // The object returned by typeId.Create() must be a Device, or the cast throws
            // InvalidCastException.
            var device = (Siemens.Automation.PMC.Business.Devices.Device)typeId.Create();
            device.Project = m_Project;
            return m_Project.Index.AddItem(device, InsertPosition.AsChild, new ProjectItemHandle(m_Project.Index, null, ObjectId.Empty, typeId.ToString(), TypeId.Project), "");
        }

        public IProjectItemHandle GetItemHandle(TypeId typeId, string name = null)
        {
            IProjectItemHandle projectItemHandle;
            // The first call for a type creates the device and caches it. Later calls for that
            // type reuse the cached handle.
            if (!m_DeviceHandles.TryGetValue(typeId, out projectItemHandle))
            {
                projectItemHandle = CreateDevice(typeId);
                m_DeviceHandles.Add(typeId, projectItemHandle);
            }
            // A null or empty name keeps the current name. Otherwise the shared handle is renamed
            // for every holder: after GetItemHandle(t, "A") and then GetItemHandle(t, "B"), both
            // callers hold one handle named "B".
            if (!string.IsNullOrEmpty(name))
                projectItemHandle.Name = name;
            return projectItemHandle;
        }
    }

    internal static class ConversionHelper
    {
        private static IInMemoryProjectHelper s_InMemoryProjectHelper;

        public static IInMemoryProjectHelper InMemoryProjectHelper
        {
            // Created lazily on first use. RenewInMemoryProjectHelper drops all cached devices.
            get
            {
                if (s_InMemoryProjectHelper == null)
                {
                    RenewInMemoryProjectHelper();
                }
                return s_InMemoryProjectHelper;
            }
        }

        public static void RenewInMemoryProjectHelper()
        {
            // The new instance starts with an empty cache and a new project. Handles obtained
            // before the call still point at the old project.
            s_InMemoryProjectHelper = new InMemoryProjectHelperWithSingleInstanceOfEachDeviceType();
        }

        /// <summary>
        /// Runs the action on Properties.xml for every H element in Index.xml that passes the
        /// filter. In Write mode each changed document is saved back.
        /// </summary>
        public static void OnPropertiesXml(Package package, Mode mode, System.Func<XElement, bool> onlyIf, Action<string, XDocument> action)
        {
            var indexPartUri = new Uri("/Index.xml", UriKind.Relative);

            using (var oStream = package.GetPart(indexPartUri).GetStream())
            {
                // Each H element must have an id attribute and a matching Properties.xml part, or
                // GetPart throws.
                var editItems = Siemens.Automation.PMC.Utils.XML.LoadValidXmlFromStream(oStream).Descendants("H").Where(x => onlyIf(x));

                foreach (var item in editItems)
                {
                    var id = item.Attribute("id").Value;

                    // For example, an id of "12" gives the part /ProjectItems/12/Properties.xml.
                    var propertyPartUri = new Uri(string.Format("/ProjectItems/{0}/Properties.xml", id), UriKind.Relative);
                    using (var propertyStream = package.GetPart(propertyPartUri).GetStream())
                    {
                        var propertiesXml = Siemens.Automation.PMC.Utils.XML.LoadValidXmlFromStream(propertyStream);

                        // In Read mode, changes the action makes to the document are not written
                        // back.
                        action(id, propertiesXml);

                        if (mode == Mode.Write)
                        {
                            // rewrite the content to stream.
                            propertyStream.SetLength(0);
                            // The stream is truncated first, so a shorter document leaves no old
                            // bytes behind. The position is then reset so that Save writes from
                            // the start of the part.
                            propertyStream.Position = 0;
                            propertiesXml.Save(propertyStream);
                        }
                    }
                }
            }
        }

        public static void OnCommunicationParameterXml(Package package, Mode mode, string id, Action<XDocument> action)
        {
            // Throws if the item has no CommunicationParameter.xml part.
            var communicationParameterUri = new Uri(string.Format("/ProjectItems/{0}/CommunicationParameter.xml", id), UriKind.Relative);
            using (var partStream = package.GetPart(communicationParameterUri).GetStream())
            {
                var communicationParameterXml = Siemens.Automation.PMC.Utils.XML.LoadValidXmlFromStream(partStream);

                action(communicationParameterXml);
                // Same write-back as in OnPropertiesXml: truncate, rewind, then save.
                if (mode == Mode.Write)
                {
                    // rewrite the content to stream.
                    partStream.SetLength(0);
                    partStream.Position = 0;
                    communicationParameterXml.Save(partStream);
                }
            }
        }
    }

    /// <summary>
    /// Copies EtuType from the Properties.xml of type-"8" items into their
    /// CommunicationParameter.xml.
    /// </summary>
    internal class MccbToV35CopyEtuTypeHelper
    {
        internal static void CopyEtuTypeToCommunicationParametersIfNotExists(Package package)
        {
            // Mode.Read because only CommunicationParameter.xml is changed. Properties.xml is read
            // only as the source of the value.
            ConversionHelper.OnPropertiesXml(
                package,
                Mode.Read,
                x => x.Attribute("typeId").Value == "8",
                (string id, XDocument propertiesXml) =>
                {
                    // This part is opened in Write mode, so it is saved again for every matched
                    // item, even when nothing is added.
                    ConversionHelper.OnCommunicationParameterXml(
                        package,
                        Mode.Write,
                        id,
                        communicationParameterXml =>
                        {
                            // Runs only when there is no EtuType element yet, so running the
                            // conversion again adds no duplicate.
                            if (!IsThereEtuTypeElementInCommunicationParameters(communicationParameterXml))
                            {
                                // The path is relative to the document node, so it matches only
                                // when the root is ProjectItem. It takes the first Property whose
                                // n is EtuType. If there is no such Property, nothing is added.
                                var etuTypeNode = propertiesXml.XPathSelectElement("ProjectItem/Properties/Property[@n='EtuType']");

                                if (etuTypeNode != null)
                                {
                                    AddEtuTypeElement(communicationParameterXml, etuTypeNode.Value);
                                }
                            }
                        }
                    );
                }
            );
        }

        private static bool IsThereEtuTypeElementInCommunicationParameters(XDocument communicationParameterXml)
        {
            // Only an EtuType that is a direct child of a CommunicationParameters root counts. An
            // EtuType nested deeper is not found.
            var value = communicationParameterXml.XPathSelectElement("/CommunicationParameters/EtuType");
            return (value != null);
        }

        private static void AddEtuTypeElement(XDocument communicationParameterXml, string value)
        {
            // The copied value becomes the element's text content.
            var etuTypeElement = new XElement("EtuType", value);
            var modbusAddressElement = communicationParameterXml.XPathSelectElement("/CommunicationParameters/ModbusAddress");
            // When a ModbusAddress element exists, EtuType goes right after it, for example
            // ModbusAddress, EtuType, then the next sibling. Otherwise EtuType becomes the last
            // child of the root.
            if (modbusAddressElement != null)
                modbusAddressElement.AddAfterSelf(etuTypeElement);
            else
                communicationParameterXml.Root.Add(etuTypeElement);
        }
    }
}
