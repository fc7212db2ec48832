/*
 * Gives this device type a fixed mapping table: item name, device interface, order number, serial
 * number and firmware revision. FirmwareRevision is paired with the device parameter
 * FirmwareVersion, and every other entry uses a parameter of the same or matching name.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for BCM.
    /// </summary>
    internal class CommunicationParametersBCM : CommunicationParameters
    {
        /// <summary>
        /// Static and built once, so GetPropertyMappings hands the same list object to every
        /// instance.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersBCM()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                            new PropertyMapping("OrderNumber", "OrderNumber"),
                                            new PropertyMapping("SerialNumber", "SerialNumber"),
                                            new PropertyMapping("FirmwareRevision", "FirmwareVersion")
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
