/*
 * Turns edited connection settings from a property grid into one change-connection payload per
 * network interface. Writable grid rows are matched to device properties by dropping the first two
 * characters of the row name. The matches are then grouped by an External or Internal name prefix,
 * and each group becomes a payload whose Interface is "external" or "internal". Within a group,
 * the part of the name after the prefix picks the payload field that receives the converted value,
 * and other names are ignored. So at most two payloads result.
 */
using System.Collections.Generic;
using System.Linq;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.UdcClient.Models.Payloads;

namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public class UdcChangeConnectionPropertiesToPayloads
    {
        public IEnumerable<ChangeConnectionPayload> GetPayloads(ParameterSetInstances parameterSetProperties, PropertyGridProperties connectionProperties)
        {
            var interfaceSeparatedDeviceProperties = GetPropertiesInterfaceSeparated(parameterSetProperties, connectionProperties);
            var resultPayloads = new List<ChangeConnectionPayload>();
            foreach (var propInterfaceTypePair in interfaceSeparatedDeviceProperties)
            {
                resultPayloads.Add(GetPayload(propInterfaceTypePair.Key, propInterfaceTypePair.Value));
            }
            return resultPayloads;
        }

        private Dictionary<string, List<IDeviceProperty>> GetPropertiesInterfaceSeparated(ParameterSetInstances parameterSetProperties, IEnumerable<PropertyGridProperty> gridProperties)
        {
            var interfaceSeparatedDeviceProperties = new Dictionary<string, List<IDeviceProperty>>();
            // Read-only rows are skipped, so only settings the user could change are sent.
            IEnumerable<PropertyGridProperty> editableCharacteristics = gridProperties.Where(cp => !cp.IsReadOnly);
            foreach (var property in editableCharacteristics)
            {
                // A grid row named "xyExternalIpAddress" looks up "ExternalIpAddress"; a name
                // shorter than two characters throws.
                var propName = property.Name.Substring(2);
                IDeviceProperty deviceProp = parameterSetProperties.Get<IDeviceProperty>(propName);
                // Rows with no matching device property are skipped.
                if (deviceProp != null)
                {
                    var interface_string = GetInterfaceNameFor(deviceProp);
                    // Properties whose name has neither prefix are left out of every payload.
                    if (interface_string == null)
                    {
                        continue;
                    }
                    // The first property seen for an interface creates its list, so no payload is
                    // created for an interface without properties.
                    if (!interfaceSeparatedDeviceProperties.ContainsKey(interface_string))
                    {
                        interfaceSeparatedDeviceProperties[interface_string] = new List<IDeviceProperty>();
                    }
                    interfaceSeparatedDeviceProperties[interface_string].Add(deviceProp);
                }
            }
            return interfaceSeparatedDeviceProperties;
        }

        private string GetInterfaceNameFor(IDeviceProperty deviceProperty)
        {
            if (deviceProperty.Name.StartsWith("External"))
            {
                return "external";
            }
            else if (deviceProperty.Name.StartsWith("Internal"))
            {
                return "internal";
            }
            return null;
        }

        private ChangeConnectionPayload GetPayload(string interfaceType, IEnumerable<IDeviceProperty> interfaceSpecificPoperties)
        {
            // Interface holds the lower-case key, which SetPayloadProperty also uses for its
            // length.
            var connectionPayload = new ChangeConnectionPayload { Interface = interfaceType };
            foreach (var deviceProperty in interfaceSpecificPoperties)
            {
                SetPayloadProperty(connectionPayload, deviceProperty);
            }

            return connectionPayload;
        }

        private void SetPayloadProperty(ChangeConnectionPayload connectionPayload, IDeviceProperty deviceProperty)
        {
            //cut off the interface prefix like (External / Internal) for Property name identification 
            var propertyName = deviceProperty.Name.Substring(connectionPayload.Interface.Length);
            // This relies on the key and the name prefix being the same length: "external" and
            // "External" both have 8 characters, so "ExternalHttpPort" yields "HttpPort". Names
            // that match no case leave the payload unchanged.
            switch (propertyName)
            {
                case "IpAddress":
                    connectionPayload.IpAddress = deviceProperty.Value.ToIPAddress();
                    break;
                // The HttpPort setting goes into the payload's Port field.
                case "HttpPort":
                    connectionPayload.Port = deviceProperty.Value.ToUShort();
                    break;
                case "ModbusGatewayServicePort":
                    connectionPayload.ModbusGatewayServicePort = deviceProperty.Value.ToUShort();
                    break;
                case "Netmask":
                    connectionPayload.Netmask = deviceProperty.Value.ToIPAddress();
                    break;
                case "Gateway":
                    connectionPayload.Gateway = deviceProperty.Value.ToIPAddress();
                    break;
                case "Dns":
                    connectionPayload.Dns = deviceProperty.Value.ToIPAddress();
                    break;
            }
        }
    }
}
