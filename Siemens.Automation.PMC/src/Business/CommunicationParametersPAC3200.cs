/*
 * Maps this device type's communication fields, including one pluggable module slot, to device
 * parameters. Whether the TCP values come from the base MACAddress or from the Slot1 PROFINET
 * parameters depends on IsProfinet and on the module in Slot1. ConfigureModule puts a requested
 * module into Slot1 only when the slot is free, already holds it, or the call is forced. Otherwise
 * it raises GatewayConflictException.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for PAC3200
    /// </summary>
    /// <seealso cref="Siemens.Automation.PMC.Business.CommunicationParameters" />
    internal class CommunicationParametersPAC3200 : CommunicationParameters
    {
        /// <summary>
        /// Shared static list. With IsProfinet false, Tcp.MacAddress pairs with MACAddress. With
        /// IsProfinet true, it pairs with Slot1_PROFINET_MACAddress_1, and subnet and gateway are
        /// added only if Slot1 is Profinet. For example, IsProfinet true with Slot1 RS485 maps the
        /// MAC address but not the subnet or gateway.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersPAC3200()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("TpfDeviceReference", "TpfDeviceReference"),
                                            new PropertyMapping("Firmware", "Firmware"),
                                            new PropertyMapping("FirmwareRevision", "FirmwareRevision"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                            new PropertyMapping("Slot1", "Slot1_PluggedModule"),
                                            new PropertyMapping("FirmwareSlot1", "Slot1_ModuleInfo_FirmwareRevision"),
                                            new PropertyMapping("OrderNumber", "OrderNumber"),
                                            new PropertyMapping("SerialNumber", "SerialNumber"),
                                            new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
                                            new PropertyMapping("LocationIdentifier", "LocationIdentifier"),
                                            new PropertyMapping("Tcp.MacAddress", "MACAddress", p=> !p.IsProfinet),
                                            new PropertyMapping("Tcp.MacAddress", "Slot1_PROFINET_MACAddress_1", p=> p.IsProfinet),
                                            new PropertyMapping("Tcp.SubnetMask", "Slot1_PROFINET_Subnet", p=> p.IsProfinet && p.Slot1 == (int) ComModuleProtocol.Profinet),
                                            new PropertyMapping("Tcp.Gateway", "Slot1_PROFINET_Gateway", p=> p.IsProfinet && p.Slot1 == (int) ComModuleProtocol.Profinet)

                                         };
        }

        protected override void ConfigureModule(int module, bool isForce)
        {
            // Requesting NotConfigured while the device interface is Ethernet returns without
            // touching Slot1.
            if (module == (int)ComModuleProtocol.NotConfigured && DeviceInterface == DeviceInterfaceProtocol.Ethernet)
            {
                return;
            }
            // firmware 1.xx has only one pluggable Slot, later have some
            if (Slot1 == module || Slot1 == (int)ComModuleProtocol.NotConfigured || isForce)
            {
                // For example, Slot1 = NotConfigured accepts any module. Slot1 holding a different
                // module is overwritten only when isForce is true; otherwise the else branch
                // throws.
                Slot1 = module;
            }
            else
            {
                throw new Devices.GatewayConflictException();
            }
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
