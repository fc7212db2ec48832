/*
 * Maps this device type's communication fields to device parameters. Firmware revision, order
 * number and serial number come from the DSP_ID_IM0_DATA parameters, plant and location
 * identifiers come from the DSP_ID_IM1_DATA tag parameters, and the MAC address comes from
 * MACAddress. There is no conditional entry, so every mapping is unconditional.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for DSP800.
    /// </summary>
    internal class CommunicationParametersDSP800 : CommunicationParameters
    {
        /// <summary>
        /// Built once by the static constructor and returned unchanged to every instance.
        /// PlantIdentifier pairs with the ..._TAG_FUNKTION parameter and LocationIdentifier with
        /// ..._TAG_LOCATION.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersDSP800()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("Firmware", "Firmware"),
                                            new PropertyMapping("FirmwareRevision", "DSP_ID_IM0_DATA_FirmwareRevision"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                            new PropertyMapping("OrderNumber", "DSP_ID_IM0_DATA_OrderNumber"),
                                            new PropertyMapping("SerialNumber", "DSP_ID_IM0_DATA_SerialNumber"),
                                            new PropertyMapping("PlantIdentifier", "DSP_ID_IM1_DATA_IM1_DATA_TAG_FUNKTION"),
                                            new PropertyMapping("LocationIdentifier", "DSP_ID_IM1_DATA_IM1_DATA_TAG_LOCATION"),
                                            new PropertyMapping("Tcp.MacAddress", "MACAddress")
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
