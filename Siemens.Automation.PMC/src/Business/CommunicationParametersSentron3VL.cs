/*
 * Maps the name, firmware and breaker identity parameters for this breaker type. Module requests
 * write its COM parameter rather than slot values. ConfigureModule acts only for the RS-485 and
 * Ethernet modules, works on the raw body, and marks the handle as not adjusted after each write
 * so it is updated later.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersSentron3VL : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            //DatSheet,DISC
            new PropertyMapping("Handle.Name","Name"),
            new PropertyMapping("TpfDeviceReference","TpfDeviceReference"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision","EnvHardSoft3VL"), // fix for TPF, not TD500 name
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            
            new PropertyMapping("OrderNumber", "EnvCatalogTripUnit"),
            new PropertyMapping("SerialNumber", "EnvIdentTripUnit"),
        };

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        protected override void ConfigureModule(int module, bool isForce)
        {
            if (!Handle.IsNotNull())
            {
                return;
            }

            // Nothing happens without a handle, without a COM parameter, or for any other module
            // type.
            IProperty comProperty = Handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM");
            if (comProperty != null)
            {
                switch (module)
                {
                    case (int)ModuleSlotType.SlotRS485:
                        // COM is written, and the handle marked dirty, only when its current value
                        // is not 1 for RS-485 or not 0 for Ethernet.
                        if (comProperty.Value.ToInt() != 1) // if RS485 is not configured, then set it
                        {
                            comProperty.SetValueRaw(3);
                            Handle.IsAdjusted = false; // dirty, needs updating
                        }
                        break;
                    case (int)ModuleSlotType.SlotEthernet:
                        if (comProperty.Value.ToInt() != 0) // if Ethernet is not configured, then set it
                        {
                            comProperty.SetValueRaw(2);
                            Handle.IsAdjusted = false; // dirty, needs updating
                        }
                        break;
                }
            }
        }
    }
}
