/*
 * Chooses Ethernet or serial settings from the handle's DeviceInterface value and adds the
 * matching property set. In the Ethernet case, a DHCP evaluation strategy is initialized over the
 * collected properties.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsPAC2200 : DeviceInterfaceSettings
    {
        /// <summary>
        /// Assigned only in the Ethernet branch, so it stays null for serial devices.
        /// </summary>
        DhcpValueChangeEvaluationStrategy m_DhcpValueChangeEvaluationStrategy;

        internal DeviceInterfaceSettingsPAC2200(IProjectItemHandle handle)
            : base(handle)
        {
            // A value of 0 means Ethernet; every other value gives SerialUndefined, which the
            // switch treats like Serial.
            if (handle.Communication.DeviceInterface == 0)
            {
                InterfaceKind = InterfaceKind.Ethernet;
            }
            else
            {
                InterfaceKind = InterfaceKind.SerialUndefined;
            }

            switch (InterfaceKind)
            {
                case InterfaceKind.Ethernet:
                    AddProperty("DHCP", false, true, PropertyCategoryEnum.UseParent);
                    SetDefaultEthernetInterface(true);
                    AddProperty("SubnetFirewallProtection", true, false, PropertyCategoryEnum.UseParent);
                    AddProperty("HttpPort", false, false, PropertyCategoryEnum.UseParent);
                    // The strategy is created after all Ethernet properties of this branch are
                    // added, so m_Properties already holds DHCP and the default Ethernet entries
                    // when it is passed to Initialize.
                    m_DhcpValueChangeEvaluationStrategy = new DhcpValueChangeEvaluationStrategy();
                    m_DhcpValueChangeEvaluationStrategy.Initialize(m_Properties);
                    break;
                case InterfaceKind.SerialUndefined:
                case InterfaceKind.Serial:
                    AddProperty("RS485_Address", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("RS485_BaudRate", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("RS485_BitSettings", false, false, PropertyCategoryEnum.UseParent);
                    AddProperty("RS485_ResponseTime", false, false, PropertyCategoryEnum.UseParent);
                    AddDeviceInterfaceRS485();
                    break;
            }
        }
    }
}
