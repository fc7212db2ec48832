/*
 * Builds the list of communication properties shown for this device. The constructor first works
 * out the effective InterfaceKind from the PC interface passed in, the handle's TCP flag and its
 * gateway parent. It then registers the base Ethernet properties and, depending on the slot-1
 * module code, that module's properties. Last, it adds an interface-specific group through the
 * base helpers. The switch at the end reads InterfaceKind, so InterfaceKind must be settled first.
 * GetTcpProtocols narrows the TCP protocol drop-down when the device sits behind a UDC gateway.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    /// <summary>
    /// Device settings data for PAC3200
    /// </summary>
    public class DeviceInterfaceSettingsPAC3200 : ProfinetModuleCapableDeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsPAC3200(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            // A Step7 PC interface is resolved from the handle's communication. If it is TCP, the
            // kind is Ethernet; otherwise it is Profibus. For example, Step7 with IsTcp false
            // becomes Profibus, and the Profibus slot-1 group is added below.
            if (pcInterface == InterfaceKind.Step7)
            {
                if (handle.Communication.IsTcp) InterfaceKind = InterfaceKind.Ethernet;
                else InterfaceKind = InterfaceKind.Profibus;
            }
            else if (pcInterface == InterfaceKind.Ethernet && handle.GetGatewayParent() != null)
            {
                // Ethernet behind a gateway stays Ethernet only when the gateway parent is a UDC.
                // Any other gateway type turns the device into a Serial device.
                if (handle.GetGatewayParent().TypeId == TypeId.UDC) InterfaceKind = InterfaceKind.Ethernet;
                else InterfaceKind = InterfaceKind.Serial;
            }
            else
            {
                // Every other PC interface is taken as it is, including Ethernet with no gateway
                // parent.
                InterfaceKind = pcInterface;
            }


            AddProperty("IPAddress", false);
            AddProperty("SubnetMask", false);
            AddProperty("Gateway", false);
            AddProperty("Protocol", false);
            AddProperty("MACAddress", true);

            // Slot codes other than 1, 2 and 4 register no slot-1 properties. The second argument
            // is true only for the MAC address entries.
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


            // Interface kinds other than these three, for example Bluetooth, add nothing beyond
            // the properties registered above.
            switch (InterfaceKind)
            {
                case InterfaceKind.Ethernet:
                    AddDeviceInterfaceEthernet();
                    // Behind a UDC gateway, this break skips the PROFINET slot-1 group, so only
                    // the Ethernet group is added. A Step7 TCP device behind a non-UDC gateway is
                    // also Ethernet, and it still gets the PROFINET group.
                    if (handle.GetGatewayParent() != null &&
                        handle.GetGatewayParent().TypeId == TypeId.UDC) break;
                    AddDeviceInterfaceProfinetSlot1();
                    break;
                case InterfaceKind.Serial:
                    AddDeviceInterfaceRS485Slot1();
                    break;
                case InterfaceKind.Profibus:
                    AddDeviceInterfaceProfibusSlot1();
                    break;
            }

        }

        /// <summary>
        /// When the gateway parent is a UDC, the TCP protocol drop-down offers only Modbus TCP. In
        /// every other case it offers Modbus TCP and Seabus TCP, both taken from the "TcpProtocol"
        /// entries.
        /// </summary>
        internal override IEnumerable<Tuple<string, EthernetProtocol>> GetTcpProtocols(bool forParameterSection = true)
        {
            if (Handle.GetGatewayParent() != null&&Handle.GetGatewayParent().TypeId == TypeId.UDC)
            {
                return GetDropDownEntries<EthernetProtocol>("TcpProtocol", EthernetProtocol.ModbusTcp);
            }
            return GetDropDownEntries<EthernetProtocol>("TcpProtocol", EthernetProtocol.ModbusTcp, EthernetProtocol.SeabusTcp);
        }
    }
}
