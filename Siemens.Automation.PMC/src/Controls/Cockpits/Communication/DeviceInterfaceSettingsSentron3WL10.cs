/*
 * Builds the settings of a breaker with up to three communication slots. The requested PC
 * interface is first mapped to a kind. The slot values from the handle's communication data then
 * decide which PROFIBUS, RS485 and Modbus TCP slot entries are added, and an interface entry is
 * attached for the resolved kind. The slot blocks test the requested pcInterface, while the last
 * two blocks test the resolved InterfaceKind.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsSentron3WL10 : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsSentron3WL10(IProjectItemHandle handle, InterfaceKind pcInterface)
            : base(handle)
        {
            InterfaceKind = pcInterface;
            // Ethernet maps to Serial without a gateway parent and to Profibus with one; Serial
            // and any other request keep their own value.
            if (pcInterface == InterfaceKind.Ethernet)
            {
                InterfaceKind = handle.GetGatewayParent() == null ? InterfaceKind.Serial : InterfaceKind.Profibus;
            }
            if (pcInterface == InterfaceKind.Serial)
            {
                InterfaceKind = InterfaceKind.Serial;
            }

            // Slot3 value 2 adds the PROFIBUS slot address and identification entries, and it sets
            // the kind to Profibus when Profibus was requested.
            if (pcInterface != InterfaceKind.SerialUndefined && handle.Communication.Slot3 == 2)
            {
                AddProperty("SlotProfiBus_Address", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotProfiBus_SerialNumber", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotProfiBus_SWVersion", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotProfiBus_BootSWVersion", true, false, PropertyCategoryEnum.UseParent);
                AddProperty("SlotProfiBus_HWVersion", true, false, PropertyCategoryEnum.UseParent);
                if (pcInterface == InterfaceKind.Profibus)
                {
                    InterfaceKind = InterfaceKind.Profibus;
                }
            }

            // Slot2 value 1 adds the RS485 slot entries. A SerialUndefined request skips all three
            // slot blocks, leaving no slot properties and, with the kind still SerialUndefined, no
            // interface.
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

            // Example: an Ethernet request with no gateway parent, Slot2 1 and Slot1 6 gives the
            // kind Serial and adds the RS485 and Modbus slot entries. The front RS485 interface
            // then gets the Text of SlotRS485 from the type's parameter set.
            if (InterfaceKind == InterfaceKind.Serial)
            {
                AddDeviceInterfaceRS485Front(Handle.TypeId.GetParameterSet().DictionaryProperties["SlotRS485"].Text);
            }
        }
    }
}
