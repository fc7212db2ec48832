using Siemens.Automation.PMC.Business;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Shows and writes the DHCP state and Modbus TCP port of one device through two checked-in
    /// parameter channels.
    /// </summary>
    public class TcpIpSettingsLogic : ISecurityLogic 
    {
      /// <summary>
      /// Reference to the control
      /// </summary>
      private readonly TcpIpSettingsControl m_Control;

      /// <summary>
      /// Reference to the parent.
      /// </summary>
      private readonly SecurityDisplayControl m_Parent;

      /// <summary>
      /// The device of which network settings are displayed.
      /// </summary>
      private readonly Device m_Device;

      /// <summary>
      /// Creates and manages channel regarding "DHCP"
      /// </summary>
      private readonly ParameterChannel m_Dhcp;

      /// <summary>
      /// Creates and manages channel regarding "portNumber"
      /// </summary>
      private readonly ParameterChannel m_TcpPort;

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="parent"></param>
      /// <param name="control"></param>
      /// <param name="device"></param>
      public TcpIpSettingsLogic(SecurityDisplayControl parent, TcpIpSettingsControl control, Device device)
      {
        m_Control = control;
        m_Parent = parent;
        m_Device = device;

        // The getter lambdas are only invoked later, so registering before m_Dhcp and m_TcpPort
        // are assigned is fine; calling them inside RegisterAction would see null.
        m_Control.RegisterAction(SetDhcp, () => m_Dhcp.Changes, SetTcpPort, () => m_TcpPort.Changes, () => false); 

        m_Dhcp = new ParameterChannel(device, "DhcpState", "DHCP");
        m_Dhcp.CheckIn();
        m_Dhcp.ValueChanged += DhcpStatusValueReceived;

        m_TcpPort = new ParameterChannel(device, "ModbusTcpPort", "Port");
        m_TcpPort.CheckIn();
        m_TcpPort.ValueChanged += TcpPortValueReceived;

        // Initial values are pulled only after the ValueChanged handlers are attached, so the
        // first update already reaches the control.
        m_Dhcp.UpdateValueFromParameter();
        m_TcpPort.UpdateValueFromParameter();
        // The panel is shown only while the runtime is running; RuntimeModeChanged keeps this in
        // step afterwards.
        m_Control.SetVisibility(Runtime.Runtime.Running);
        m_Device.SecuritySettingsUpdated += OnSecuritySettingsUpdated;
      }


      /// <summary>
      /// Called when the security settings have changed (and thus new values are available)
      /// </summary>
      /// <param name="o"></param>
      /// <param name="eventArgs"></param>
      private void OnSecuritySettingsUpdated(object o, EventArgs eventArgs)
      {
        m_Dhcp.UpdateValueFromParameter();
        m_TcpPort.UpdateValueFromParameter();
      }

      public void Close()
      {
        // Both channels checked in by the constructor are checked out here, and the device event
        // is detached so this instance stops receiving updates.
        m_Dhcp.CheckOut();
        m_TcpPort.CheckOut();
        m_Device.SecuritySettingsUpdated -= OnSecuritySettingsUpdated;
      }

      /// <summary>
      /// Event handler to handle continuously read value of "DHCP" field.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void DhcpStatusValueReceived(object sender, EventArgs e)
      {
        // Any channel error is reported before the control redraws with the new value.
        m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_Dhcp.Channel);

        m_Control.UpdateControl(true);
      }

      /// <summary>
      /// Event handler to handle continuously read value of "portNumber" field.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void TcpPortValueReceived(object sender, EventArgs e)
      {
        m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_TcpPort.Channel);

        m_Control.UpdateControl(true);
      }
    public void RuntimeModeChanged(bool running)
      {
        m_Control.SetVisibility(running);
      }


      /// <summary>
      /// Sets the value of write-enabled dhcp check box.
      /// </summary>
      /// <param name="isOn"></param>
      private void SetDhcp(bool isOn)
      {
        // The channel takes a number, so the check box state is written as 1 for on and 0 for off.
        m_Dhcp.SetValue(isOn ? 1 : 0);
      }

      /// <summary>
      /// Sets the value of write-enabled port field.
      /// </summary>
      /// <param name="port"></param>
      private void SetTcpPort(int port)
      {
        m_TcpPort.SetValue(port);
      }

      /// <summary>
      /// Yields exactly the two channels checked in by the constructor, DHCP first.
      /// </summary>
      public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
      {
        yield return m_Dhcp.Channel;
        yield return m_TcpPort.Channel;
      }
    }
}
