/*
 * Builds the settings of a device with a built-in Ethernet port and two expansion slots. The
 * constructor first resolves the interface kind from the requested interface and the gateway
 * parent. It then adds the base Ethernet properties unconditionally and adds per-slot properties
 * from the Slot1 and Slot2 values. Finally it attaches the interfaces for the resolved kind, so
 * the slot properties never depend on the kind, but the attached slot interfaces do.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsPAC3220 : ProfinetModuleCapableDeviceInterfaceSettings
    {
        /// <summary>
        /// Set only when the resolved kind is Ethernet; null otherwise.
        /// </summary>
        DhcpValueChangeEvaluationStrategy m_DhcpValueChangeEvaluationStrategy;

        internal DeviceInterfaceSettingsPAC3220(IProjectItemHandle handle, InterfaceKind pcInterface)
            : base(handle)
        {

            // A Step7 request is mapped by the handle's IsTcp flag: Ethernet when true, Profibus
            // otherwise. An Ethernet request behind any gateway parent becomes Serial, and any
            // other request keeps its kind.
            if (pcInterface == (InterfaceKind.Step7))
            {
                if (handle.Communication.IsTcp)
                {
                    InterfaceKind = InterfaceKind.Ethernet;
                }
                else
                {
                    InterfaceKind = InterfaceKind.Profibus;
                }
            }
            else if (pcInterface == InterfaceKind.Ethernet && handle.GetGatewayParent() != null)
            {
                InterfaceKind = InterfaceKind.Serial;
            }
            else
            {
                InterfaceKind = pcInterface;
            }

            // A UDC gateway parent overrides the earlier choice. Example: an Ethernet request with
            // a UDC parent first becomes Serial and then Ethernet again here; a Step7 request
            // without IsTcp becomes Profibus and then Ethernet.
            if (handle.GetGatewayParent() != null && handle.GetGatewayParent().TypeId == TypeId.UDC)
            {
                InterfaceKind = InterfaceKind.Ethernet;
            }

            // These entries are added for every kind, including serial and Profibus.
            AddProperty("DHCP", false, true, PropertyCategoryEnum.UseParent);
            AddProperty("IPAddress", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Port", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("SubnetMask", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Gateway", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("Protocol", false, false, PropertyCategoryEnum.UseParent);
            AddProperty("MACAddress", true, false, PropertyCategoryEnum.UseParent);
            AddProperty("HttpPort", false, false, PropertyCategoryEnum.UseParent);

            // Slot value 1 adds RS485 entries, 2 a PROFIBUS address and 4 PROFINET entries; any
            // other value adds nothing for that slot. The Slot2 switch below uses the same mapping
            // with Slot2 names.
            switch (Handle.Communication.Slot1)
            {
                case 1:
                    AddProperty("Slot1_PacRS485_Address", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PacRS485_BaudRate", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PacRS485_BitSettings", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PacRS485_ResponseTime", false, false, PropertyCategoryEnum.UseParent);
                    break;
                case 2:
                    AddProperty("Slot1_PROFIBUSAddress", false, false, PropertyCategoryEnum.UseParent);
                    break;
                case 4:
                    AddProperty("Slot1_PROFINET_MACAddress_1", true, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_MACAddress_2", true, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_MACAddress_3", true, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_IPAddress", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_Subnet", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_Gateway", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_SNTPServer", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_StationName", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot1_PROFINET_Protocol", false, false, PropertyCategoryEnum.UseParent);
                    break;
            }

            switch (Handle.Communication.Slot2)
            {
                case 1:
                    AddProperty("Slot2_PacRS485_Address", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PacRS485_BaudRate", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PacRS485_BitSettings", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PacRS485_ResponseTime", false, false, PropertyCategoryEnum.UseParent);
                    break;
                case 2:
                    AddProperty("Slot2_PROFIBUSAddress", false, false, PropertyCategoryEnum.UseParent);
                    break;
                case 4:
                    AddProperty("Slot2_PROFINET_MACAddress_1", true, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_MACAddress_2", true, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_MACAddress_3", true, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_IPAddress", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_Subnet", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_Gateway", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_SNTPServer", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_StationName", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("Slot2_PROFINET_Protocol", false, false, PropertyCategoryEnum.UseParent);
                    break;
            }

            switch (InterfaceKind)
            {
                case InterfaceKind.Ethernet:
                    AddDeviceInterfaceEthernet();
                    // This reduces to having no gateway parent or one whose type is not UDC.
                    // Behind a UDC parent, only the plain Ethernet interface is attached.
                    if (handle.GetGatewayParent() == null || (handle.GetGatewayParent() != null && handle.GetGatewayParent().TypeId != TypeId.UDC))
                    {
                        AddDeviceInterfaceProfinetSlot1();
                        AddDeviceInterfaceProfinetSlot2();
                    }
                    // Initialize receives m_Properties after the base and slot properties are
                    // added, but before SubnetFirewallProtection is added on the next line.
                    m_DhcpValueChangeEvaluationStrategy = new DhcpValueChangeEvaluationStrategy();
                    m_DhcpValueChangeEvaluationStrategy.Initialize(m_Properties);
                    AddProperty("SubnetFirewallProtection", true, false, PropertyCategoryEnum.UseParent);
                    break;
                // SerialUndefined and Serial attach the RS485 interfaces of both slots; a kind
                // outside these cases attaches no interface.
                case InterfaceKind.SerialUndefined:
                case InterfaceKind.Serial:
                    AddDeviceInterfaceRS485Slot1();
                    AddDeviceInterfaceRS485Slot2();
                    break;
                // Example: a Step7 request with IsTcp false and no gateway parent ends here and
                // attaches both slot PROFIBUS interfaces.
                case InterfaceKind.Profibus:
                    AddDeviceInterfaceProfibusSlot1();
                    AddDeviceInterfaceProfibusSlot2();
                    break;
            }
        }
    }
}
