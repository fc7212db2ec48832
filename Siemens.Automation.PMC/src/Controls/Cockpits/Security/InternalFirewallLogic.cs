/*
 * Connects an internal firewall settings control to a device through ten parameter channels: five
 * enable flags and five IP address/CIDR netmask entries. The constructor hands the control its
 * setter callbacks and change getters, checks in each channel, attaches its value handler and then
 * loads the current values from the device. Edits made in the control pass through the setters
 * into the channels. Channel value events and device security-setting updates come back through
 * handlers that check the channel for errors and refresh the control. Close reverses the check-ins
 * and the device subscription made in the constructor.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Implements ISecurityLogic for the internal firewall section of the security display. An
    /// instance holds its channels checked in from construction until Close is called.
    /// </summary>
    public class InternalFirewallLogic : ISecurityLogic
    {
        /// <summary>
        /// Control being driven. It receives the callbacks registered in the constructor,
        /// visibility changes and refresh requests.
        /// </summary>
        private readonly InternalFirewallSettingsControl m_Control;
        /// <summary>
        /// Owning display, used here only to reach the cockpit frame's channel checker.
        /// </summary>
        private readonly SecurityDisplayControl m_Parent;
        /// <summary>
        /// Device whose parameters back every channel and whose SecuritySettingsUpdated event
        /// triggers a reload.
        /// </summary>
        private readonly Device m_Device;
        /// <summary>
        /// Enable channels for firewall entries 1 to 5. They are written as ushort values and
        /// reloaded with UpdateValueFromParameter.
        /// </summary>
        private readonly ParameterChannel m_InternalFirewallEnable1;
        private readonly ParameterChannel m_InternalFirewallEnable2;
        private readonly ParameterChannel m_InternalFirewallEnable3;
        private readonly ParameterChannel m_InternalFirewallEnable4;
        private readonly ParameterChannel m_InternalFirewallEnable5;
        /// <summary>
        /// Address channels for entries 1 to 5, tied to the IpAddressCidrNetmask parameters. They
        /// are written as text and reloaded with UpdateIPValueFromParameter.
        /// </summary>
        private readonly ParameterChannel m_InternalFirewall1;
        private readonly ParameterChannel m_InternalFirewall2;
        private readonly ParameterChannel m_InternalFirewall3;
        private readonly ParameterChannel m_InternalFirewall4;
        private readonly ParameterChannel m_InternalFirewall5;

        /// <summary>
        /// Wires everything in a fixed order: register the callbacks, create and check in the
        /// channels with their handlers attached, load the initial values, set visibility, then
        /// subscribe to device updates.
        /// </summary>
        public InternalFirewallLogic(SecurityDisplayControl parent, InternalFirewallSettingsControl control, Device device)
        {
            m_Control = control;
            m_Parent = parent;
            m_Device = device;
            // RegisterAction receives setter and Changes getter pairs in the order enable 1 to 5,
            // then address 1 to 5, followed by a getter that returns false. The Changes lambdas
            // read the channel fields at the moment they are invoked, not now, so they only see
            // the channels assigned below.
            m_Control.RegisterAction(SetInternalFirewallEnable1, () => m_InternalFirewallEnable1.Changes, SetInternalFirewallEnable2,
                () => m_InternalFirewallEnable2.Changes, SetInternalFirewallEnale3, () => m_InternalFirewallEnable3.Changes
                , SetInternalFirewallEnable4, () => m_InternalFirewallEnable4.Changes, SetInternalFirewallEnable5, () => m_InternalFirewallEnable5.Changes
                , SetInternalFirewall1, () => m_InternalFirewall1.Changes, SetInternalFirewall2, () => m_InternalFirewall2.Changes, SetInternalFirewall3
                , () => m_InternalFirewall3.Changes, SetInternalFirewall4, () => m_InternalFirewall4.Changes, SetInternalFirewall5,
                () => m_InternalFirewall5.Changes, () => false);
            // Each channel is checked in and gets its ValueChanged handler before any value is
            // loaded. This way, events raised by the initial loads further down can reach the
            // handlers.
            m_InternalFirewallEnable1 = new ParameterChannel(device, "InternalFirewall1_EnabledChannel", "InternalFirewall1_Enabled");
            m_InternalFirewallEnable1.CheckIn();
            m_InternalFirewallEnable1.ValueChanged += InternalFirewall1EnableValueReceived;
            m_InternalFirewallEnable2 = new ParameterChannel(device, "InternalFirewall2_EnabledChannel", "InternalFirewall2_Enabled");
            m_InternalFirewallEnable2.CheckIn();
            m_InternalFirewallEnable2.ValueChanged += InternalFirewall2EnableValueReceived;
            m_InternalFirewallEnable3 = new ParameterChannel(device, "InternalFirewall3_EnabledChannel", "InternalFirewall3_Enabled");
            m_InternalFirewallEnable3.CheckIn();
            m_InternalFirewallEnable3.ValueChanged += InternalFirewall3EnableValueReceived;
            m_InternalFirewallEnable4 = new ParameterChannel(device, "InternalFirewall4_EnabledChannel", "InternalFirewall4_Enabled");
            m_InternalFirewallEnable4.CheckIn();
            m_InternalFirewallEnable4.ValueChanged += InternalFirewall4EnableValueReceived;
            m_InternalFirewallEnable5 = new ParameterChannel(device, "InternalFirewall5_EnabledChannel", "InternalFirewall5_Enabled");
            m_InternalFirewallEnable5.CheckIn();
            m_InternalFirewallEnable5.ValueChanged += InternalFirewall5EnableValueReceived;
            m_InternalFirewall1 = new ParameterChannel(device, "InternalFirewall1_IpAddressCidrNetmaskChannel", "InternalFirewall1_IpAddressCidrNetmask");
            m_InternalFirewall1.CheckIn();
            m_InternalFirewall1.ValueChanged += InternalFirewall1ValueReceived;
            m_InternalFirewall2 = new ParameterChannel(device, "InternalFirewall2_IpAddressCidrNetmaskChannel", "InternalFirewall2_IpAddressCidrNetmask");
            m_InternalFirewall2.CheckIn();
            m_InternalFirewall2.ValueChanged += InternalFirewall2ValueReceived;
            m_InternalFirewall3 = new ParameterChannel(device, "InternalFirewall3_IpAddressCidrNetmaskChannel", "InternalFirewall3_IpAddressCidrNetmask");
            m_InternalFirewall3.CheckIn();
            m_InternalFirewall3.ValueChanged += InternalFirewall3ValueReceived;
            m_InternalFirewall4 = new ParameterChannel(device, "InternalFirewall4_IpAddressCidrNetmaskChannel", "InternalFirewall4_IpAddressCidrNetmask");
            m_InternalFirewall4.CheckIn();
            m_InternalFirewall4.ValueChanged += InternalFirewall4ValueReceived;
            m_InternalFirewall5 = new ParameterChannel(device, "InternalFirewall5_IpAddressCidrNetmaskChannel", "InternalFirewall5_IpAddressCidrNetmask");
            m_InternalFirewall5.CheckIn();
            m_InternalFirewall5.ValueChanged += InternalFirewall5ValueReceived;
            // Initial read from the device. Enable channels use the plain value path and address
            // channels use the IP path, matching how each kind is written.
            m_InternalFirewallEnable1.UpdateValueFromParameter();
            m_InternalFirewallEnable2.UpdateValueFromParameter();
            m_InternalFirewallEnable3.UpdateValueFromParameter();
            m_InternalFirewallEnable4.UpdateValueFromParameter();
            m_InternalFirewallEnable5.UpdateValueFromParameter();
            m_InternalFirewall1.UpdateIPValueFromParameter();
            m_InternalFirewall2.UpdateIPValueFromParameter();
            m_InternalFirewall3.UpdateIPValueFromParameter();
            m_InternalFirewall4.UpdateIPValueFromParameter();
            m_InternalFirewall5.UpdateIPValueFromParameter();
            // The starting visibility follows the current runtime state; RuntimeModeChanged
            // updates it later.
            m_Control.SetVisibility(Runtime.Runtime.Running);
            // Subscribed last, after all channels exist, because the handler reloads every
            // channel. Close detaches it.
            m_Device.SecuritySettingsUpdated += OnServiceSettingsUpdated;
        }

        /// <summary>
        /// Each enable setter writes the value into its own channel and then asks the control to
        /// redraw. The parameter name differs between setters but does not change which channel is
        /// written.
        /// </summary>
        private void SetInternalFirewallEnable1(ushort webserverServiceStatus)
        {
            m_InternalFirewallEnable1.SetValue(webserverServiceStatus);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnable2(ushort identificationStatus)
        {
            m_InternalFirewallEnable2.SetValue(identificationStatus);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnale3(ushort value)
        {
            m_InternalFirewallEnable3.SetValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnable4(ushort value)
        {
            m_InternalFirewallEnable4.SetValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnable5(ushort port)
        {
            m_InternalFirewallEnable5.SetValue(port);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Address setters pass the text as received to the channel, so any parsing of the address
        /// and netmask is left to SetTextValue.
        /// </summary>
        private void SetInternalFirewall1(string value)
        {
            m_InternalFirewall1.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall2(string value)
        {
            m_InternalFirewall2.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall3(string value)
        {
            m_InternalFirewall3.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall4(string value)
        {
            m_InternalFirewall4.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall5(string value)
        {
            m_InternalFirewall5.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Reloads all ten channels from the device when its security settings change. It does not
        /// call UpdateControl itself, so the control only refreshes through the channels'
        /// ValueChanged handlers.
        /// </summary>
        private void OnServiceSettingsUpdated(object o, EventArgs eventArgs)
        {
            m_InternalFirewallEnable1.UpdateValueFromParameter();
            m_InternalFirewallEnable2.UpdateValueFromParameter();
            m_InternalFirewallEnable3.UpdateValueFromParameter();
            m_InternalFirewallEnable5.UpdateValueFromParameter();
            m_InternalFirewallEnable4.UpdateValueFromParameter();
            m_InternalFirewall1.UpdateIPValueFromParameter();
            m_InternalFirewall2.UpdateIPValueFromParameter();
            m_InternalFirewall3.UpdateIPValueFromParameter();
            m_InternalFirewall4.UpdateIPValueFromParameter();
            m_InternalFirewall5.UpdateIPValueFromParameter();
        }

        /// <summary>
        /// Checks out every channel the constructor checked in and detaches the device handler. The
        /// ValueChanged handlers remain attached to the channel objects.
        /// </summary>
        public void Close()
        {
            m_InternalFirewallEnable1.CheckOut();
            m_InternalFirewallEnable2.CheckOut();
            m_InternalFirewallEnable3.CheckOut();
            m_InternalFirewallEnable4.CheckOut();
            m_InternalFirewallEnable5.CheckOut();
            m_InternalFirewall1.CheckOut();
            m_InternalFirewall2.CheckOut();
            m_InternalFirewall3.CheckOut();
            m_InternalFirewall4.CheckOut();
            m_InternalFirewall5.CheckOut();
            m_Device.SecuritySettingsUpdated -= OnServiceSettingsUpdated;
        }

        /// <summary>
        /// Called when the runtime mode switches. It only toggles the control's visibility and does
        /// not reload any channel.
        /// </summary>
        public void RuntimeModeChanged(bool running)
        {
            m_Control.SetVisibility(running);
        }

        /// <summary>
        /// Each value handler first lets the cockpit's channel checker inspect the channel that
        /// raised the change. It then refreshes the control, so an error state is evaluated before
        /// the redraw.
        /// </summary>
        private void InternalFirewall1EnableValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable1.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall2EnableValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable2.Channel);
            m_Control.UpdateControl(true);
        }
        
        private void InternalFirewall3EnableValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable3.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall4EnableValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable4.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall5EnableValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable5.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Address handlers follow the same pattern as the enable handlers, each checking only its
        /// own channel.
        /// </summary>
        private void InternalFirewall1ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall1.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall2ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall2.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall3ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall3.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall4ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall4.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall5ValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall5.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Yields the runtime info of the ten channels, enable 1 to 5 followed by address 1 to 5.
        /// Because this is an iterator, each field is read only as the caller enumerates.
        /// </summary>
        public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            yield return m_InternalFirewallEnable1.Channel;
            yield return m_InternalFirewallEnable2.Channel;
            yield return m_InternalFirewallEnable3.Channel;
            yield return m_InternalFirewallEnable4.Channel;
            yield return m_InternalFirewallEnable5.Channel;
            yield return m_InternalFirewall1.Channel;
            yield return m_InternalFirewall2.Channel;
            yield return m_InternalFirewall3.Channel;
            yield return m_InternalFirewall4.Channel;
            yield return m_InternalFirewall5.Channel;
        }
    }
}
