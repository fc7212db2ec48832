/*
 * Maps this device type's communication fields to device parameters of the same names through one
 * static table: firmware, firmware revision, device interface, order and serial numbers, plant and
 * location identifiers. Handle.Name pairs with Name.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for PAC3120.
    /// </summary>
    internal class CommunicationParametersPAC3120 : CommunicationParameters
    {
        /// <summary>
        /// Built once in the static constructor and returned to every instance. None of the entries
        /// carries a condition.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersPAC3120()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("Firmware", "Firmware"),
                                            new PropertyMapping("FirmwareRevision", "FirmwareRevision"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                            new PropertyMapping("OrderNumber", "OrderNumber"),
                                            new PropertyMapping("SerialNumber", "SerialNumber"),
                                            new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
                                            new PropertyMapping("LocationIdentifier", "LocationIdentifier") 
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
