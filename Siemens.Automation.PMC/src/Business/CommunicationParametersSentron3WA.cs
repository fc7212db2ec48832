/*
 * Maps the name, firmware, DeviceInterface and the breaker's order and serial identity parameters
 * for this breaker type. Module slots A and B are exposed as Slot1 and Slot2. All other behavior,
 * including module and gateway handling, comes unchanged from the base class.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersSentron3WA : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            //DatSheet,DISC
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("Slot1", "ModuleSlotA"), // Slot widget PacParameters, PmConfiguration
            new PropertyMapping("Slot2", "ModuleSlotB"), // Slot widget PacParameters, PmConfiguration
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("OrderNumber", "Etu_IDENT_BREAKER_ORDER_ID"), // Breaker model tab PacParameters/PmConfiguration , PGW Identifiers dialog box
            new PropertyMapping("SerialNumber", "Etu_IDENT_BREAKER_SERIAL_NUMBER"),     // PmConfiguration, PacParameters
        };

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }
    }
}
