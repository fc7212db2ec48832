/*
 * Binds five device parameters for externally reachable services to the external status overview
 * control: the web server, identification and Modbus gateway service start types, the gateway port
 * and the web server write protection. The constructor creates a ParameterChannel for each
 * parameter, checks it in and hooks its ValueChanged event. Each handler runs the cockpit frame's
 * channel error check for its channel and then redraws the control. After reading every current
 * value, the constructor subscribes to the device's SecuritySettingsUpdated event so the values
 * are read again when settings change. Close undoes the check-ins and that subscription, and
 * GetCheckedInChannels yields the same five channels.
 */
using Siemens.Automation.PMC.Business.Devices;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// PMC Security Logic for the ExternalStatusOverview
    /// </summary>
    public class ExternalStatusOverviewLogic : ISecurityLogic
    {

        /// <summary>
        /// View that receives visibility changes and redraw requests; the constructor registers the
        /// write protection setter with it as an action.
        /// </summary>
        private readonly ExternalStatusOverviewControl m_Control;
        /// <summary>
        /// Used only to reach CockpitFrame.ChannelChecker when a channel reports a new value.
        /// </summary>
        private readonly SecurityDisplayControl m_Parent;
        /// <summary>
        /// Source of the parameters and of SecuritySettingsUpdated; kept so Close can detach from
        /// that event.
        /// </summary>
        private readonly Siemens.Automation.PMC.Business.Devices.Device m_Device;
        /// <summary>
        /// Each channel below is built from the device, a channel name and a parameter name,
        /// checked in by the constructor and checked out in Close.
        /// </summary>
        private readonly ParameterChannel m_ExternalWebserverService;
        private readonly ParameterChannel m_ExternalIdentificationService;
        private readonly ParameterChannel m_ExternalGatewayService;
        private readonly ParameterChannel m_ExternalWriteProtection;
        private readonly ParameterChannel m_ExternalGatewayPort;

        public ExternalStatusOverviewLogic(SecurityDisplayControl parent, ExternalStatusOverviewControl control, Siemens.Automation.PMC.Business.Devices.Device device)
        {
            m_Control = control;
            m_Parent = parent;
            m_Device = device;

            // The second lambda reads m_ExternalWriteProtection when it is called, not now, so it
            // sees the channel assigned below only when called after the constructor has run; the
            // last lambda always returns false.
            m_Control.RegisterAction( SetExternalWriteProtection, () => m_ExternalWriteProtection.Changes,  () => false);
            // Every channel is handled in the same order: create, CheckIn, then attach its
            // ValueChanged handler.
            m_ExternalWebserverService = new ParameterChannel(device, "ExternalWebServerServiceStartTypeChannel", "ExternalWebServerServiceStartType");
            m_ExternalWebserverService.CheckIn();
            m_ExternalWebserverService.ValueChanged += ExternalWebserverStatusValueReceived;

            m_ExternalIdentificationService = new ParameterChannel(device, "ExternalIdentificationServiceStartTypeChannel", "ExternalIdentificationServiceStartType");
            m_ExternalIdentificationService.CheckIn();
            m_ExternalIdentificationService.ValueChanged += ExternalIdentificationStatusValueReceived;

            m_ExternalGatewayService = new ParameterChannel(device, "ExternalModbusGatewayServiceStartTypeChannel", "ExternalModbusGatewayServiceStartType");
            m_ExternalGatewayService.CheckIn();
            m_ExternalGatewayService.ValueChanged += ExternalGatewayStatusValueReceived;

            m_ExternalWriteProtection = new ParameterChannel(device, "ExternalWebServerServiceWriteProtectionChannel",  "ExternalWebServerServiceWriteProtection");
            m_ExternalWriteProtection.CheckIn();
            m_ExternalWriteProtection.ValueChanged += ExternalWriteProtectionValueReceived;

            m_ExternalGatewayPort = new ParameterChannel(device, "ExternalModbusGatewayServicePortChannel", "ExternalModbusGatewayServicePort");
            m_ExternalGatewayPort.CheckIn();
            m_ExternalGatewayPort.ValueChanged += ExternalGatewayPortValueReceived;

            // The first reads come only after all handlers are attached, so any ValueChanged they
            // raise reaches the error check and redraw.
            m_ExternalWebserverService.UpdateValueFromParameter();
            m_ExternalIdentificationService.UpdateValueFromParameter();
            m_ExternalGatewayService.UpdateValueFromParameter();
            m_ExternalWriteProtection.UpdateValueFromParameter();
            m_ExternalGatewayPort.UpdateValueFromParameter();

            // Initial visibility follows the runtime's current state; RuntimeModeChanged keeps it
            // in step afterwards.
            m_Control.SetVisibility(PMC.Runtime.Runtime.Running);
            // Subscribed last, so OnServiceSettingsUpdated cannot be invoked before all five
            // channels exist.
            m_Device.SecuritySettingsUpdated += OnServiceSettingsUpdated;
        }

        /// <summary>
        /// Sets the external Webservice Value
        /// </summary>
        /// <param name="webserverServiceStatus"></param>
        private void SetExternalWebservice(ushort webserverServiceStatus)
        {
            // The start type value goes to the channel unchanged; no range check is made here.
            m_ExternalWebserverService.SetValue(webserverServiceStatus);
        }

        /// <summary>
        /// Sets the external identification service value
        /// </summary>
        /// <param name="identificationStatus"></param>
        private void SetExternalIdentificationservice(ushort identificationStatus)
        {
            m_ExternalIdentificationService.SetValue(identificationStatus);
        }

        /// <summary>
        /// Sets the external write protection value
        /// </summary>
        /// <param name="value"></param>
        private void SetExternalWriteProtection(ushort value)
        {
            m_ExternalWriteProtection.SetValue(value);
        }

        /// <summary>
        /// Sets the external gateway service value
        /// </summary>
        /// <param name="value"></param>
        private void SetExternalGatewayService(ushort value)
        {
            m_ExternalGatewayService.SetValue(value);
        }

        /// <summary>
        /// Update the Parameter- and DisplayValues
        /// </summary>
        private void OnServiceSettingsUpdated(object o, EventArgs eventArgs)
        {
            // Re-reads all five parameters, with the port read before write protection, unlike the
            // constructor's order.
            m_ExternalWebserverService.UpdateValueFromParameter();
            m_ExternalIdentificationService.UpdateValueFromParameter();
            m_ExternalGatewayService.UpdateValueFromParameter();
            m_ExternalGatewayPort.UpdateValueFromParameter();
            m_ExternalWriteProtection.UpdateValueFromParameter();
        }

        /// <summary>
        /// Close
        /// </summary>
        public void Close()
        {
            // remove events
            m_ExternalWebserverService.CheckOut();
            m_ExternalIdentificationService.CheckOut();
            m_ExternalGatewayService.CheckOut();
            m_ExternalWriteProtection.CheckOut();
            m_ExternalGatewayPort.CheckOut();
            // Once this detaches, later device settings updates no longer reach channels that have
            // been checked out.
            m_Device.SecuritySettingsUpdated -= OnServiceSettingsUpdated;
        }

        /// <summary>
        /// Update if online mode
        /// </summary>
        /// <param name="running"></param>
        public void RuntimeModeChanged(bool running)
        {
            // The flag is passed straight through; the constructor makes the same call with the
            // runtime's current state.
            m_Control.SetVisibility(running);
        }

        private void ExternalWebserverStatusValueReceived(object sender, EventArgs e)
        {
            // Every ValueChanged handler follows this pattern: check its own channel for errors
            // via the parent's cockpit frame, then redraw the control with true.
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalWebserverService.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalIdentificationStatusValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalIdentificationService.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalGatewayStatusValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalGatewayService.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalWriteProtectionValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalWriteProtection.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalGatewayPortValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalGatewayPort.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Sets the external gateway port
        /// </summary>
        /// <param name="port"></param>
        private void SetGatewayPort(int port)
        {
            // Takes an int, unlike the ushort setters, and redraws the control right after writing
            // instead of waiting for ValueChanged.
            m_ExternalGatewayPort.SetValue(port);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Retrieves channels to check in
        /// </summary>
        /// <returns>Runtime channels</returns>
        public IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            // Iterator, so nothing is read until enumeration; each pass yields the current Channel
            // of the five parameters in construction order.
            yield return m_ExternalWebserverService.Channel;
            yield return m_ExternalIdentificationService.Channel;
            yield return m_ExternalGatewayService.Channel;
            yield return m_ExternalWriteProtection.Channel;
            yield return m_ExternalGatewayPort.Channel;
        }
    }
}
