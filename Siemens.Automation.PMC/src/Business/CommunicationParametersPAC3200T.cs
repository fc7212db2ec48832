/*
 * Maps this device type's communication fields to device parameters through a static table:
 * identification, firmware, device interface, MAC address and the DHCP setting. Tcp.Dhcp pairs
 * with DHCP, and no entry carries a condition.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for PAC3200T.
    /// </summary>
    internal class CommunicationParametersPAC3200T : CommunicationParameters
    {
        /// <summary>
        /// Built once by the static constructor and handed unchanged to every instance through
        /// GetPropertyMappings.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersPAC3200T()
        {
            s_PropertyMappings = new List<PropertyMapping> {
                                   new PropertyMapping("Handle.Name", "Name"),
                                   new PropertyMapping("Firmware", "Firmware"),
                                   new PropertyMapping("FirmwareRevision", "FirmwareRevision"),
                                   new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                   new PropertyMapping("OrderNumber", "OrderNumber"),
                                   new PropertyMapping("SerialNumber", "SerialNumber"),
                                   new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
                                   new PropertyMapping("LocationIdentifier", "LocationIdentifier"),
                                   new PropertyMapping("Tcp.MacAddress", "MACAddress"),
                                   new PropertyMapping("Tcp.Dhcp", "DHCP"),
                };
        }

        /// <summary>
        /// Gets the property mappings.
        /// </summary>
        /// <returns>List of the property mapping.</returns>
        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }
    }
}
