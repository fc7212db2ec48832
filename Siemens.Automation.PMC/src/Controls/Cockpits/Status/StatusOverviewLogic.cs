/*
 * Connects eight service-state parameter channels of a device to a ServiceStatusControl and keeps
 * both in step. The constructor gives the control setter callbacks paired with change readers. It
 * then creates, checks in and subscribes to each channel, loads each value from its parameter,
 * sets visibility from the runtime state and listens for the device's security settings updates.
 * Setters write a new state to a channel and redraw the control. ValueChanged handlers check their
 * channel for errors through the parent's cockpit frame and then redraw. Values are reloaded from
 * parameters on each settings update, and Close undoes the check-ins and the device subscription.
 */
#region Using directives

using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.Cockpits.Security;

#endregion

namespace Siemens.Automation.PMC.Controls.Cockpits.Status
{
	public class StatusOverviewLogic : IStatusControl
	{
		#region Variables

		/// <summary>
		/// Receives the callbacks at construction; every setter and change handler redraws it with
		/// UpdateControl(true).
		/// </summary>
		private readonly ServiceStatusControl m_Control;
		/// <summary>
		/// Used only to reach the cockpit frame's channel checker.
		/// </summary>
		private readonly StatusDisplayControl m_Parent;
		private readonly Device m_Device;
		/// <summary>
		/// Each ParameterChannel is built from the device, a channel name and a parameter name, and
		/// stays checked in until Close.
		/// </summary>
		private readonly ParameterChannel m_InternalDeviceMonitoring;
		private readonly ParameterChannel m_InternalIdentification;
		private readonly ParameterChannel m_InternalArchive;
		private readonly ParameterChannel m_InternalModbusGateway;
		private readonly ParameterChannel m_ExternalIdentification;
		private readonly ParameterChannel m_ExternalModbusGateway;
		private readonly ParameterChannel m_ExternalMindsphere;
		private readonly ParameterChannel m_MQTTService;

		#endregion

		#region Constructors and Destructors

