using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the security cockpit; its logic registers a setter and a value
    /// getter per setting (see SecuritySettingsControl).
    /// </summary>
    public class ExternalStatusOverviewControl : SecuritySettingsControl
    {
        public void RegisterAction(
            Action<ushort> setExternalWriteProtection, Func<ParameterChannelValueChanges> externalWriteProtection,
            Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow("ExternalWriteProtection", value => setExternalWriteProtection(value), externalWriteProtection);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
