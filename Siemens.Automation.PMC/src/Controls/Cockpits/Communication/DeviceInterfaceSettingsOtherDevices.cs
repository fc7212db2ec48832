/*
 * Builds, for each kind of device, the list of communication properties that a settings view shows
 * and the interface kind that it reports. Each class has only a constructor. It passes the project
 * item handle to the DeviceInterfaceSettings base, sets InterfaceKind and sometimes
 * IsGatewayRequired, and registers properties by name through AddProperty or the
 * AddDeviceInterface helpers. The 3WL class branches the most. It picks its properties from the PC
 * interface passed in, the device's Slot1 value and its COM parameter, and it writes COM or
 * DeviceInterface back to the item. The CDC class also attaches a DHCP evaluation strategy once
 * its properties exist.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsSentron3WL : DeviceInterfaceSettings
    {
        /// <summary>
        /// Reads the upper limit from the ModbusAddress entry in the parameter set of the device's
        /// type rather than from a fixed value. The entry is cast to Property, so an entry of
        /// another type throws InvalidCastException, and MaxValue is then converted with
        /// Convert.ToInt32.
        /// </summary>
        internal override int ModbusAddressMaxValue { get { return System.Convert.ToInt32(((Siemens.Automation.PMC.Business.Properties.Property)Handle.TypeId.GetParameterSet().DictionaryProperties["ModbusAddress"]).MaxValue); } }

        /// <summary>
        /// Runs two independent switches. The first adds a COM port interface chosen by Slot1, and
        /// the second adds properties for the PC interface in use. Example: Slot1 = 1 with
        /// pcInterface Ethernet adds the COM16 interface, then takes the else branch below and adds
        /// the Modbus serial properties with DeviceInterface = 1.
        /// </summary>
        internal DeviceInterfaceSettingsSentron3WL(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            // Only Slot1 values 0 and 1 add a COM interface here; any other value adds none,
            // including 3, which the Ethernet case checks for.
            switch (handle.Communication.Slot1)
            {
                case 0:
                    AddDeviceInterfaceCOM15();
                    break;
                case 1:
                    AddDeviceInterfaceCOM16();
                    break;
            }

            switch (pcInterface)
            {
                case InterfaceKind.Profibus:
                case InterfaceKind.Step7:
                    {
                        // Step7 is folded into Profibus, so both PC interfaces report
                        // InterfaceKind.Profibus.
                        InterfaceKind = InterfaceKind.Profibus;
                        AddProperty("ProfibusAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                        // COM is set to 0 on the raw body, the same value that the
                        // SerialTD400/Bluetooth case tests before it adds ProfibusAddress.
                        Handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").SetValueRaw(0);
                    }
                    break;
                case InterfaceKind.Ethernet:
                    {
                        // Only Slot1 = 3 takes the direct Ethernet branch. Every other slot value
                        // falls to the else branch, which marks a gateway as required and reports
                        // Serial with Modbus properties even though the PC side is Ethernet.
                        if (handle.Communication.Slot1 == 3)
                        {
                            InterfaceKind = InterfaceKind.Ethernet;
                            SetDefaultEthernetInterface(true);
                            AddProperty("MACAddressP1", true, false, PropertyCategoryEnum.UseParent);
                            AddProperty("MACAddressP2", true, false, PropertyCategoryEnum.UseParent);
                            AddProperty("StationName", false, false, PropertyCategoryEnum.UseParent);
                            AddProperty("VersionFirmwareBinary", true, false, PropertyCategoryEnum.UseParent);
                            // DeviceInterface records on the item which branch was taken: 0 for
                            // this direct Ethernet branch and 1 for the gateway branch below.
                            Handle.Communication.DeviceInterface = 0;
                        }
                        else
                        {
                            IsGatewayRequired = true;
                            InterfaceKind = InterfaceKind.Serial;
                            AddProperty("ModbusAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("CommunicationBaudRate", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("CommunicationBitSettings", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            Handle.Communication.DeviceInterface = 1;

                        }
                    }
                    break;
                case InterfaceKind.SerialTD400:
                case InterfaceKind.Bluetooth:
                    {
                        // The reported kind mirrors the PC interface, so Bluetooth is kept and not
                        // folded into SerialTD400.
                        InterfaceKind = pcInterface == InterfaceKind.SerialTD400 ? InterfaceKind.SerialTD400 : InterfaceKind.Bluetooth;
                        // The three checks below each read COM afresh and compare it with 3, 1 and
                        // 0. One value can match at most one of them, so at most one group of
                        // properties is added, and any other COM value adds nothing in this case.
                        if (handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").Value.ToInt() == 3)
                        {
                            AddProperty("IPAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("Port", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("SubnetMask", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("Gateway", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("Protocol", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("MACAddress", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("MACAddressP1", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("MACAddressP2", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("StationName", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("VersionFirmwareBinary", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                        }

                        if (handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").Value.ToInt() == 1)
                        {
                            AddProperty("ModbusAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("CommunicationBaudRate", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                            AddProperty("CommunicationBitSettings", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                        }

                        // For COM = 0, ProfibusAddress is added unless the gateway parent's TypeId
                        // is TD400.
                        if (handle.GetGatewayParent().ToNotNull().TypeId != TypeId.TD400
                            && handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").Value.ToInt() == 0)
                        {
                            AddProperty("ProfibusAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                        }
                    }
                    break;
                default:
                    {
                        // Any other PC interface falls back to serial Modbus with address, baud
                        // rate and bit settings, without setting IsGatewayRequired or
                        // DeviceInterface.
                        InterfaceKind = InterfaceKind.Serial;
                        AddProperty("ModbusAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                        AddProperty("CommunicationBaudRate", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                        AddProperty("CommunicationBitSettings", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
                    }
                    break;
            }
        }
    }

    public class DeviceInterfaceSettingsTD500 : DeviceInterfaceSettings
    {
        /// <summary>
        /// Always reports SerialTD500 and adds only the USB device interface.
        /// </summary>
        internal DeviceInterfaceSettingsTD500(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.SerialTD500;
            AddDeviceInterfaceUSB();
        }
    }

    public class DeviceInterfaceSettingsTD400 : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsTD400(IProjectItemHandle handle, InterfaceKind pcInterface) : base(handle)
        {
            // Starts as SerialTD400 and switches to Bluetooth only when the PC interface is
            // Bluetooth. The USB interface is added in both cases.
            InterfaceKind = InterfaceKind.SerialTD400;
            if (pcInterface == InterfaceKind.Bluetooth)
            {
                InterfaceKind = InterfaceKind.Bluetooth;
            }
            AddDeviceInterfaceUSB();
        }
    }

    public class DeviceInterfaceSettingsUMG : DeviceInterfaceSettings
    {
        /// <summary>
        /// This class and the SEM3, BCM and third-party classes below share the same setup:
        /// Ethernet kind plus the Ethernet device interface, with no extra properties of their own.
        /// </summary>
        internal DeviceInterfaceSettingsUMG(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.Ethernet;
            AddDeviceInterfaceEthernet();
        }
    }

    public class DeviceInterfaceSettingsSEM3 : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsSEM3(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.Ethernet;
            AddDeviceInterfaceEthernet();
        }
    }

    public class DeviceInterfaceSettingsBCM : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsBCM(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.Ethernet;
            AddDeviceInterfaceEthernet();
        }
    }

    public class DeviceInterfaceSettingsThirdPartyDevice : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsThirdPartyDevice(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.Ethernet;
            AddDeviceInterfaceEthernet();
        }
    }

    public class DeviceInterfaceSettingsCDC : DeviceInterfaceSettings
    {
        /// <summary>
        /// Created once in the constructor and held for the lifetime of this settings object.
        /// </summary>
        DhcpValueChangeEvaluationStrategy m_DhcpValueChangeEvaluationStrategy;

        internal DeviceInterfaceSettingsCDC(IProjectItemHandle handle) : base(handle)
        {
            InterfaceKind = InterfaceKind.Ethernet;
            // DHCP is the only property in this file registered with the third AddProperty
            // argument set to true.
            AddProperty("DHCP", false, true, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("IPAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("SubnetMask", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("Gateway", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("Port", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("MACAddress", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("Protocol", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddDeviceInterfaceEthernet();

            // Created after every AddProperty and AddDeviceInterfaceEthernet call, so m_Properties
            // already holds the DHCP flag and the address entries when Initialize receives it.
            m_DhcpValueChangeEvaluationStrategy = new DhcpValueChangeEvaluationStrategy();
            m_DhcpValueChangeEvaluationStrategy.Initialize(m_Properties);
        }
    }

    public class DeviceInterfaceSettingsUDC : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsUDC(IProjectItemHandle handle) : base(handle)
        {
            // Registers two parallel sets of network settings, one prefixed External and one
            // Internal. Each set has an address, a Modbus gateway service port, an HTTP port, a
            // netmask, a gateway, a MAC address and a DNS entry. Only the two MAC entries and
            // CommunicationInterfaceType pass true as the second AddProperty argument.
            InterfaceKind = InterfaceKind.Ethernet;
            AddProperty("ExternalIpAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("ExternalModbusGatewayServicePort", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("ExternalHttpPort", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("ExternalNetmask", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("ExternalGateway", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("ExternalMacAddress", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("ExternalDns", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("InternalIpAddress", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("InternalModbusGatewayServicePort", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("InternalHttpPort", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("InternalNetmask", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("InternalGateway", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("InternalMacAddress", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("InternalDns", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("CommunicationInterfaceType", true, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);

            AddDeviceInterfaceEthernet();
        }
    }

    public class DeviceInterfaceSettingsAUXCOM : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsAUXCOM(IProjectItemHandle handle) : base(handle)
        {
            // Requires a gateway yet reports Ethernet, and adds its own three properties before
            // the Ethernet device interface.
            IsGatewayRequired = true;
            InterfaceKind = InterfaceKind.Ethernet;
            AddProperty("DEVICE_ADDRESS", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("PARAM_ZIGBEE_INSTALLATION_CODE", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddProperty("PARAM_MAC_ADDRESS", false, false, DeviceInterfaceSettings.PropertyCategoryEnum.UseParent);
            AddDeviceInterfaceEthernet();

        }
    }

    public class DeviceInterfaceSettingsSMARTFUSE : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsSMARTFUSE(IProjectItemHandle handle) : base(handle)
        {
            // This class and the two below only mark a gateway as required and report Ethernet;
            // they register no properties and no device interface.
            IsGatewayRequired = true;
            InterfaceKind = InterfaceKind.Ethernet;
        }
    }

    public class DeviceInterfaceSettingsMCBAFDDEM : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsMCBAFDDEM(IProjectItemHandle handle) : base(handle)
        {
            IsGatewayRequired = true;
            InterfaceKind = InterfaceKind.Ethernet;
        }
    }

    public class DeviceInterfaceSettingsMCBEM : DeviceInterfaceSettings
    {
        internal DeviceInterfaceSettingsMCBEM(IProjectItemHandle handle) : base(handle)
        {
            IsGatewayRequired = true;
            InterfaceKind = InterfaceKind.Ethernet;
        }
    }
}