		public StatusOverviewLogic(StatusDisplayControl parent, ServiceStatusControl control, Device device)
		{
			m_Control = control;
			m_Parent = parent;
			m_Device = device;
			// Arguments alternate setter and change reader, one pair per service, and end with a
			// callback returning false; SetInternalMindsphereState pairs with
			// m_ExternalMindsphere. The lambdas read the fields when called, not now, so the
			// control must not call them before the assignments below have run.
			m_Control.RegisterAction(SetInternalIdentificationState,
					() => m_InternalIdentification.Changes,
					SetInternalDeviceMonitoringState,
					() => m_InternalDeviceMonitoring.Changes,
					SetInternalArchiveState,
					() => m_InternalArchive.Changes,
					SetInternalModbusGatewayState,
					() => m_InternalModbusGateway.Changes,
					SetExternalIdentificationState,
					() => m_ExternalIdentification.Changes,
					SetExternalModbusGatewayState,
					() => m_ExternalModbusGateway.Changes,
					SetInternalMindsphereState,
					() => m_ExternalMindsphere.Changes,
					SetMQTTServiceState,
					() => m_MQTTService.Changes,
					()=> false);

			// Each channel is checked in before its handler is attached; InternalWebServerState
			// handles the device monitoring channel.
			m_InternalDeviceMonitoring = new ParameterChannel(device, "InternalDeviceMonitoringServiceState", "InternalDeviceMonitoring_ServiceState");
			m_InternalDeviceMonitoring.CheckIn();
			m_InternalDeviceMonitoring.ValueChanged += InternalWebServerState;

			m_InternalIdentification = new ParameterChannel(device, "InternalIdentificationServiceState", "InternalIdentification_ServiceState");
			m_InternalIdentification.CheckIn();
			m_InternalIdentification.ValueChanged += InternalIdentificationState;

			m_InternalArchive = new ParameterChannel(device, "InternalArchiveServiceState", "InternalArchive_ServiceState");
			m_InternalArchive.CheckIn();
			m_InternalArchive.ValueChanged += InternalArchiveState_ValueChanged;

			m_InternalModbusGateway = new ParameterChannel(device, "InternalModbusGatewayServiceState_Channel", "InternalModbusGateway_ServiceState");
			m_InternalModbusGateway.CheckIn();
			m_InternalModbusGateway.ValueChanged += InternalModbusGatewayState_ValueChanged;

			m_ExternalIdentification = new ParameterChannel(device, "ExternalIdentificationServiceState", "ExternalIdentification_ServiceState");
			m_ExternalIdentification.CheckIn();
			m_ExternalIdentification.ValueChanged += ExternalIdentificationState_ValueChanged;

			m_ExternalModbusGateway = new ParameterChannel(device, "ExternalModbusGatewayServiceState_Channel", "ExternalModbusGateway_ServiceState");
			m_ExternalModbusGateway.CheckIn();
			m_ExternalModbusGateway.ValueChanged += ExternalModbusGatewayState_ValueChanged;

			m_ExternalMindsphere = new ParameterChannel(device, "ExternalMindSphereServiceState", "ExternalMindsphere_ServiceState");
			m_ExternalMindsphere.CheckIn();
			m_ExternalMindsphere.ValueChanged += ExternalMindSphereState_ValueChanged;

			m_MQTTService = new ParameterChannel(device, "MqttServiceState", "MQTT_ServiceState");
			m_MQTTService.CheckIn();
			m_MQTTService.ValueChanged += MQTTServiceState_ValueChanges;

			// Initial values are loaded only after all eight channels exist and have handlers, so
			// any handler running now finds every field set.
			m_InternalIdentification.UpdateValueFromParameter();
			m_InternalDeviceMonitoring.UpdateValueFromParameter();
			m_InternalArchive.UpdateValueFromParameter();
			m_InternalModbusGateway.UpdateValueFromParameter();
			m_ExternalIdentification.UpdateValueFromParameter();
			m_ExternalModbusGateway.UpdateValueFromParameter();
			m_ExternalMindsphere.UpdateValueFromParameter();
			m_MQTTService.UpdateValueFromParameter();

			// Visible only while runtime is running; RuntimeModeChanged updates this later.
			m_Control.SetVisibility(Runtime.Runtime.Running);
			// Detached again in Close.
			m_Device.SecuritySettingsUpdated += OnServiceSettingsUpdated;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes a state passed in by the control to its channel and redraws. The seven other
		/// setters follow the same pattern, each for its own channel.
		/// </summary>
		private void SetInternalIdentificationState(ushort webserverServiceStatus)
		{
			m_InternalIdentification.SetValue(webserverServiceStatus);
			m_Control.UpdateControl(true);
		}

		private void SetInternalDeviceMonitoringState(ushort webserverServiceStatus)
		{
			m_InternalDeviceMonitoring.SetValue(webserverServiceStatus);
			m_Control.UpdateControl(true);
		}

		private void SetInternalArchiveState(ushort webserverServiceStatus)
		{
			m_InternalArchive.SetValue(webserverServiceStatus);
			m_Control.UpdateControl(true);
		}

		private void SetInternalModbusGatewayState(ushort webserverServiceStatus)
		{
			m_InternalModbusGateway.SetValue(webserverServiceStatus);
			m_Control.UpdateControl(true);
		}

		private void SetExternalIdentificationState(ushort webserverServiceStatus)
		{
			m_ExternalIdentification.SetValue(webserverServiceStatus);
			m_Control.UpdateControl(true);
		}

		private void SetExternalModbusGatewayState(ushort webserverServiceStatus)
		{
			m_ExternalModbusGateway.SetValue(webserverServiceStatus);
			m_Control.UpdateControl(true);
		}

		private void SetInternalMindsphereState(ushort webserverServiceStatus)
		{
			m_ExternalMindsphere.SetValue(webserverServiceStatus);
			m_Control.UpdateControl(true);
		}

		private void SetMQTTServiceState(ushort mqttServiceStatus)
		{
			m_MQTTService.SetValue(mqttServiceStatus);
			m_Control.UpdateControl(true);
		}

		/// <summary>
		/// Each change handler first passes its own channel to the parent's ChannelChecker, then
		/// redraws the control.
		/// </summary>
		void InternalIdentificationState(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalIdentification.Channel);
			m_Control.UpdateControl(true);
		}

