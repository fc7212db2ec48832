/*
 * Chooses the interface kind from the PC interface and registers the properties for the modules in
 * slots 1 and 2. Only slot code 2 adds properties, using the ComProfinet_0 prefix for slot 1 and
 * ComProfinet_1 for slot 2. The Ethernet and Serial cases register the same module properties, and
 * Ethernet also adds ActiveCommunicationRole. Bluetooth only sets the kind. Any other PC interface
 * falls back to Ethernet, adds no properties and writes 0 to the handle's DeviceInterface.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsSentron3WA : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsSentron3WA(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            switch (pcInterface)
            {
                case InterfaceKind.Ethernet:
                    InterfaceKind = InterfaceKind.Ethernet;
                    // ActiveCommunicationRole is registered only on the Ethernet path. Like the
                    // MAC entries, it is added with true as the second argument.
                    AddProperty("ActiveCommunicationRole", true);
                    IsGatewayRequired = false;
                    // Only slot code 2 registers the ComProfinet_0 group; any other code adds
                    // nothing for slot 1.
                    switch (Handle.Communication.Slot1)
                    {
                        case 2:
                            AddProperty("ComProfinet_0_CONF_COM_IPv4_SUITE_Host_Address", false);
                            AddProperty("ComProfinet_0_CONF_COM_IPv4_SUITE_Subnet_Mask", false);
                            AddProperty("ComProfinet_0_CONF_COM_IPv4_SUITE_Gateway_Address", false);
                            AddProperty("ComProfinet_0_CONF_COM_MODBUS_TCP_PORT", false);
                            AddProperty("ComProfinet_0_CONF_COM_MAC_ADDR_A", true);
                            AddProperty("ComProfinet_0_CONF_COM_MAC_ADDR_B", true);
                            AddProperty("ComProfinet_0_CONF_COM_MAC_ADDR_C", true);
                            AddProperty("ComProfinet_0_CONF_COM_PROFINET_DEVICE_NAME", false);
                            break;
                    }
                    // Slot 2 uses the same code 2 check but the ComProfinet_1 names.
                    switch (Handle.Communication.Slot2)
                    {
                        case 2:
                            AddProperty("ComProfinet_1_CONF_COM_IPv4_SUITE_Host_Address", false);
                            AddProperty("ComProfinet_1_CONF_COM_IPv4_SUITE_Subnet_Mask", false);
                            AddProperty("ComProfinet_1_CONF_COM_IPv4_SUITE_Gateway_Address", false);
                            AddProperty("ComProfinet_1_CONF_COM_MODBUS_TCP_PORT", false);
                            AddProperty("ComProfinet_1_CONF_COM_MAC_ADDR_A", true);
                            AddProperty("ComProfinet_1_CONF_COM_MAC_ADDR_B", true);
                            AddProperty("ComProfinet_1_CONF_COM_MAC_ADDR_C", true);
                            AddProperty("ComProfinet_1_CONF_COM_PROFINET_DEVICE_NAME", false);
                            break;
                    }
                    break;
                // The Serial path registers the same module groups as Ethernet but without
                // ActiveCommunicationRole.
                case InterfaceKind.Serial:
                    IsGatewayRequired = false;
                    InterfaceKind = InterfaceKind.Serial;
                    switch (Handle.Communication.Slot1)
                    {
                        case 2:
                            AddProperty("ComProfinet_0_CONF_COM_IPv4_SUITE_Host_Address", false);
                            AddProperty("ComProfinet_0_CONF_COM_IPv4_SUITE_Subnet_Mask", false);
                            AddProperty("ComProfinet_0_CONF_COM_IPv4_SUITE_Gateway_Address", false);
                            AddProperty("ComProfinet_0_CONF_COM_MODBUS_TCP_PORT", false);
                            AddProperty("ComProfinet_0_CONF_COM_MAC_ADDR_A", true);
                            AddProperty("ComProfinet_0_CONF_COM_MAC_ADDR_B", true);
                            AddProperty("ComProfinet_0_CONF_COM_MAC_ADDR_C", true);
                            AddProperty("ComProfinet_0_CONF_COM_PROFINET_DEVICE_NAME", false);
                            break;
                    }
                    switch (Handle.Communication.Slot2)
                    {
                        case 2:
                            AddProperty("ComProfinet_1_CONF_COM_IPv4_SUITE_Host_Address", false);
                            AddProperty("ComProfinet_1_CONF_COM_IPv4_SUITE_Subnet_Mask", false);
                            AddProperty("ComProfinet_1_CONF_COM_IPv4_SUITE_Gateway_Address", false);
                            AddProperty("ComProfinet_1_CONF_COM_MODBUS_TCP_PORT", false);
                            AddProperty("ComProfinet_1_CONF_COM_MAC_ADDR_A", true);
                            AddProperty("ComProfinet_1_CONF_COM_MAC_ADDR_B", true);
                            AddProperty("ComProfinet_1_CONF_COM_MAC_ADDR_C", true);
                            AddProperty("ComProfinet_1_CONF_COM_PROFINET_DEVICE_NAME", false);
                            break;
                    }
                    break;
                // Bluetooth adds no properties and does not change IsGatewayRequired.
                case InterfaceKind.Bluetooth:
                    InterfaceKind = InterfaceKind.Bluetooth;
                    break;
                // Any other PC interface, for example Profibus or Step7, becomes Ethernet with no
                // gateway and no properties.
                default:
                    InterfaceKind = InterfaceKind.Ethernet;
                    IsGatewayRequired = false;
                    // The constructor also writes to the handle's shared communication data here,
                    // resetting DeviceInterface to 0.
                    Handle.Communication.DeviceInterface = 0;
                    break;
            }
        }
    }
}
