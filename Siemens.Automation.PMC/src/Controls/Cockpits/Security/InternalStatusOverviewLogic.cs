/*
 * Binds five device parameters for internal services to the internal status overview control: the
 * identification, device monitoring, Modbus gateway and archive service start types and the
 * gateway port. The constructor gives the control a setter and a change getter for every
 * parameter. It then creates and checks in a ParameterChannel per parameter and attaches a
 * ValueChanged handler that runs the cockpit's channel error check and redraws the control. After
 * the first reads of all values, it subscribes to the device's SecuritySettingsUpdated event to
 * read them again. Close checks the channels out and detaches, and GetCheckedInChannels yields the
 * five channels.
 */
using Siemens.Automation.PMC.Business.Devices;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// PMC Security Logic for the InternalStatusOverview
    /// </summary>
    public class InternalStatusOverviewLogic : ISecurityLogic
    {

        /// <summary>
        /// View that receives visibility changes, redraw requests and the setter and getter actions
        /// registered in the constructor.
        /// </summary>
        private readonly InternalStatusOverviewControl m_Control;
        /// <summary>
        /// Used only to reach CockpitFrame.ChannelChecker when a channel reports a new value.
        /// </summary>
        private readonly SecurityDisplayControl m_Parent;
        /// <summary>
        /// Source of the parameters and of SecuritySettingsUpdated; kept so Close can detach from
        /// that event.
        /// </summary>
        private readonly Siemens.Automation.PMC.Business.Devices.Device m_Device;
        private readonly ParameterChannel m_InternalIdentificationService;
        /// <summary>
        /// Field name used as it stands; it holds the device monitoring service start type channel.
        /// </summary>
        private readonly ParameterChannel m_InternalDeviceMonirotingService;
        private readonly ParameterChannel m_InternalGatewayService;
        private readonly ParameterChannel m_InternalArchiveService;
        private readonly ParameterChannel m_InternalGatewayPort;

        public InternalStatusOverviewLogic(SecurityDisplayControl parent, InternalStatusOverviewControl control, Siemens.Automation.PMC.Business.Devices.Device device)
        {
            m_Control = control;
            m_Parent = parent;
            m_Device = device;

            // Pairs in order: identification, device monitoring, archive, gateway service and
            // gateway port, each a setter with a lambda returning that channel's Changes, then a
            // lambda that always returns false; the lambdas read their fields when called, so they
            // see channels assigned below only after construction.
            m_Control.RegisterAction(SetInternalIdentification, () => m_InternalIdentificationService.Changes, SetInternalDeviceMoniroting, () => m_InternalDeviceMonirotingService.Changes, SetInternalArchive, () => m_InternalArchiveService.Changes, SetInternalGatewayService, () => m_InternalGatewayService.Changes, SetGatewayPort, () => m_InternalGatewayPort.Changes, () => false);
            m_InternalIdentificationService = new ParameterChannel(device, "InternalIdentificationServiceStartTypeChannel", "InternalIdentificationServiceStartType");
            m_InternalIdentificationService.CheckIn();
            // Handler names match those of the external overview logic; here
            // ExternalWebserverStatusValueReceived serves the internal identification channel.
            m_InternalIdentificationService.ValueChanged += ExternalWebserverStatusValueReceived;

            m_InternalDeviceMonirotingService = new ParameterChannel(device, "InternalDeviceMonitoringServiceStartTypeChannel", "InternalDeviceMonitoringServiceStartType");
            m_InternalDeviceMonirotingService.CheckIn();
            // ExternalIdentificationStatusValueReceived handles the device monitoring channel.
            m_InternalDeviceMonirotingService.ValueChanged += ExternalIdentificationStatusValueReceived;

            m_InternalGatewayService = new ParameterChannel(device, "InternalModbusGatewayServiceStartTypeChannel", "InternalModbusGatewayServiceStartType");
            m_InternalGatewayService.CheckIn();
            m_InternalGatewayService.ValueChanged += ExternalGatewayStatusValueReceived;

            m_InternalArchiveService = new ParameterChannel(device, "InternalArchiveServiceStartTypeChannel", "InternalArchiveServiceStartType");
            m_InternalArchiveService.CheckIn();
            // ExternalWriteProtectionValueReceived handles the archive channel.
            m_InternalArchiveService.ValueChanged += ExternalWriteProtectionValueReceived;

            m_InternalGatewayPort = new ParameterChannel(device, "InternalModbusGatewayServicePortChannel", "InternalModbusGatewayServicePort");
            m_InternalGatewayPort.CheckIn();
            m_InternalGatewayPort.ValueChanged += ExternalGatewayPortValueReceived;

            // The first reads come only after all handlers are attached, so any ValueChanged they
            // raise reaches the error check and redraw.
            m_InternalIdentificationService.UpdateValueFromParameter();
            m_InternalDeviceMonirotingService.UpdateValueFromParameter();
            m_InternalGatewayService.UpdateValueFromParameter();
            m_InternalArchiveService.UpdateValueFromParameter();
            m_InternalGatewayPort.UpdateValueFromParameter();

            // Initial visibility follows the runtime's current state; RuntimeModeChanged keeps it
            // in step afterwards.
            m_Control.SetVisibility(PMC.Runtime.Runtime.Running);
            // Subscribed last, so OnServiceSettingsUpdated cannot be invoked before all five
            // channels exist.
            m_Device.SecuritySettingsUpdated += OnServiceSettingsUpdated;
        }

        /// <summary>
        /// Sets the internal identification value
        /// </summary>
        /// <param name="webserverServiceStatus"></param>
        private void SetInternalIdentification(ushort webserverServiceStatus)
        {
            // Despite the parameter name, the value written is the identification service start
            // type, passed on unchanged.
            m_InternalIdentificationService.SetValue(webserverServiceStatus);
        }
        /// <summary>
        /// Sets the internal archive value
        /// </summary>
        /// <param name="webserverServiceStatus"></param>
        private void SetInternalArchive(ushort webserverServiceStatus)
        {
            // Writes the archive start type; the parameter name is shared with the other setters.
            m_InternalArchiveService.SetValue(webserverServiceStatus);
        }
        /// <summary>
        /// Sets the internal gateway value
        /// </summary>
        /// <param name="webserverServiceStatus"></param>
        private void SetInternalGatewayService(ushort webserverServiceStatus)
        {
            m_InternalGatewayService.SetValue(webserverServiceStatus);
        }
        /// <summary>
        /// Sets the internal device monitoring value
        /// </summary>
        /// <param name="identificationStatus"></param>
        private void SetInternalDeviceMoniroting(ushort identificationStatus)
        {
            // Despite the parameter name, the value goes to the device monitoring channel.
            m_InternalDeviceMonirotingService.SetValue(identificationStatus);
        }
        /// <summary>
        /// Update the Parameter- and DisplayValues
        /// </summary>
        private void OnServiceSettingsUpdated(object o, EventArgs eventArgs)
        {
            // Re-reads all five parameters, with the port read before the archive service, unlike
            // the constructor's order.
            m_InternalIdentificationService.UpdateValueFromParameter();
            m_InternalDeviceMonirotingService.UpdateValueFromParameter();
            m_InternalGatewayService.UpdateValueFromParameter();
            m_InternalGatewayPort.UpdateValueFromParameter();
            m_InternalArchiveService.UpdateValueFromParameter();
        }

        /// <summary>
        /// Close
        /// </summary>
        public void Close()
        {
            // remove events
            m_InternalIdentificationService.CheckOut();
            m_InternalDeviceMonirotingService.CheckOut();
            m_InternalGatewayService.CheckOut();
            m_InternalArchiveService.CheckOut();
            m_InternalGatewayPort.CheckOut();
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
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalIdentificationService.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalIdentificationStatusValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalDeviceMonirotingService.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalGatewayStatusValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalGatewayService.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalWriteProtectionValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalArchiveService.Channel);
            m_Control.UpdateControl(true);
        }

        private void ExternalGatewayPortValueReceived(object sender, EventArgs e)
        {
            m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalGatewayPort.Channel);
            m_Control.UpdateControl(true);
        }

        /// <summary>
        /// Sets the internal gateway port
        /// </summary>
        /// <param name="port"></param>
        private void SetGatewayPort(int port)
        {
            // Takes an int, unlike the ushort setters, and redraws the control right after writing
            // instead of waiting for ValueChanged.
            m_InternalGatewayPort.SetValue(port);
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
            yield return m_InternalIdentificationService.Channel;
            yield return m_InternalDeviceMonirotingService.Channel;
            yield return m_InternalGatewayService.Channel;
            yield return m_InternalArchiveService.Channel;
            yield return m_InternalGatewayPort.Channel;
        }
    }
}
