/*
 * Converts project data to and from XML: a device's parameter-set properties as a ProjectItem
 * document, and a handle's communication parameters as a CommunicationParameters document. Writing
 * gathers properties through GetPropertiesXml, each as a Property element with a name,
 * property-byte flags and a CDATA value. Reading creates a Device from the stored typeId and feeds
 * matching Property elements back through LoadProperties. Both directions call LEDColorHandler:
 * before writing and after reading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
  internal static class StorageFormat
  {
    internal static ProjectItem CreateProjectItemFromXml(XDocument document)
    {
      // The typeId attribute selects the concrete Device that is created, so the type must be
      // known to TypeId.FromStorageId before any property can be applied.
      Device projectItem = TypeId.FromStorageId(document.GetElement("ProjectItem").GetAttributeValue("typeId")).Create<Device>();
      LoadProperties(document.Element("ProjectItem"), projectItem);
      return projectItem;
    }

    internal static XDocument GetCommunicationParameterXml(IProjectItemHandle handle)
    {
      CommunicationParameters parameters = handle.Communication;
      var document = new XDocument();
      
      var profibus = new XElement("Profibus", new XElement("Address", parameters.Profibus.Address.ToString(CultureInfo.InvariantCulture)));
      var rs485 = new XElement("Rs485", 
        new XElement("BaudRate", parameters.Rs485.BaudRate.ToStorageString()),
        new XElement("Bits", parameters.Rs485.Format.ToStorageString()),
        new XElement("Protocol", parameters.Rs485.Protocol.ToString("D", CultureInfo.InvariantCulture)));
      var tcp = new XElement("Tcp",
        new XElement("HostAddress", parameters.Tcp.HostAddress.ToStorageString()),
        new XElement("Port", parameters.Tcp.Port),
        new XElement("HttpPort", parameters.Tcp.HttpPort),
        new XElement("GatewayPort", parameters.Tcp.GatewayPort),
        new XElement("Gateway", parameters.Tcp.Gateway),
        new XElement("SubnetMask", parameters.Tcp.SubnetMask),
        new XElement("MacAddress", parameters.Tcp.MacAddress),
        new XElement("Protocol", parameters.Tcp.Protocol.ToString(CultureInfo.InvariantCulture)));
      // Text fields that may be null go through ToNotNull into CDATA. Slot firmware with no
      // Version is written as DeviceVersion 0.0.0, and a PCInterface of "RFCOMM Protocol TDI" is
      // stored as "Bluetooth". Numbers use the invariant culture so the output does not depend on
      // the machine's locale.
      document.Add(new XElement("CommunicationParameters",
        new XAttribute("version", "1.1"),
        new XElement("TpfDeviceReference", parameters.TpfDeviceReference),
        new XElement("Firmware", parameters.Firmware),
        new XElement("FirmwareCom", parameters.FirmwareCom),
        new XElement("FirmwareRevision", parameters.FirmwareRevision),
        new XElement("FirmwareComRevision", parameters.FirmwareComRevision),
        new XElement("OrderNumber", new XCData(parameters.OrderNumber.ToNotNull())),
        new XElement("SerialNumber", new XCData(parameters.SerialNumber.ToNotNull())),
        new XElement("PlantIdentifier", new XCData(parameters.PlantIdentifier.ToNotNull())),
        new XElement("LocationIdentifier", new XCData(parameters.LocationIdentifier.ToNotNull())),
        new XElement("Slot1", parameters.Slot1.ToString(CultureInfo.InvariantCulture)),
        new XElement("Slot2", parameters.Slot2.ToString(CultureInfo.InvariantCulture)),
        new XElement("FirmwareSlot1", parameters.FirmwareSlot1.Version == null ? new DeviceVersion("0.0.0") : parameters.FirmwareSlot1),
        new XElement("FirmwareSlot2", parameters.FirmwareSlot2.Version == null ? new DeviceVersion("0.0.0") : parameters.FirmwareSlot2),
        new XElement("DeviceInterface", parameters.DeviceInterface.ToString(CultureInfo.InvariantCulture)),
        new XElement("PCInterface", parameters.PCInterface == "RFCOMM Protocol TDI" ? "Bluetooth" : parameters.PCInterface),
        new XElement("ModbusAddress", parameters.ModbusAddress.ToString(CultureInfo.InvariantCulture)),
        new XElement("ExternalIdentifier", parameters.ExternalIdentifier.ToString(CultureInfo.InvariantCulture)),
        new XElement("EtuType", parameters.EtuType.ToString(CultureInfo.InvariantCulture)),
        profibus, rs485, tcp));
      return document;
    }

    internal static XDocument GetProjectItemXml(IProjectItemHandle handle)
    {
      // Loads the handle's body, passing null to LoadBody, and serializes it with the handle's own
      // TypeId.
      return GetProjectItemXml(handle.LoadBody(null), handle.TypeId);
    }

    internal static XDocument GetProjectItemXml(ProjectItem projectItem, TypeId typeId)
    {
      XDocument document = new XDocument();
      // LEDColorHandler is called before the properties are collected, so whatever it writes into
      // projectItem becomes part of the saved snapshot.
      LEDColorHandler.setSelectedColorToProperty(projectItem, typeId);
      document.Add(new XElement("ProjectItem",
                                new XAttribute("typeId", typeId.ToStorageId()),
                                new XAttribute("version", "1.0"),
                                new XElement("Properties", GetPropertiesXml(projectItem.ParameterSetProperties.GetAll()))));
      return document;
    }

    /// <summary>
    /// Writes only plain IProperty items; property-byte items, compounds, other item kinds and the
    /// ColorOnProp and ColorOffProp properties are left out. The sequence is lazy and is read when
    /// the Properties element is built.
    /// </summary>
    private static IEnumerable<XElement> GetPropertiesXml(IEnumerable<IParameterSetItem> properties)
    {
      foreach (IParameterSetItem itemProperty in properties)
      {
        if ((itemProperty is IPropertyByte) || (itemProperty is ICompound))
          continue;
        IProperty property = itemProperty as IProperty;
        if (property == null)
          continue;
        if (property.Name.Equals("ColorOnProp") || property.Name.Equals("ColorOffProp"))
          continue;

        yield return new XElement("Property",
                                  new XAttribute("n", property.Name),
                                  new XAttribute("pb", property.PropertyByte),
                                  new XCData(property.Value.ToSaveString()));
      }
    }

    private static void LoadProperties(XElement element, Device newProjectItem)
    {
      // Elements are matched to the new device's properties by the n attribute, and names the
      // device lacks are ignored. An element without n throws because Attribute returns null.
      // Values are parsed with the property's scale, and pb, when present, overrides the
      // property-byte flags.
      foreach (XElement propertyElement in element.GetElement("Properties").GetElements("Property"))
      {
        IProperty property = newProjectItem.ParameterSetProperties.Get<IProperty>(propertyElement.Attribute("n").Value);
        if (property != null)
        {
          property.Value.Init(propertyElement.Value, property.GetScale());
          XAttribute propertyByteAttribute = propertyElement.Attribute("pb");
          if (propertyByteAttribute != null)
          {
            property.PropertyByte = propertyByteAttribute.Value.Parse<PropertyByteProperties>();
          }
        }
      }
      // Runs after all values are loaded, so the handler sees the final property state.
      LEDColorHandler.setSelectedColorToControl(newProjectItem);
    }
  }
}