		/// <summary>
		/// Handles the device monitoring channel.
		/// </summary>
		private void InternalWebServerState(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalDeviceMonitoring.Channel);
			m_Control.UpdateControl(true);
		}

		void InternalArchiveState_ValueChanged(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalArchive.Channel);
			m_Control.UpdateControl(true);
		}

		void InternalModbusGatewayState_ValueChanged(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_InternalModbusGateway.Channel);
			m_Control.UpdateControl(true);
		}

		void ExternalIdentificationState_ValueChanged(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalIdentification.Channel);
			m_Control.UpdateControl(true);
		}

		void ExternalModbusGatewayState_ValueChanged(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalModbusGateway.Channel);
			m_Control.UpdateControl(true);
		}

		void ExternalMindSphereState_ValueChanged(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_ExternalMindsphere.Channel);
			m_Control.UpdateControl(true);
		}

		void MQTTServiceState_ValueChanges(object sender, System.EventArgs e)
		{
			m_Parent.CockpitFrame.ChannelChecker.CheckChannelError(m_MQTTService.Channel);
			m_Control.UpdateControl(true);
		}
		#endregion

		#region Implementation of IStatusControl


		/// <summary>
		/// Only toggles visibility; the channels stay checked in whatever the runtime mode.
		/// </summary>
		public void RuntimeModeChanged(bool running)
		{
			m_Control.SetVisibility(running);
		}

		/// <summary>
		/// Reloads all eight channels from their parameters when the device reports updated
		/// security settings, in the same order as the constructor.
		/// </summary>
		void OnServiceSettingsUpdated(object o, System.EventArgs eventArgs)
		{
			m_InternalIdentification.UpdateValueFromParameter();
			m_InternalDeviceMonitoring.UpdateValueFromParameter();
			m_InternalArchive.UpdateValueFromParameter();
			m_InternalModbusGateway.UpdateValueFromParameter();
			m_ExternalIdentification.UpdateValueFromParameter();
			m_ExternalModbusGateway.UpdateValueFromParameter();
			m_ExternalMindsphere.UpdateValueFromParameter();
			m_MQTTService.UpdateValueFromParameter();
		}

		/// <summary>
		/// Balances the constructor's eight CheckIn calls and removes the security settings
		/// subscription.
		/// </summary>
		public void Close()
		{
			m_InternalDeviceMonitoring.CheckOut();
			m_InternalIdentification.CheckOut();
			m_InternalArchive.CheckOut();
			m_InternalModbusGateway.CheckOut();
			m_ExternalIdentification.CheckOut();
			m_ExternalModbusGateway.CheckOut();
			m_ExternalMindsphere.CheckOut();
			m_MQTTService.CheckOut();
			m_Device.SecuritySettingsUpdated -= OnServiceSettingsUpdated;
		}

		#endregion

		/// <summary>
		/// Lists every channel the constructor checks in, in field declaration order. A new channel
		/// must be added here as well as to Close and OnServiceSettingsUpdated.
		/// </summary>
		IEnumerable<Runtime.IRuntimeInfo> IStatusControl.GetCheckedInChannels()
		{
			yield return m_InternalDeviceMonitoring.Channel;
			yield return m_InternalIdentification.Channel;
			yield return m_InternalArchive.Channel;
			yield return m_InternalModbusGateway.Channel;
			yield return m_ExternalIdentification.Channel;
			yield return m_ExternalModbusGateway.Channel;
			yield return m_ExternalMindsphere.Channel;
			yield return m_MQTTService.Channel;
		}
	}
}
