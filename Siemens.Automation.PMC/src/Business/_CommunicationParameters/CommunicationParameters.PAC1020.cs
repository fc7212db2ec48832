/*
 * Communication parameters for this device type, supplying eight name mappings through
 * GetPropertyMappings. These include plant and location identifiers, and FirmwareRevision keeps
 * its own name.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business._CommunicationParameters
{
    class CommunicationParametersPAC1020 : CommunicationParameters
    {
        readonly static List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>()
        {
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision", "FirmwareRevision"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("OrderNumber", "OrderNumber"),
            new PropertyMapping("SerialNumber", "SerialNumber"),
            new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
            new PropertyMapping("LocationIdentifier", "LocationIdentifier"),
        };

        /// <summary>
        /// Returns the one static list shared by all instances. A caller that cast it back to List
        /// and changed it would affect every instance.
        /// </summary>
        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }
    }
}
