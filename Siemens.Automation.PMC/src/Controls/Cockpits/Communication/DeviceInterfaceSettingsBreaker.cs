/*
 * Builds the communication settings for a breaker: the requested PC interface is mapped to the
 * kind the device is reached over, slot properties are added from the slot values in the handle's
 * communication data, and an interface entry is then added for the resolved kind. The slot blocks
 * test the requested pcInterface, while the last two blocks test the resolved InterfaceKind.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsBreaker : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsBreaker(IProjectItemHandle handle, InterfaceKind pcInterface)
            : base(handle)
        {
            InterfaceKind = pcInterface;
            // An Ethernet request becomes Serial when the device has no gateway parent and
            // Profibus when it has one; any other request keeps its own kind. Example: Ethernet
            // with a gateway parent gives Profibus, so neither interface block at the end runs.
            if (pcInterface == InterfaceKind.Ethernet)
            {
                InterfaceKind = handle.GetGatewayParent() == null ? InterfaceKind.Serial : InterfaceKind.Profibus;
            }
            if (pcInterface == InterfaceKind.Serial)
            {
                InterfaceKind = InterfaceKind.Serial;
            }

            // A SerialUndefined request skips both slot blocks, so the device gets no slot
            // properties and, with its kind still SerialUndefined, no interface. Slot2 value 1
            // adds the RS485 slot entries; the second argument is true only for the serial number
            // and version entries.
            if (pcInterface != InterfaceKind.SerialUndefined && handle.Communication.Slot2 == 1)
            {
                AddProperty("SlotRS485_SlaveAddress", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotRS485_BaudRate", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotRS485_BitSetting", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotRS485_SerialNumber", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotRS485_SWVersion", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotRS485_BootSWVersion", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotRS485_HWVersion", true, false, PropertyCategoryEnum.UseParent);
            }

            // Slot1 value 6 adds the Modbus TCP slot entries, starting with the static IP flag.
            if (pcInterface != InterfaceKind.SerialUndefined && handle.Communication.Slot1 == 6)
            {
                AddProperty("ETU_COM_MODBUS_TCP_FLAGS/ETU_COM_MODBUS_TCP_FLAGS_BITFIELD_ETU_COM_MODBUS_TCP_FLAGS_USE_STATIC_IP", false, true, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_IPAddress", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_SubnetMask", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_Gateway", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbusActual_IPAddress", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbusActual_SubnetMask", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbusActual_Gateway", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_SerialNumber", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_SWVersion", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_BootSWVersion", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_HWVersion", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotModbus_MACAddress", true, false, PropertyCategoryEnum.UseParent);
            }
            if (InterfaceKind == InterfaceKind.Ethernet)
            {
                AddDeviceInterfaceEthernet();
            }

            if (InterfaceKind == InterfaceKind.Serial)
            {
                // The front RS485 interface receives the Text of the SlotRS485 entry in the device
                // type's parameter set.
                AddDeviceInterfaceRS485Front(Handle.TypeId.GetParameterSet().DictionaryProperties["SlotRS485"].Text);
            }
        }
    }
}
