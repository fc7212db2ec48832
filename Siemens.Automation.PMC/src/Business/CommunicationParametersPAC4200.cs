/*
 * Adapts the shared communication-parameter logic to a meter with up to two module slots. It
 * decides which slot carries RS-485, PROFINET or another module, and whether the device can act as
 * a serial gateway. The mapping table has slot-dependent entries, so network and protocol values
 * follow whichever slot holds the module. CanBeConfiguredAsGateway reports why the gateway role is
 * refused. ConfigureAsGateway calls ConfigureModule to plug an RS-485 module and then picks a
 * gateway protocol. Slot1, Slot2, DeviceInterface and Rs485.Protocol are the state these methods
 * share.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Communication parameters for PAC4200 and PAC3220
    /// PAC4200 has two slots, PAC3220 has one slot
    /// </summary>
    internal class CommunicationParametersPAC4200 : CommunicationParameters
    {
        /// <summary>
        /// Each entry pairs a path on these parameters with a device parameter name, and an entry
        /// with a predicate applies only while the predicate holds. With PROFINET, the Tcp values
        /// resolve to the parameters of the slot holding the PROFINET module; without it,
        /// Tcp.MacAddress resolves to MACAddress. Rs485.Protocol resolves to the protocol of the
        /// slot holding the RS-485 module. If both slots hold the same module, both predicates of a
        /// pair are true.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            //DatSheet, DISC, PacPeakPwrDemand, PacEnergyDemand
            new PropertyMapping("Handle.Name","Name"),
            new PropertyMapping("TpfDeviceReference","TpfDeviceReference"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision","FirmwareRevision"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("Slot1","Slot1_PluggedModule"),
            new PropertyMapping("Slot2","Slot2_PluggedModule"),
            new PropertyMapping("FirmwareSlot1","Slot1_ModuleInfo_FirmwareRevision"),
            new PropertyMapping("FirmwareSlot2","Slot2_ModuleInfo_FirmwareRevision"),

            new PropertyMapping("OrderNumber", "OrderNumber"),
            new PropertyMapping("SerialNumber", "SerialNumber"),
            new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
            new PropertyMapping("LocationIdentifier", "LocationIdentifier"),

            new PropertyMapping("Tcp.MacAddress", "MACAddress", p => !p.IsProfinet),
            new PropertyMapping("Tcp.MacAddress", "Slot1_PROFINET_MACAddress_1", p => p.IsProfinet && p.Slot1 == (int)ModuleSlotType.SlotProfinet),
            new PropertyMapping("Tcp.MacAddress", "Slot2_PROFINET_MACAddress_1", p => p.IsProfinet && p.Slot2 == (int)ModuleSlotType.SlotProfinet),
            new PropertyMapping("Tcp.SubnetMask", "Slot1_PROFINET_Subnet", p => p.IsProfinet && p.Slot1 == (int)ModuleSlotType.SlotProfinet),
            new PropertyMapping("Tcp.SubnetMask", "Slot2_PROFINET_Subnet", p => p.IsProfinet && p.Slot2 == (int)ModuleSlotType.SlotProfinet),
            new PropertyMapping("Tcp.Gateway", "Slot1_PROFINET_Gateway", p => p.IsProfinet && p.Slot1 == (int)ModuleSlotType.SlotProfinet),
            new PropertyMapping("Tcp.Gateway", "Slot2_PROFINET_Gateway", p => p.IsProfinet && p.Slot2 == (int)ModuleSlotType.SlotProfinet),
            new PropertyMapping("Rs485.Protocol", "Slot1_PacRS485_Protocol", p => p.Slot1 == (int)ModuleSlotType.SlotRS485),
            new PropertyMapping("Rs485.Protocol", "Slot2_PacRS485_Protocol", p => p.Slot2 == (int)ModuleSlotType.SlotRS485)
        };

        /// <summary>
        /// Slaves hang off the RS-485 port, so adding one goes through the shared RS-485 helper.
        /// </summary>
        protected override void AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {
            AddSlaveRs485(slaveHandle, isForce);
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure wins: a nonzero DeviceInterface,
        /// then a PROFINET or CEM module in either slot, then both slots reported as not present.
        /// Example: DeviceInterface 0, Slot1 PROFINET and Slot2 not present returns false with the
        /// other-module message. The message is a delegate, so formatting with the object id
        /// happens only when a caller invokes it; on success it yields an empty string.
        /// </summary>
        protected override bool CanBeConfiguredAsGateway(out Func<string> errorMsgGenerator)
        {
            errorMsgGenerator = () => { return ""; };
            if (DeviceInterface != 0)
            {
                errorMsgGenerator = () => string.Format(Resource.ErrorMsgInvalidGatewayDeviceInterface_CAT_MESSAGE, Handle.ObjectId);
                return false;
            }
            if (Slot1 == (int)ModuleSlotType.SlotProfinet || Slot1 == (int)ModuleSlotType.SlotCEM||
                Slot2 == (int)ModuleSlotType.SlotProfinet || Slot2 == (int)ModuleSlotType.SlotCEM)
            {
                errorMsgGenerator = () => { return Resource.ErrorMsgOtherCommunicationModule_CAT_MESSAGE; };
                return false;
            }

            if (Slot1 == (int)ModuleSlotType.SlotNotPresent && Slot2 == (int)ModuleSlotType.SlotNotPresent)
            {
                errorMsgGenerator = () => { return Resource.ErrorMsgNoFreeSlot_CAT_MESSAGE; };
                return false;
            }

            return true;
        }

        /// <summary>
        /// An RS-485 module is plugged and the protocol switched only when the device is not
        /// already a gateway, and an existing GatewayModbus choice is kept. DeviceInterface is
        /// zeroed afterwards in every case, which IsConfiguredAsGateway requires. A nonzero
        /// DeviceInterface makes that check false even with RS-485 plugged, but ConfigureModule
        /// then returns at once because the module is already in a slot.
        /// </summary>
        protected override void ConfigureAsGateway(bool isForce)
        {
            if (!IsConfiguredAsGateway())
            {
                ConfigureModule((int)ModuleSlotType.SlotRS485, isForce);
                if (Rs485.Protocol != SerialProtocolType.GatewayModbus && Rs485.Protocol != SerialProtocolType.GatewaySerial)
                {
                    Rs485.Protocol = SerialProtocolType.GatewaySerial;
                }
            }

            DeviceInterface = 0;
        }

        /// <summary>
        /// Nothing changes when either slot already holds the module or module is 0.
        /// </summary>
        protected override void ConfigureModule(int module, bool isForce)
        {
            if (Slot1 == module || Slot2 == module || module == 0)
            {
                return;
            }

            // In forced mode, Slot1 is used when it holds 0 or a communication module and Slot2
            // does not hold a communication module; otherwise Slot2 is overwritten. Example: Slot1
            // 0 and Slot2 PROFINET puts the module into Slot2, replacing PROFINET.
            if (isForce)   // User forced configuration
            {
                // Take Slot1 first even if the module needs to be removed from Slot1, preferably not communication module (CEM/Profinet/RS485)
                // This gives more predictable behavior: PAC4200/PAC3220 will become gateway with RS-485
                // If no free slot then take slot to change even if it is RS-485
                if (Slot1 == 0 || ModuleInfo.IsCommunicationModule(Slot1))
                {
                    if (!ModuleInfo.IsCommunicationModule(Slot2))
                    {
                        Slot1 = module;
                        return;
                    }
                }
                Slot2 = module;
            }
            else  // Silent reconfiguration
            {
                // Silent mode only fills a slot whose value is 0 and whose filtered drop-down for
                // the plugged-module parameter lists the module, looked up by its
                // invariant-culture string; Slot1 is tried before Slot2.
                if (Slot1 == 0 && Handle.GetBody().ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").GetFilteredDropDownCollection().FindItemByValueMember(module.ToString(CultureInfo.InvariantCulture)) != null)
                {
                    Slot1 = module;
                    return;
                }
                if (Slot2 == 0 && Handle.GetBody().ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").GetFilteredDropDownCollection().FindItemByValueMember(module.ToString(CultureInfo.InvariantCulture)) != null)
                {
                    Slot2 = module;
                    return;
                }

                // No empty slot offers the module, so the caller gets a conflict instead of a
                // silent change.
                throw new GatewayConflictException();
            }
        }

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        /// <summary>
        /// All three must hold: DeviceInterface 0, an RS-485 module in either slot, and
        /// Rs485.Protocol set to GatewaySerial or GatewayModbus.
        /// </summary>
        protected override bool IsConfiguredAsGateway()
        {
            if (DeviceInterface != 0)
            {
                return false;
            }

            return (Slot1 == (int)ModuleSlotType.SlotRS485 || Slot2 == (int)ModuleSlotType.SlotRS485) && (Rs485.Protocol == SerialProtocolType.GatewaySerial || Rs485.Protocol == SerialProtocolType.GatewayModbus);
        }

        /// <summary>
        /// Lists the 19 device types this meter may serve as a gateway for; any other type is
        /// refused.
        /// </summary>
        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            return typeId == TypeId.ATC5300 || typeId == TypeId.ATC6300 || typeId == TypeId.ATC6500 ||
                   typeId == TypeId.COM100  || typeId == TypeId.COM800  || typeId == TypeId.PAC1500 ||
                   typeId == TypeId.PAC1600 || typeId == TypeId.PAC2200 || typeId == TypeId.PAC3220 ||
                   typeId == TypeId.PAC1020 || typeId == TypeId.PAC3100 || typeId == TypeId.PAC3120 ||
                   typeId == TypeId.PAC3200 || typeId == TypeId.PAC4200 || typeId == TypeId.Sentron3VL ||
                   typeId == TypeId.Sentron3WL || typeId == TypeId.Sentron3WT || typeId == TypeId.Sentron3WL10 ||
                   typeId == TypeId.Sentron3VA27;
        }

        /// <summary>
        /// Exposes the protected check to other classes in the assembly.
        /// </summary>
        internal bool CheckIsValidGateway(TypeId typeId)
        {
            return IsValidGatewayFor(typeId);
        }
    }
}
