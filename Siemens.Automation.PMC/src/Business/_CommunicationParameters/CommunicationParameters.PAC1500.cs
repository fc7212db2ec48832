/*
 * Communication parameters for this device type, with only four mappings: name, firmware, device
 * interface and serial number. GetPropertyMappings returns the shared static list.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business._CommunicationParameters
{
    class CommunicationParametersPAC1500 : CommunicationParameters
    {
        readonly static List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>()
        {
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("SerialNumber", "SerialNumber")
        };

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }
    }
}
