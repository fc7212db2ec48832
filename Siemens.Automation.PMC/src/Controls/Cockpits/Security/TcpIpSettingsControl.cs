using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the security cockpit; its logic registers a setter and a value
    /// getter per setting (see SecuritySettingsControl).
    /// </summary>
    public class TcpIpSettingsControl : SecuritySettingsControl
    {
        public void RegisterAction(
            Action<bool> setDhcp, Func<ParameterChannelValueChanges> dhcp,
            Action<int> setTcpPort, Func<ParameterChannelValueChanges> tcpPort,
            Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow("Dhcp", value => setDhcp(value != 0), dhcp);
            AddNumberRow("TcpPort", setTcpPort, tcpPort);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
