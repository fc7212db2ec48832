using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the security cockpit; its logic registers a setter and a value
    /// getter per setting (see SecuritySettingsControl).
    /// </summary>
    public class SubnetProtectionControl : SecuritySettingsControl
    {
        public void RegisterAction(
            Action<ushort> setSubnetProtection, Func<ParameterChannelValueChanges> subnetProtection,
            Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow("SubnetProtection", value => setSubnetProtection(value), subnetProtection);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
