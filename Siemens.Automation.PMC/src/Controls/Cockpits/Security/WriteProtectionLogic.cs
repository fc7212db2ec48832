/*
 * Shows a device's hardware write-protection status through an IProtectionControl, backed by one
 * ParameterChannel. The constructor registers the control's callbacks, checks the channel in,
 * subscribes to its changes and reads the current value. Later reads are triggered by the device's
 * security-settings event. Each received value is checked for channel errors before the control
 * refreshes. Close checks the channel out and drops the device subscription.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public class WriteProtectionLogic : ISecurityLogic
    {
        private readonly IProtectionControl m_Control;
        private readonly SecurityDisplayControl m_Parent;
        private readonly Device m_Device;
        private readonly ParameterChannel m_HardwareProtectionStatus;

        public WriteProtectionLogic(SecurityDisplayControl parent, IProtectionControl control, Device device)
        {
            m_Control = control;
            m_Parent = parent;
            m_Device = device;
            // The lambdas read m_HardwareProtectionStatus when they run, not when registered. The
            // first writes the chosen status to the channel, and the second reports the channel's
            // pending Changes.
            m_Control.RegisterAction(protectionStatus =>
            {
                m_HardwareProtectionStatus.SetValue(protectionStatus);
            }, () => m_HardwareProtectionStatus.Changes, () => false);


            
            m_HardwareProtectionStatus = new ParameterChannel(m_Device, "HarwareWriteProtectionStatus", "HarwareWriteProtection");
            m_HardwareProtectionStatus.CheckIn();
            m_HardwareProtectionStatus.ValueChanged += ProtectionStatusValueReceived;

            m_HardwareProtectionStatus.UpdateValueFromParameter();

            m_Control.SetVisibility(Runtime.Runtime.Running);

            m_Device.SecuritySettingsUpdated += OnSecuritySettingsUpdated;
        }

        private void OnSecuritySettingsUpdated(object o, EventArgs eventArgs)
        {
            m_HardwareProtectionStatus.UpdateValueFromParameter();
        }

        public void Close()
        {
            m_HardwareProtectionStatus.CheckOut();
            m_Device.SecuritySettingsUpdated -= OnSecuritySettingsUpdated;
        }

        private void ProtectionStatusValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_HardwareProtectionStatus.Channel);
            m_Control.UpdateControl(true);
        }

        public void RuntimeModeChanged(bool running)
        {
            m_Control.SetVisibility(running);
        }

        public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            // This is the one channel checked in by the constructor and released by Close.
            yield return m_HardwareProtectionStatus.Channel;
        }
    }
}
