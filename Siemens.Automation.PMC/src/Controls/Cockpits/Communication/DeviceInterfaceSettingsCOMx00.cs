/*
 * Builds the communication page for a COMx00 device. The constructor first picks InterfaceKind
 * from the PC interface and any gateway parent. It then lists the Ethernet properties and, going
 * by the module in slot 1, that module's properties. Finally it offers the dropdown choices that
 * fit the chosen kind. The serial protocol list is narrowed to one entry.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsCOMx00 : ProfinetModuleCapableDeviceInterfaceSettings
    {     
        /// <summary>
        /// InterfaceKind must be set before the last switch, because that switch reads it to decide
        /// which dropdown entries to offer.
        /// </summary>
        internal DeviceInterfaceSettingsCOMx00(IProjectItemHandle handle, InterfaceKind pcInterface)
            : base(handle)
        {
            // Over Step7 the kind follows the device's stored TCP flag: Ethernet if TCP, otherwise
            // Profibus.
            if (pcInterface == InterfaceKind.Step7)
            {
                InterfaceKind = Handle.Communication.IsTcp ? InterfaceKind.Ethernet : InterfaceKind.Profibus;
            }
            else if (pcInterface == InterfaceKind.Ethernet && handle.GetGatewayParent() != null)
            {
                // Behind a UDC gateway the device stays on Ethernet; behind any other gateway it
                // is reached over serial.
                InterfaceKind = handle.GetGatewayParent().TypeId == TypeId.UDC ? InterfaceKind.Ethernet : InterfaceKind.Serial;
            }
            else
            {
                // Any PC interface other than Step7 or gateway-backed Ethernet passes through
                // unchanged. A kind with no case in the last switch, such as Fsb, leaves the
                // dropdown empty.
                InterfaceKind = pcInterface;
            }

            // These match SetDefaultEthernetInterface without Port, and they are added for every
            // interface kind, not only Ethernet.
            AddProperty("IPAddress");
            AddProperty("SubnetMask");
            AddProperty("Gateway");
            AddProperty("Protocol");
            AddProperty("MACAddress", true);

            // Module properties are listed for slot 1 only, and only for a module that is present.
            switch (Handle.Communication.Slot1)
            {
                case ModuleType.Rs485: //RS485
                    AddProperty("BDS_SERIAL_PORT1_UNITID");
                    AddProperty("BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_TRANSFER_RATE");
                    AddProperty("BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_CONFIGURATION");
                    AddProperty("BDS_SERIAL_PORT1_PARAMETER/BDS_SERIAL_PARAMETER_RESPONSETIME");
                    break;
                case ModuleType.Profibus: //Profibus
                    AddProperty("SCRATCHPAD_MODULE_0_PROFIBUS_PowerConfig_SCRATCHPAD_PROFIBUS_PROFIBUS_ADDRESS");
                    break;
                case ModuleType.Profinet: //Profinet
                    // The three Profinet MAC addresses are read-only, while the module's IP,
                    // subnet, gateway, SNTP and station name stay editable.
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_MAC_ADDRESS_1_MAC_ADDR", true);
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_MAC_ADDRESS_2_MAC_ADDR", true);
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_MAC_ADDRESS_3_MAC_ADDR", true);
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR");
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_SUBNET_IPV4_ADDR");
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_GATEWAY_IPV4_ADDR");
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_SNTP_SERVER_IPV4_ADDR");
                    AddProperty("SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_STATION_NAME");
                    break;
            }

            // For example, with an Ethernet PC and no gateway, the dropdown offers "RJ45" and
            // "ProfinetSlot1". Behind a UDC gateway, it offers only "RJ45".
            switch (InterfaceKind)
            {
                case InterfaceKind.Ethernet:

                    AddDeviceInterfaceEthernet();

                    // The Profinet slot 1 choice is not offered behind a UDC gateway.
                    if ((handle.GetGatewayParent() == null || handle.GetGatewayParent().TypeId != TypeId.UDC))
                    {
                        AddDeviceInterfaceProfinetSlot1();
                    }

                    break;
                case InterfaceKind.SerialUndefined:
                // The serial kind set for a non-UDC gateway lands here. Choosing "RS485Slot1"
                // makes SetDeviceInterface put RS485 in slot 1 and reset slot 2.
                case InterfaceKind.Serial:

                    AddDeviceInterfaceRS485Slot1();

                    break;
                // This kind is reached from Step7 when the stored TCP flag is off, or from a
                // Profibus PC interface.
                case InterfaceKind.Profibus:

                    AddDeviceInterfaceProfibusSlot1();

                    break;
            }
        }


        internal override IEnumerable<Tuple<string, SerialProtocolType>> GetProtocols(bool overModule = false)
        {
            // Only Modbus RTU can be chosen as the serial protocol.
            return GetDropDownEntries<SerialProtocolType>("SerialProtocol", SerialProtocolType.ModbusRTU);
        }
    }
}
