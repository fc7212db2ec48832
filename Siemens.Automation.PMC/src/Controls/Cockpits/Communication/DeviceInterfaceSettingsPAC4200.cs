/*
 * Builds the communication property list for a device with two module slots. It follows the same
 * pattern as the single-slot variant and adds DHCP, port and HTTP port properties. The constructor
 * settles InterfaceKind, then applies an override that forces Ethernet behind a UDC gateway. It
 * registers the base properties and then the properties for the modules in slots 1 and 2. After
 * that it adds groups per interface; on Ethernet it also sets up a DHCP value-change strategy over
 * the properties registered so far. GetProtocols widens the serial protocol list when the caller
 * asks for it through a module.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    /// <summary>
    /// Device settings data for PAC4200
    /// </summary>
    public class DeviceInterfaceSettingsPAC4200 : ProfinetModuleCapableDeviceInterfaceSettings
    {
        /// <summary>
        /// Created only on the Ethernet path of the constructor, so it stays null for Serial,
        /// Profibus and other kinds.
        /// </summary>
        private DhcpValueChangeEvaluationStrategy m_DhcpValueChangeEvaluationStrategy;

        internal DeviceInterfaceSettingsPAC4200(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            // A Step7 PC interface maps to Ethernet when the communication is TCP and to Profibus
            // when it is not.
            if (pcInterface == InterfaceKind.Step7)
            {
                if (handle.Communication.IsTcp) InterfaceKind = InterfaceKind.Ethernet;
                else InterfaceKind = InterfaceKind.Profibus;
            }
            else if (pcInterface == InterfaceKind.Ethernet && handle.GetGatewayParent() != null)
            {
                // When a PAC4200 is used behind a gateway and a transfer is tried, the interface needs to be 
                // configured as serial. (UDC and LDC Modbus gateway LDC SEABUS gateway)
                // It doesn't matter whether it is a Modbus or a Seabus gateway, both can handle TCP requests. Since
                // it is a serial connection, the check for a seabus gateway will be skipped.
                InterfaceKind = InterfaceKind.Serial;
            }
            else
            {
                // Every other PC interface is kept, including Ethernet with no gateway parent.
                InterfaceKind = pcInterface;
            }

           
            // This runs after the mapping above and overrides it. Any UDC gateway parent forces
            // Ethernet, whatever the PC interface was. For example, Ethernet behind a UDC is first
            // set to Serial and then back to Ethernet here. A non-UDC gateway leaves it Serial.
            if (handle.GetGatewayParent() != null && handle.GetGatewayParent().TypeId == TypeId.UDC)
            {
                InterfaceKind = InterfaceKind.Ethernet;
            }


            // DHCP is the only property here registered with a third argument.
            AddProperty("DHCP",false,true);
            AddProperty("IPAddress", false);
            AddProperty("Port", false);
            AddProperty("SubnetMask", false);
            AddProperty("Gateway", false);
            AddProperty("Protocol", false);
            AddProperty("MACAddress", true);
            AddProperty("HttpPort", false);

            // Slot codes other than 1, 2 and 4 add nothing. Only the MAC address entries pass true
            // as the second argument.
            switch (Handle.Communication.Slot1)
            {
                case 1:
                    AddProperty("Slot1_PacRS485_Address", false);
                    AddProperty("Slot1_PacRS485_BaudRate", false);
                    AddProperty("Slot1_PacRS485_BitSettings", false);
                    AddProperty("Slot1_PacRS485_Protocol", false);
                    AddProperty("Slot1_PacRS485_ResponseTime", false);
                    break;
                case 2:
                    AddProperty("Slot1_PROFIBUSAddress", false);
                    break;
                case 4:
                    AddProperty("Slot1_PROFINET_MACAddress_1", true);
                    AddProperty("Slot1_PROFINET_MACAddress_2", true);
                    AddProperty("Slot1_PROFINET_MACAddress_3", true);
                    AddProperty("Slot1_PROFINET_IPAddress", false);
                    AddProperty("Slot1_PROFINET_Subnet", false);
                    AddProperty("Slot1_PROFINET_Gateway", false);
                    AddProperty("Slot1_PROFINET_SNTPServer", false);
                    AddProperty("Slot1_PROFINET_StationName", false);
                    AddProperty("Slot1_PROFINET_Protocol", false);
                    break;
            }

            // This mirrors the slot-1 switch for the second module slot, using the Slot2_ property
            // names.
            switch (Handle.Communication.Slot2)
            {
                case 1:
                    AddProperty("Slot2_PacRS485_Address", false);
                    AddProperty("Slot2_PacRS485_BaudRate", false);
                    AddProperty("Slot2_PacRS485_BitSettings", false);
                    AddProperty("Slot2_PacRS485_Protocol", false);
                    AddProperty("Slot2_PacRS485_ResponseTime", false);
                    break;
                case 2:
                    AddProperty("Slot2_PROFIBUSAddress", false);
                    break;
                case 4:
                    AddProperty("Slot2_PROFINET_MACAddress_1", true);
                    AddProperty("Slot2_PROFINET_MACAddress_2", true);
                    AddProperty("Slot2_PROFINET_MACAddress_3", true);
                    AddProperty("Slot2_PROFINET_IPAddress", false);
                    AddProperty("Slot2_PROFINET_Subnet", false);
                    AddProperty("Slot2_PROFINET_Gateway", false);
                    AddProperty("Slot2_PROFINET_SNTPServer", false);
                    AddProperty("Slot2_PROFINET_StationName", false);
                    AddProperty("Slot2_PROFINET_Protocol", false);
                    break;
            }

            // Kinds other than Ethernet, Serial and Profibus, for example Bluetooth, add no
            // further group.
            switch (InterfaceKind)
            {
                case InterfaceKind.Ethernet:
                    AddDeviceInterfaceEthernet();
                    // The PROFINET groups for both slots are skipped only when the gateway parent
                    // is a UDC.
                    if (handle.GetGatewayParent() == null ||
                        handle.GetGatewayParent().TypeId != TypeId.UDC)
                    {
                        AddDeviceInterfaceProfinetSlot1();
                        AddDeviceInterfaceProfinetSlot2();
                    }
                    // The strategy is initialized after the base, slot, Ethernet and PROFINET
                    // properties are registered. SubnetFirewallProtection is added only
                    // afterwards.
                    m_DhcpValueChangeEvaluationStrategy = new DhcpValueChangeEvaluationStrategy();
                    m_DhcpValueChangeEvaluationStrategy.Initialize(m_Properties);

                    AddProperty("SubnetFirewallProtection", true);
                    break;
                case InterfaceKind.Serial:
                    AddDeviceInterfaceRS485Slot1();
                    AddDeviceInterfaceRS485Slot2();
                    break;
                case InterfaceKind.Profibus:
                    AddDeviceInterfaceProfibusSlot1();
                    AddDeviceInterfaceProfibusSlot2();
                    break;
            }
        }

        /// <summary>
        /// With overModule true the list has four entries, including the two gateway protocols.
        /// Otherwise it offers only Modbus RTU and Seabus serial.
        /// </summary>
        internal override IEnumerable<Tuple<string, SerialProtocolType>> GetProtocols(bool overModule = false)
        {
            if (overModule)
            {
                return GetDropDownEntries<SerialProtocolType>("SerialProtocol",
                    SerialProtocolType.ModbusRTU, SerialProtocolType.SeabusSerial, SerialProtocolType.GatewaySerial, SerialProtocolType.GatewayModbus);
            }
            return GetDropDownEntries<SerialProtocolType>("SerialProtocol", SerialProtocolType.ModbusRTU, SerialProtocolType.SeabusSerial);
        }
    }
}
