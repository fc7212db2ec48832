/*
 * Maps this device type's name and device interface, plus its order and serial numbers, to device
 * parameters through a static table. The two identification values come from the IM0_DATA_ORIG_
 * parameters.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for PAC1600.
    /// </summary>
    internal class CommunicationParametersPAC1600 : CommunicationParameters
    {
        /// <summary>
        /// Built once in the static constructor and shared by every instance; the table has no
        /// conditional entries.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersPAC1600()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                            new PropertyMapping("OrderNumber", "IM0_DATA_ORIG_OrderNumber"),
                                            new PropertyMapping("SerialNumber", "IM0_DATA_ORIG_SerialNumber")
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
