/*
 * Ties a subnet protection control to one device parameter channel, which is checked in at
 * construction and checked out in Close. Values set from the control are written through the
 * channel, and each ValueChanged event runs the cockpit's channel error check and then refreshes
 * the control. The channel is reread from the parameter when it is created and again whenever the
 * device raises SecuritySettingsUpdated. Control visibility follows the runtime running state.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security {
  public class SubnetProtectionLogic : ISecurityLogic {
    private readonly SubnetProtectionControl m_Control;
    private readonly SecurityDisplayControl m_Parent;
    private readonly Device m_Device;
    private readonly ParameterChannel m_SubnetProtectionStatus;

    public SubnetProtectionLogic(SecurityDisplayControl parent, SubnetProtectionControl control , Device device) {
      m_Control = control;
      m_Parent = parent;
      m_Device = device;

      // The lambda reads m_SubnetProtectionStatus when it is invoked, not now, so it sees the
      // channel assigned below.
      m_Control.RegisterAction(SetSubnetProtection, () => m_SubnetProtectionStatus.Changes , () => false);

      m_SubnetProtectionStatus = new ParameterChannel(device, "SubnetFirewallProtectionStatus", "SubnetFirewallProtection" );
      m_SubnetProtectionStatus.CheckIn();
      // The handler is attached before the first read from the parameter, so a ValueChanged raised
      // by that read reaches it.
      m_SubnetProtectionStatus.ValueChanged += ProtectionStatusValueReceived;
      m_SubnetProtectionStatus.UpdateValueFromParameter();

      m_Control.SetVisibility(Runtime.Runtime.Running);
      m_Device.SecuritySettingsUpdated += OnSecuritySettingsUpdated;
    }

    private void SetSubnetProtection(ushort subnetProtectionStatus){
      m_SubnetProtectionStatus.SetValue( subnetProtectionStatus );
    } // SetSubnetProtection

    private void OnSecuritySettingsUpdated(Object o, EventArgs eventArgs) {
      m_SubnetProtectionStatus.UpdateValueFromParameter();
    } // OnSecuritySettingsUpdated

    /// <summary>
    /// Undoes the check-in and the device subscription. Without the unsubscribe, the device event
    /// would keep this object reachable and keep rereading the channel.
    /// </summary>
    public void Close() {
      m_SubnetProtectionStatus.CheckOut();
      m_Device.SecuritySettingsUpdated -= OnSecuritySettingsUpdated;
    } // Close

    public void RuntimeModeChanged(Boolean running) {
      m_Control.SetVisibility(running);
    } // RuntimeModeChanged

    private void ProtectionStatusValueReceived(object sender, EventArgs e) {
      m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_SubnetProtectionStatus.Channel);
      m_Control.UpdateControl(true);
    }

    public IEnumerable<IRuntimeInfo> GetCheckedInChannels() {
      // Yields only the single channel this logic checked in.
      yield return m_SubnetProtectionStatus.Channel;
    }
  }
} // Siemens.Automation.PMC.Controls.Cockpits.Security
