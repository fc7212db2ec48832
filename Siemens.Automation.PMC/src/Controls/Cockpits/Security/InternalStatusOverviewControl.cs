using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the security cockpit; its logic registers a setter and a value
    /// getter per setting (see SecuritySettingsControl).
    /// </summary>
    public class InternalStatusOverviewControl : SecuritySettingsControl
    {
        public void RegisterAction(
            Action<ushort> setInternalIdentification, Func<ParameterChannelValueChanges> internalIdentification,
            Action<ushort> setInternalDeviceMoniroting, Func<ParameterChannelValueChanges> internalDeviceMoniroting,
            Action<ushort> setInternalArchive, Func<ParameterChannelValueChanges> internalArchive,
            Action<ushort> setInternalGatewayService, Func<ParameterChannelValueChanges> internalGatewayService,
            Action<int> setGatewayPort, Func<ParameterChannelValueChanges> gatewayPort,
            Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow("InternalIdentification", value => setInternalIdentification(value), internalIdentification);
            AddToggleRow("InternalDeviceMoniroting", value => setInternalDeviceMoniroting(value), internalDeviceMoniroting);
            AddToggleRow("InternalArchive", value => setInternalArchive(value), internalArchive);
            AddToggleRow("InternalGatewayService", value => setInternalGatewayService(value), internalGatewayService);
            AddNumberRow("GatewayPort", setGatewayPort, gatewayPort);
            WaitingForUserAction = waitingForUserAction;
        }
    }
}
