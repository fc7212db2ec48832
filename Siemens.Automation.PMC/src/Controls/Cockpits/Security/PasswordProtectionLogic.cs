using Siemens.Automation.PMC.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC2200;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.UDC;
using Siemens.Automation.PMC.Business.Devices.PAC3220;
using Siemens.Automation.PMC.Business.Devices.PAC3120;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Shows and writes the password protection level of one device; stored values are normalised
    /// through ProtectionValue so the control sees the same scale for every device family.
    /// </summary>
    public class PasswordProtectionLogic : ISecurityLogic
    {
      /// <summary>
      /// Reference to the control
      /// </summary>
      private readonly IProtectionControl m_Control;

      /// <summary>
      /// Reference to the device of which password protection setting is displayed/modified
      /// </summary>
      private readonly Device m_Device;

      /// <summary>
      /// Reference to the parent.
      /// </summary>
      private readonly SecurityDisplayControl m_Parent;

      /// <summary>
      /// Creates and manages channel regarding "passwordProtectionStatus"
      /// </summary>
      private ParameterChannel m_ProtectionStatus;

      /// <summary>
      /// Holds raw value obtained from field of "passwordProtectionStatus" parameter-channel.
      /// </summary>
      private ParameterChannelValueChanges m_ProtectionLevel;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="parent"></param>
      /// <param name="control"></param>
      /// <param name="device"></param>
      public PasswordProtectionLogic(SecurityDisplayControl parent, IProtectionControl control, Device device)
      {
        m_Parent = parent;
        m_Control = control;
        m_Device = device;

        // m_ProtectionLevel stays null until the first value arrives, so the getter can return
        // null before then.
        m_Control.RegisterAction(SetProtection, () => m_ProtectionLevel, () => false);

        m_ProtectionStatus = new ParameterChannel(
          m_Device,
          "PasswordProtectionStatus",
          "PasswordProtection");

        m_ProtectionStatus.CheckIn();
        m_ProtectionStatus.ValueChanged += ProtectionStatusValueReceived;

        // Pulled after the handler is attached so the first value is already normalised and shown.
        m_ProtectionStatus.UpdateValueFromParameter();
        m_Control.SetVisibility(Siemens.Automation.PMC.Runtime.Runtime.Running);
        m_Device.SecuritySettingsUpdated += OnSecuritySettingsUpdated;
      }


      /// <summary>
      /// Called when the security settings have changed (and thus new values are available)
      /// </summary>
      /// <param name="o"></param>
      /// <param name="eventArgs"></param>
      private void OnSecuritySettingsUpdated(object o, EventArgs eventArgs)
      {
        m_ProtectionStatus.UpdateValueFromParameter();
      }

      public void Close()
      {
        m_ProtectionStatus.CheckOut();
        m_Device.SecuritySettingsUpdated -= OnSecuritySettingsUpdated;
      }

      /// <summary>
      /// Event handler to handle continuously read value of "passwordProtectionStatus" field.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ProtectionStatusValueReceived(object sender, EventArgs e)
      {
        m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ProtectionStatus.Channel);

        // The changes object is normalised in place before the control reads it through the
        // registered getter.
        m_ProtectionLevel = m_ProtectionStatus.Changes;

        // Both the channel and the stored property value are mapped, so non-PAC devices report 2
        // for any protection instead of their raw value.
        m_ProtectionLevel.ChannelValue = ProtectionValue.GetValue(m_Device, m_ProtectionLevel.ChannelValue);
        m_ProtectionLevel.PropertyValue = ProtectionValue.GetValue(m_Device, m_ProtectionLevel.PropertyValue);

        m_Control.UpdateControl(true);
      }

      /// <summary>
      /// Sets the value of write-enabled protection field.
      /// </summary>
      /// <param name="protectionTypeValue"></param>
      private void SetProtection(ushort protectionTypeValue)
      {
        // The value is written unchanged, so the caller passes the device's own encoding.
        m_ProtectionStatus.SetValue(protectionTypeValue);
      }

      public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
      {
        yield return m_ProtectionStatus.Channel;
      }

      public void RuntimeModeChanged(bool running)
      {
        m_Control.SetVisibility(running);
      }
    }
}
