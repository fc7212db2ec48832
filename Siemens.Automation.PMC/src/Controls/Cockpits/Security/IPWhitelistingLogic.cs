/*
 * Connects an IP whitelisting control to a device's protection-status parameter and to the
 * device's whitelist. The constructor registers the control's setter, checks in a parameter
 * channel, shows any stored whitelist and subscribes to device events; Close checks the channel
 * out and unsubscribes. Status values written in the control go to the channel, and channel
 * changes refresh the control. The whitelist moves both ways between the control and the device,
 * which is cast to Sentron3WLDevice throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public class IPWhitelistingLogic : ISecurityLogic
    {
        private readonly IPwhitelisting m_Control;
        private readonly SecurityDisplayControl m_Parent;
        private readonly Business.Devices.Device m_Device;
        private readonly ParameterChannel m_IpwhitelistingStatus;

        public IPWhitelistingLogic(SecurityDisplayControl parent,
                       IPwhitelisting control,
                       Business.Devices.Device device)
        {
            m_Control = control;
            m_Parent = parent;
            m_Device = device;

            // The status lambda reads the field when it is called, not when it is registered, so
            // it sees the channel assigned below.
            m_Control.RegisterAction(SetIPwhitelsitingProtection,
                                      () => m_IpwhitelistingStatus.Changes,
                                      () => { return false; });
            m_IpwhitelistingStatus = new ParameterChannel(device, "IPWhitelistingProtectionStatus", "SubnetFirewallWhitelisting");
            m_IpwhitelistingStatus.CheckIn();
            m_IpwhitelistingStatus.ValueChanged += ProtectionStatusValueReceived;
            // The handler is attached first, so any ValueChanged raised by this read reaches
            // ProtectionStatusValueReceived.
            m_IpwhitelistingStatus.UpdateValueFromParameter();

            // A null or empty stored list leaves the control's list untouched.
            if (((Sentron3WLDevice)m_Device).lstWhitelisting != null && ((Sentron3WLDevice)m_Device).lstWhitelisting.Count > 0)
            {
                m_Control.UpdateCurrentList(((Sentron3WLDevice)m_Device).lstWhitelisting);
            }

            m_Control.SetVisibility(Runtime.Runtime.Running);
            m_Device.SecuritySettingsUpdated += OnSecuritySettingsUpdated;
            ((Sentron3WLDevice)m_Device).IPwhitelistUpdated += OnIPwhitelistUpdated;

        }
        /// <summary>
        /// Copies the control's current addresses into the device.
        /// </summary>
        private void OnIPwhitelistUpdated(object sender, EventArgs e)
        {
            ((Sentron3WLDevice)m_Device).lstWhitelisting = getIPAddressList(); 
        }

        private void SetIPwhitelsitingProtection(UInt16 IPwhitelistingStatus)
        {
            m_IpwhitelistingStatus.SetValue(IPwhitelistingStatus);
        }

        /// <summary>
        /// Re-reads the status and then pushes the device's list into the control.
        /// </summary>
        private void OnSecuritySettingsUpdated(object o, EventArgs eventArgs)
        {
            m_IpwhitelistingStatus.UpdateValueFromParameter();
            setIPwhitelistParameters();
        }

        private void ProtectionStatusValueReceived(object sender, EventArgs e)
        {
            // Reports any channel error through the parent frame before the control is redrawn.
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_IpwhitelistingStatus.Channel);
            m_Control.UpdateControl(true);
        }

        public void Close()
        {
            // Close detaches SecuritySettingsUpdated and IPwhitelistUpdated; the ValueChanged
            // handler stays attached.
            m_IpwhitelistingStatus.CheckOut();
            m_Device.SecuritySettingsUpdated -= OnSecuritySettingsUpdated;
            ((Sentron3WLDevice)m_Device).IPwhitelistUpdated -= OnIPwhitelistUpdated;
        }

        public void RuntimeModeChanged(bool running)
        {
            m_Control.SetVisibility(running);
        }

        public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            yield return m_IpwhitelistingStatus.Channel;
        }

        /// <summary>
        /// Stores the control's list on the device and returns that same list.
        /// </summary>
        public List<IPwhitelistingproperties> getIPAddressList()
        {
            ((Sentron3WLDevice)m_Device).lstWhitelisting = m_Control.getIPAddress();
            return ((Sentron3WLDevice)m_Device).lstWhitelisting;
        }

        public void setIPwhitelistParameters()
        {
             // Unlike the constructor, this passes the list on even when it is null or empty.
             m_Control.UpdateCurrentList(((Sentron3WLDevice)m_Device).lstWhitelisting);
        }
    }
}
