/*
 * Links five pairs of device parameters, each pair an enable flag and an address text, to a
 * settings control on a security display. The constructor hands the control a setter and a
 * change-count getter for each of the ten values, then checks in one ParameterChannel per
 * parameter and loads its current value. Values flow from the control through the Set methods into
 * the channels, and back from the device through the ValueChanged handlers and the device's
 * SecuritySettingsUpdated event, each path ending in a control refresh. Close must be called to
 * check the channels out and detach from the device event.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Implements ISecurityLogic by owning the ten channels from construction until Close, and by
    /// listing them through GetCheckedInChannels.
    /// </summary>
    public class ExternalFirewallLogic : ISecurityLogic
    {
        /// <summary>
        /// The control is both the user-input source that calls the registered setters and the view
        /// refreshed after every change.
        /// </summary>
        private readonly ExternalFirewallSettingsControl    m_Control;
        /// <summary>
        /// The parent display is used only to reach its cockpit frame's channel checker when a
        /// value arrives.
        /// </summary>
        private readonly SecurityDisplayControl             m_Parent;
        /// <summary>
        /// Kept so that Close can detach from the same device's SecuritySettingsUpdated event that
        /// the constructor attached to.
        /// </summary>
        private readonly Device                             m_Device;

        /// <summary>
        /// The five enable channels are written with UInt16 values and reloaded with
        /// UpdateValueFromParameter.
        /// </summary>
        private readonly ParameterChannel                   m_InternalFirewallEnable1;
        private readonly ParameterChannel                   m_InternalFirewallEnable2;
        private readonly ParameterChannel                   m_InternalFirewallEnable3;
        private readonly ParameterChannel                   m_InternalFirewallEnable4;
        private readonly ParameterChannel                   m_InternalFirewallEnable5;

        /// <summary>
        /// The five address channels are written as text and reloaded with
        /// UpdateIPValueFromParameter, which sets them apart from the enable channels.
        /// </summary>
        private readonly ParameterChannel                   m_InternalFirewall1;
        private readonly ParameterChannel                   m_InternalFirewall2;
        private readonly ParameterChannel                   m_InternalFirewall3;
        private readonly ParameterChannel                   m_InternalFirewall4;
        private readonly ParameterChannel                   m_InternalFirewall5;

        /// <summary>
        /// The steps run in this order: register actions with the control, create and check in the
        /// channels while attaching their handlers, read the initial values, set visibility, and
        /// finally subscribe to device updates.
        /// </summary>
        public ExternalFirewallLogic(SecurityDisplayControl parent, ExternalFirewallSettingsControl control, Device device)
        {
            m_Control       = control;
            m_Parent        = parent;
            m_Device        = device;

            // The change lambdas read the fields each time they are invoked, not when they are
            // created, so registering them before the channels are assigned works only as long as
            // the control calls them after this constructor has finished. Setters and getters are
            // passed in matching pairs, the five enable pairs first and then the five address
            // pairs, followed by a constant-false delegate.
            m_Control.RegisterAction(SetInternalFirewallEnable1, ()=>m_InternalFirewallEnable1.Changes,
                                         SetInternalFirewallEnable2, ()=>m_InternalFirewallEnable2.Changes,
                                         SetInternalFirewallEnale3, ()=>m_InternalFirewallEnable3.Changes,
                                         SetInternalFirewallEnable4, ()=>m_InternalFirewallEnable4.Changes,
                                         SetInternalFirewallEnable5, ()=>m_InternalFirewallEnable5.Changes,

                                         SetInternalFirewall1,       ()=>m_InternalFirewall1.Changes,
                                         SetInternalFirewall2,       ()=>m_InternalFirewall2.Changes,
                                         SetInternalFirewall3,       ()=>m_InternalFirewall3.Changes,
                                         SetInternalFirewall4,       ()=>m_InternalFirewall4.Changes,
                                         SetInternalFirewall5,       ()=>m_InternalFirewall5.Changes,
                                         () => false);

            // Each channel takes the device, a channel name and a parameter name, and is checked
            // in before its ValueChanged handler is attached; the same pattern repeats for all ten
            // parameters.
            m_InternalFirewallEnable1 = new ParameterChannel(device, "ExternalFirewall1_EnabledChannel", "ExternalFirewall1_Enabled");
            m_InternalFirewallEnable1.CheckIn();
            m_InternalFirewallEnable1.ValueChanged += InternalFirewall1EnableValueReceived;

            m_InternalFirewallEnable2 = new ParameterChannel(device, "ExternalFirewall2_EnabledChannel", "ExternalFirewall2_Enabled");
            m_InternalFirewallEnable2.CheckIn();
            m_InternalFirewallEnable2.ValueChanged += InternalFirewall2EnableValueReceived;

            m_InternalFirewallEnable3 = new ParameterChannel(device, "ExternalFirewall3_EnabledChannel", "ExternalFirewall3_Enabled");
            m_InternalFirewallEnable3.CheckIn();
            m_InternalFirewallEnable3.ValueChanged += InternalFirewall3EnableValueReceived;

            m_InternalFirewallEnable4 = new ParameterChannel(device, "ExternalFirewall4_EnabledChannel", "ExternalFirewall4_Enabled");
            m_InternalFirewallEnable4.CheckIn();
            m_InternalFirewallEnable4.ValueChanged += InternalFirewall4EnableValueReceived;

            m_InternalFirewallEnable5 = new ParameterChannel(device, "ExternalFirewall5_EnabledChannel", "ExternalFirewall5_Enabled");
            m_InternalFirewallEnable5.CheckIn();
            m_InternalFirewallEnable5.ValueChanged += InternalFirewall5EnableValueReceived;

            m_InternalFirewall1 = new ParameterChannel(device, "ExternalFirewall1_IpAddressCidrNetmaskChannel", "ExternalFirewall1_IpAddressCidrNetmask");
            m_InternalFirewall1.CheckIn();
            m_InternalFirewall1.ValueChanged += InternalFirewall1ValueReceived;

            m_InternalFirewall2 = new ParameterChannel(device, "ExternalFirewall2_IpAddressCidrNetmaskChannel", "ExternalFirewall2_IpAddressCidrNetmask");
            m_InternalFirewall2.CheckIn();
            m_InternalFirewall2.ValueChanged += InternalFirewall2ValueReceived;

            m_InternalFirewall3 = new ParameterChannel(device, "ExternalFirewall3_IpAddressCidrNetmaskChannel", "ExternalFirewall3_IpAddressCidrNetmask");
            m_InternalFirewall3.CheckIn();
            m_InternalFirewall3.ValueChanged += InternalFirewall3ValueReceived;

            m_InternalFirewall4 = new ParameterChannel(device, "ExternalFirewall4_IpAddressCidrNetmaskChannel", "ExternalFirewall4_IpAddressCidrNetmask");
            m_InternalFirewall4.CheckIn();
            m_InternalFirewall4.ValueChanged += InternalFirewall4ValueReceived;

            m_InternalFirewall5 = new ParameterChannel(device, "ExternalFirewall5_IpAddressCidrNetmaskChannel", "ExternalFirewall5_IpAddressCidrNetmask");
            m_InternalFirewall5.CheckIn();
            m_InternalFirewall5.ValueChanged += InternalFirewall5ValueReceived;

            // The initial reads run only after every handler is attached, so any ValueChanged
            // raised by these reads already reaches the control through the handlers.
            m_InternalFirewallEnable1.UpdateValueFromParameter();
            m_InternalFirewallEnable2.UpdateValueFromParameter();
            m_InternalFirewallEnable3.UpdateValueFromParameter();
            m_InternalFirewallEnable4.UpdateValueFromParameter();
            m_InternalFirewallEnable5.UpdateValueFromParameter();

            // Address parameters use the IP-specific read, unlike the enable parameters above.
            m_InternalFirewall1.UpdateIPValueFromParameter();
            m_InternalFirewall2.UpdateIPValueFromParameter();
            m_InternalFirewall3.UpdateIPValueFromParameter();
            m_InternalFirewall4.UpdateIPValueFromParameter();
            m_InternalFirewall5.UpdateIPValueFromParameter();

            // Initial visibility follows the current runtime state, and RuntimeModeChanged keeps
            // it in step afterwards.
            m_Control.SetVisibility(Runtime.Runtime.Running);
            // Subscribing last means a settings update can only trigger a reload once every
            // channel field has been assigned.
            m_Device.SecuritySettingsUpdated += OnServiceSettingsUpdated;
        }

        /// <summary>
        /// Each enable setter writes the raw UInt16 from the control into its channel, then
        /// refreshes the control so the new value shows at once without waiting for a ValueChanged
        /// round trip.
        /// </summary>
        private void SetInternalFirewallEnable1(UInt16 webserverServiceStatus)
        {
            m_InternalFirewallEnable1.SetValue(webserverServiceStatus);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnable2(UInt16 identificationStatus)
        {
            m_InternalFirewallEnable2.SetValue(identificationStatus);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnale3(UInt16 value)
        {
            m_InternalFirewallEnable3.SetValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnable4(UInt16 value)
        {
            m_InternalFirewallEnable4.SetValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewallEnable5(UInt16 port)
        {
            m_InternalFirewallEnable5.SetValue(port);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Each address setter stores the control's text in its channel through SetTextValue and
        /// then refreshes the control, in the same way as the enable setters.
        /// </summary>
        private void SetInternalFirewall1(String value)
        {
            m_InternalFirewall1.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall2(String value)
        {
            m_InternalFirewall2.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall3(String value)
        {
            m_InternalFirewall3.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall4(String value)
        {
            m_InternalFirewall4.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        private void SetInternalFirewall5(String value)
        {
            m_InternalFirewall5.SetTextValue(value);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Runs when the device reports changed security settings and reloads all ten parameters.
        /// Any resulting ValueChanged events are expected to refresh the control through the
        /// handlers below, so there is no separate redraw here.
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
        /// Checks out every channel that the constructor checked in and detaches from the device
        /// event, so that later settings updates no longer reach this object.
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

            // Uses the same handler reference that was attached in the constructor, so the
            // subscription is removed.
            m_Device.SecuritySettingsUpdated -= OnServiceSettingsUpdated;
        }

        /// <summary>
        /// Called by the owner whenever runtime mode switches, so the control is shown or hidden to
        /// match.
        /// </summary>
        public void RuntimeModeChanged(Boolean running)
        {
            m_Control.SetVisibility(running);
        }

        /// <summary>
        /// Each value-received handler first asks the parent's channel checker to evaluate the
        /// channel that raised the event, then redraws the control; the ten handlers differ only in
        /// which channel they pass.
        /// </summary>
        private void InternalFirewall1EnableValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable1.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall2EnableValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable2.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall3EnableValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable3.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall4EnableValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable4.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall5EnableValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewallEnable5.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// The address handlers follow the same check-then-refresh sequence as the enable handlers.
        /// </summary>
        private void InternalFirewall1ValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall1.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall2ValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall2.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall3ValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall3.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall4ValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall4.Channel);
            m_Control.UpdateControl(true);
        }

        private void InternalFirewall5ValueReceived(Object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalFirewall5.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Lazily yields the ten channels, the enable channels 1 to 5 first and then the address
        /// channels 1 to 5; nothing is read until the sequence is enumerated, so enumerating after
        /// Close still returns the checked-out channel objects.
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
