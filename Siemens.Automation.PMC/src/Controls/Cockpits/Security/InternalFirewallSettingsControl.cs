using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the security cockpit; its logic registers a setter and a value
    /// getter per setting (see SecuritySettingsControl).
    /// </summary>
    public class InternalFirewallSettingsControl : SecuritySettingsControl
    {
        private readonly string m_Firewall;

        public InternalFirewallSettingsControl()
            : this("Internal")
        {
        }

        protected InternalFirewallSettingsControl(string firewall)
        {
            m_Firewall = firewall;
        }

        public void RegisterAction(
            Action<ushort> setInternalFirewallEnable1, Func<ParameterChannelValueChanges> internalFirewallEnable1,
            Action<ushort> setInternalFirewallEnable2, Func<ParameterChannelValueChanges> internalFirewallEnable2,
            Action<ushort> setInternalFirewallEnale3, Func<ParameterChannelValueChanges> internalFirewallEnale3,
            Action<ushort> setInternalFirewallEnable4, Func<ParameterChannelValueChanges> internalFirewallEnable4,
            Action<ushort> setInternalFirewallEnable5, Func<ParameterChannelValueChanges> internalFirewallEnable5,
            Action<string> setInternalFirewall1, Func<ParameterChannelValueChanges> internalFirewall1,
            Action<string> setInternalFirewall2, Func<ParameterChannelValueChanges> internalFirewall2,
            Action<string> setInternalFirewall3, Func<ParameterChannelValueChanges> internalFirewall3,
            Action<string> setInternalFirewall4, Func<ParameterChannelValueChanges> internalFirewall4,
            Action<string> setInternalFirewall5, Func<ParameterChannelValueChanges> internalFirewall5,
            Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow(m_Firewall + "FirewallEnable1", value => setInternalFirewallEnable1(value), internalFirewallEnable1);
            AddToggleRow(m_Firewall + "FirewallEnable2", value => setInternalFirewallEnable2(value), internalFirewallEnable2);
            AddToggleRow(m_Firewall + "FirewallEnable3", value => setInternalFirewallEnale3(value), internalFirewallEnale3);
            AddToggleRow(m_Firewall + "FirewallEnable4", value => setInternalFirewallEnable4(value), internalFirewallEnable4);
            AddToggleRow(m_Firewall + "FirewallEnable5", value => setInternalFirewallEnable5(value), internalFirewallEnable5);
            AddTextRow(m_Firewall + "Firewall1", setInternalFirewall1, internalFirewall1);
            AddTextRow(m_Firewall + "Firewall2", setInternalFirewall2, internalFirewall2);
            AddTextRow(m_Firewall + "Firewall3", setInternalFirewall3, internalFirewall3);
            AddTextRow(m_Firewall + "Firewall4", setInternalFirewall4, internalFirewall4);
            AddTextRow(m_Firewall + "Firewall5", setInternalFirewall5, internalFirewall5);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
