/*
 * Handles communication for a device with two pluggable module slots. The static table chooses
 * slot-specific PROFINET and RS485 parameters according to which slot holds which module.
 * ConfigureModule places a requested module: it does nothing if either slot already holds it,
 * picks a slot by ModuleInfo rules when forced, and otherwise uses the first empty slot whose
 * filtered drop-down offers the module. If no slot fits, it throws GatewayConflictException.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// The communication parameters for PAC3220
    /// </summary>
    /// <seealso cref="Siemens.Automation.PMC.Business.CommunicationParameters" />
    /// <remarks>
    /// This has to be set on PAC3200 not on CommunicationParametersPAC3200 in order to use it
    /// </remarks>
    internal class CommunicationParametersPAC3220 : CommunicationParameters
    {
        /// <summary>
        /// Each conditional entry is tied to a slot's module. For example, with IsProfinet true,
        /// Slot1 = RS485 and Slot2 = Profinet, Rs485.Protocol pairs with Slot1_PacRS485_Protocol,
        /// and MAC, subnet and gateway pair with the Slot2_PROFINET parameters. If both slots held
        /// Profinet, the entries for both slots would match.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersPAC3220()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                                new PropertyMapping("Handle.Name", "Name"),
                                                new PropertyMapping("TpfDeviceReference", "TpfDeviceReference"),
                                                new PropertyMapping("Firmware", "Firmware"),
                                                new PropertyMapping("FirmwareRevision", "FirmwareRevision"),
                                                new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                                new PropertyMapping("Slot1", "Slot1_PluggedModule"),
                                                new PropertyMapping("Slot2", "Slot2_PluggedModule"),
                                                new PropertyMapping("FirmwareSlot1", "Slot1_ModuleInfo_FirmwareRevision"),
                                                new PropertyMapping("FirmwareSlot2", "Slot2_ModuleInfo_FirmwareRevision"),
                                                new PropertyMapping("OrderNumber", "OrderNumber"),
                                                new PropertyMapping("SerialNumber", "SerialNumber"),
                                                new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
                                                new PropertyMapping("LocationIdentifier", "LocationIdentifier"),
                                                new PropertyMapping("Tcp.MacAddress", "MACAddress", p=> !p.IsProfinet),
                                                new PropertyMapping("Tcp.MacAddress", "Slot1_PROFINET_MACAddress_1", p=> p.IsProfinet && p.Slot1 == (int) ComModuleProtocol.Profinet),
                                                new PropertyMapping("Tcp.MacAddress", "Slot2_PROFINET_MACAddress_1", p=> p.IsProfinet && p.Slot2 == (int) ComModuleProtocol.Profinet),
                                                new PropertyMapping("Tcp.SubnetMask", "Slot1_PROFINET_Subnet", p=> p.IsProfinet && p.Slot1 == (int) ComModuleProtocol.Profinet),
                                                new PropertyMapping("Tcp.SubnetMask", "Slot2_PROFINET_Subnet", p=> p.IsProfinet && p.Slot2 == (int) ComModuleProtocol.Profinet),
                                                new PropertyMapping("Tcp.Gateway", "Slot1_PROFINET_Gateway", p=> p.IsProfinet && p.Slot1 == (int) ComModuleProtocol.Profinet),
                                                new PropertyMapping("Tcp.Gateway", "Slot2_PROFINET_Gateway", p=> p.IsProfinet && p.Slot2 == (int) ComModuleProtocol.Profinet),
                                                new PropertyMapping("Rs485.Protocol", "Slot1_PacRS485_Protocol", p=> p.Slot1 == (int) ComModuleProtocol.RS485),
                                                new PropertyMapping("Rs485.Protocol", "Slot2_PacRS485_Protocol", p=> p.Slot2 == (int) ComModuleProtocol.RS485)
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

        protected override void ConfigureModule(int module, bool isForce)
        {
            // firmware 1.xx has only one pluggable Slot, later have some 
            if (module == (int)ComModuleProtocol.NotConfigured && DeviceInterface == DeviceInterfaceProtocol.Ethernet)
            {
                return;
            }

            // prevent double modul plugging even when IsFoce is true
            if (Slot1 == module || Slot2 == module)
            {
                // A module already present in either slot is never placed a second time, even when
                // forced.
                return;
            }

            // special procedure for IsFoce
            if (isForce)
            {
                // prefer slot 1
                if ((Slot1 == (int)ComModuleProtocol.NotConfigured || ModuleInfo.IsCommunicationModule(Slot1)) &&
                    !ModuleInfo.IsCommunicationModule(Slot2))
                {
                    // Slot1 is used when it is empty or holds a communication module, provided
                    // Slot2 holds none. For example, with both slots NotConfigured and
                    // NotConfigured not counted as a communication module, Slot1 receives the
                    // module.
                    Slot1 = module;
                }
                else
                {
                    // Otherwise Slot2 is overwritten. For example, if Slot2 already holds a
                    // communication module, Slot2 is replaced even when Slot1 is empty.
                    Slot2 = module;
                }
                // Forced placement returns here, so it skips the drop-down availability checks
                // below.
                return;
            }

            // search for empty slot and modul is allowed to plug
            if (Slot1 == (int)ComModuleProtocol.NotConfigured &&
                Handle.GetBody().ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").GetFilteredDropDownCollection().
                FindItemByValueMember(module.ToString(CultureInfo.InvariantCulture)) != null)
            {
                // Unforced placement takes Slot1 only if it is empty and its filtered drop-down
                // has an item whose value member is the module number as an invariant-culture
                // string. For example, module 3 is looked up as "3".
                Slot1 = module;
            }
            else if (Slot2 == (int)ComModuleProtocol.NotConfigured &&
                Handle.GetBody().ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").GetFilteredDropDownCollection().
                FindItemByValueMember(module.ToString(CultureInfo.InvariantCulture)) != null)
            {
                // Slot2 is tried next under the same rule, so Slot1 is preferred when both are
                // free.
                Slot2 = module;
            }
            else
            {
                // Reached when neither slot is both empty and offering the module; an occupied
                // slot is never replaced without isForce.
                throw new Devices.GatewayConflictException();
            }
        }
    }
}
