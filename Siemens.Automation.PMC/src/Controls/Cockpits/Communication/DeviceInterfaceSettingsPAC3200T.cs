/*
 * Builds fixed Ethernet settings: DHCP, the default Ethernet interface, firewall protection and
 * HTTP port, then hands the collected properties to a DHCP evaluation strategy. No requested
 * interface is taken, so the same set is built for every handle.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsPAC3200T : DeviceInterfaceSettings
    {
        DhcpValueChangeEvaluationStrategy m_DhcpValueChangeEvaluationStrategy;

        internal DeviceInterfaceSettingsPAC3200T(Siemens.Automation.PMC.Business.IProjectItemHandle handle)
            : base(handle)
        {
            AddProperty("DHCP", false, true, PropertyCategoryEnum.UseParent);
            base.SetDefaultEthernetInterface(true);
            AddProperty("SubnetFirewallProtection", true, false, PropertyCategoryEnum.UseParent);
            AddProperty("HttpPort", false, false, PropertyCategoryEnum.UseParent);
            m_DhcpValueChangeEvaluationStrategy = new DhcpValueChangeEvaluationStrategy();
            m_DhcpValueChangeEvaluationStrategy.Initialize(m_Properties);
        }
    }
}
