/*
 * Communication parameters for this device type, with seven mappings returned by
 * GetPropertyMappings. Here FirmwareRevision is paired with FirmwareVersion, and the TCP MAC
 * address is included without DHCP.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business._CommunicationParameters
{
    class CommunicationParametersPAC5100 : CommunicationParameters
    {
        readonly static List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>()
        {
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision", "FirmwareVersion"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("OrderNumber", "OrderNumber"),
            new PropertyMapping("SerialNumber", "SerialNumber"),
            new PropertyMapping("Tcp.MacAddress", "MACAddress"),
        };

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }
    }
}
