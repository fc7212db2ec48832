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
            AddToggleRow("InternalFirewallEnable1", value => setInternalFirewallEnable1(value), internalFirewallEnable1);
            AddToggleRow("InternalFirewallEnable2", value => setInternalFirewallEnable2(value), internalFirewallEnable2);
            AddToggleRow("InternalFirewallEnale3", value => setInternalFirewallEnale3(value), internalFirewallEnale3);
            AddToggleRow("InternalFirewallEnable4", value => setInternalFirewallEnable4(value), internalFirewallEnable4);
            AddToggleRow("InternalFirewallEnable5", value => setInternalFirewallEnable5(value), internalFirewallEnable5);
            AddTextRow("InternalFirewall1", setInternalFirewall1, internalFirewall1);
            AddTextRow("InternalFirewall2", setInternalFirewall2, internalFirewall2);
            AddTextRow("InternalFirewall3", setInternalFirewall3, internalFirewall3);
            AddTextRow("InternalFirewall4", setInternalFirewall4, internalFirewall4);
            AddTextRow("InternalFirewall5", setInternalFirewall5, internalFirewall5);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
