using System;
using System.Linq;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
	/// <summary>
	/// Writes changed IPv4, Modbus TCP port and device name settings for the two communication
	/// interfaces. The connection is rebuilt only when the interface being changed is the one
	/// currently in use.
	/// </summary>
	public class ChangeConnection : Sentron3WADeviceAction, IConnectionProperties
	{
		public Func<PropertyGridProperties> ConnectionProperties { get; set; }

		private ChangeConnectionHelper m_ChangeConnectionHelper;

		public ChangeConnection(Device device, string actionText) : base(device, actionText)
		{
			this.m_DontValidateOnIPCollision = false;
		}

		protected override void FinalizeAction()
		{
			// On cancel, neither the parameter-set change event nor the base finalization runs.
			if (!this.Status.IsCancelled)
			{
				this.Device.TriggerParameterSetChanged();
				base.FinalizeAction();
			}
		}

		protected override bool Confirmation()
		{
			if (!this.CheckWriteProtection())
			{
				return false;
			}

			return this.StandardConfirmation();
		}

		public override void Execute()
		{
			// Progress         

			this.ProgressBarDialog.SetCurrentProgress(10);
			this.m_ChangeConnectionHelper = new ChangeConnectionHelper(this, this.ConnectionProperties);
			this.m_ChangeConnectionHelper.CreateCommunication = this.CreateCommunication;

			// Read device connection settings from device.
			this.m_ChangeConnectionHelper.ReadConnectionSettings();
			// Progress
			this.ProgressBarDialog.SetCurrentProgress(12);
			var activeCommunicationRole = (ActiveCommunicationComRole)this.Device.ParameterSetProperties.Get<IProperty>("ActiveCommunicationRole").Value.ToInt();

			// The "__" prefixed names are the UI grid names. The matching device compounds are
			// looked up without the prefix.
			bool writeCOM0Params = this.ConnectionProperties().Any(x => x.Name.StartsWith("__ComProfinet_0_CONF_COM_IPv4_SUITE"));
			bool writeCOM1Params = this.ConnectionProperties().Any(x => x.Name.StartsWith("__ComProfinet_1_CONF_COM_IPv4_SUITE"));

			if (writeCOM0Params)
			{
				if (!this.WriteCOM190RoleACommParams(activeCommunicationRole))
				{
					return;
				}
			}
			if (writeCOM1Params)
			{
				if (!this.WriteCOM190RoleBCommParams(activeCommunicationRole))
				{
					return;
				}
			}
			// Add a small delay for 1s, in the device changeconnection postprocessing some functions like fetching system status handles the comm on its own
			System.Threading.Thread.Sleep(1000);
			// Progress
			this.ProgressBarDialog.SetCurrentProgress(100);
		}

		/// <summary>
		/// Interface 0 writes its IPv4 suite block at register 42900 and interface 1 at 43900, six
		/// registers each. Nothing is written unless one of the listed grid properties changed.
		/// </summary>
		private bool WriteCOM190RoleACommParams(ActiveCommunicationComRole ActiveComrole)
		{
			string[] properties = { "__ComProfinet_0_CONF_COM_IPv4_SUITE_Host_Address", "__ComProfinet_0_CONF_COM_IPv4_SUITE_Subnet_Mask", "__ComProfinet_0_CONF_COM_IPv4_SUITE_Gateway_Address",
				"__ComProfinet_0_CONF_COM_MODBUS_TCP_PORT", "__ComProfinet_0_CONF_COM_PROFINET_DEVICE_NAME"};

			if (this.m_ChangeConnectionHelper.ChangedParameters.Any(x => properties.Any(y => x.Name == y)))
			{
				var convertedValues =
					this.Device.ParameterSetProperties.Get<ICompound>("ComProfinet_0_CONF_COM_IPv4_SUITE").TransportValue;

				// Send changed IP Address, Port and PN Name to the device.
				if (!this.SendToDevice(new Address(42900, 6), new ActionCommand(convertedValues)))
				{
					return false;
				}
				var deviceParameterNames = new[] { "ComProfinet_0_CONF_COM_MODBUS_TCP_PORT", "ComProfinet_0_CONF_COM_PROFINET_DEVICE_NAME" };

				this.ProgressBarDialog.SetCurrentProgress(20);

				foreach (var deviceParam in deviceParameterNames)
				{
					var parameter = this.Device.ParameterSetProperties.Get<IDeviceProperty>(deviceParam);

					if (!this.SendToDevice(parameter, new ActionCommand(parameter.TransportValue)))
					{
						return false;
					}
				}
				this.ProgressBarDialog.SetCurrentProgress(30);

				// Add a small delay  for 3s, help to clear any tcp connection last active buffer
				System.Threading.Thread.Sleep(3000);
				// Only when this interface carries the active connection does the tool move to the
				// new address. As in the role B path, it reverts to the old host address if the
				// device does not reappear.
				if (ActiveComrole == ActiveCommunicationComRole.roleA)
				{
					var previousTcpSettings = this.Device.Handle.Communication.Tcp.HostAddress;
					this.CloseCommunication();
					this.ApplyCOM190Settings(ActiveCommunicationComRole.roleA);
					this.ProgressBarDialog.SetCurrentProgress(35);
					// We now move to the new IP address, given the new IP address we have to re-establish the connection
					this.CreateCommunication();
					if (!this.WaitForDeviceToReboot(30000))
					{
						this.CloseCommunication();
						// if device doesn't re-emerge in its new address, then revert back to its old settings, use old TCP connection parameters
						this.Device.Handle.Communication.Tcp.HostAddress = previousTcpSettings;
						this.CreateCommunication();
					}
					this.ProgressBarDialog.SetCurrentProgress(40);
				}
				this.ProgressBarDialog.SetCurrentProgress(50);
			}
			return true;
		}

		private bool WriteCOM190RoleBCommParams(ActiveCommunicationComRole ActiveComrole)
		{
			string[] properties = { "__ComProfinet_1_CONF_COM_IPv4_SUITE_Host_Address", "__ComProfinet_1_CONF_COM_IPv4_SUITE_Subnet_Mask", "__ComProfinet_1_CONF_COM_IPv4_SUITE_Gateway_Address",
				"__ComProfinet_1_CONF_COM_MODBUS_TCP_PORT", "__ComProfinet_1_CONF_COM_PROFINET_DEVICE_NAME"};

			if (this.m_ChangeConnectionHelper.ChangedParameters.Any(x => properties.Any(y => x.Name == y)))
			{
				var convertedValues =
					this.Device.ParameterSetProperties.Get<ICompound>("ComProfinet_1_CONF_COM_IPv4_SUITE").TransportValue;

				// Send changed IP Address, Port and PN Name to the device.
				if (!this.SendToDevice(new Address(43900, 6), new ActionCommand(convertedValues)))
				{
					return false;
				}
				var deviceParameterNames = new[] { "ComProfinet_1_CONF_COM_MODBUS_TCP_PORT", "ComProfinet_1_CONF_COM_PROFINET_DEVICE_NAME" };

				this.ProgressBarDialog.SetCurrentProgress(20);

				foreach (var deviceParam in deviceParameterNames)
				{
					var parameter = this.Device.ParameterSetProperties.Get<IDeviceProperty>(deviceParam);

					if (!this.SendToDevice(parameter, new ActionCommand(parameter.TransportValue)))
					{
						return false;
					}
				}
				this.ProgressBarDialog.SetCurrentProgress(30);

				System.Threading.Thread.Sleep(3000);

				if (ActiveComrole == ActiveCommunicationComRole.roleB)
				{
					var previousTcpSettings = this.Device.Handle.Communication.Tcp.HostAddress;
					this.CloseCommunication();
					this.ApplyCOM190Settings(ActiveCommunicationComRole.roleB);
					this.ProgressBarDialog.SetCurrentProgress(35);
					// We now move to the new IP address, given the new IP address we have to re-establish the connection
					this.CreateCommunication();
					if (!this.WaitForDeviceToReboot(30000))
					{
						this.CloseCommunication();
						// if device doesn't re-emerge in its new address, then revert back to its old settings, use old TCP connection parameters
						this.Device.Handle.Communication.Tcp.HostAddress = previousTcpSettings;
						this.CreateCommunication();
					}
					this.ProgressBarDialog.SetCurrentProgress(40);
				}
				this.ProgressBarDialog.SetCurrentProgress(50);
			}
			return true;
		}

		/// <summary>
		/// The new IP or port is adopted only if the current connection still uses the value the
		/// grid showed before editing. The grid name is built from the role's numeric value, so
		/// roleA must map to 0 and roleB to 1.
		/// </summary>
		private void ApplyCOM190Settings(ActiveCommunicationComRole role)
		{
			object oldPnIpAdress = this.m_ChangeConnectionHelper.m_UiGridProperties.Invoke().
				First(x => x.Name == "__ComProfinet_" + role.GetHashCode().ToString() + "_CONF_COM_IPv4_SUITE_Host_Address").OldValue;
			string currentPnIpAdress = this.Device.Handle.Communication.Tcp.HostAddress.IpAddress.ToString();
			object oldPnPort = this.m_ChangeConnectionHelper.m_UiGridProperties.Invoke().
			First(x => x.Name == "__ComProfinet_" + role.GetHashCode().ToString() + "_CONF_COM_MODBUS_TCP_PORT").OldValue;
			string currentPnPort = this.Device.Handle.Communication.Tcp.Port.ToString();
			if (currentPnIpAdress.Equals(oldPnIpAdress))
			{
				this.Device.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString(
					this.m_ChangeConnectionHelper.m_UiGridProperties.Invoke().
						First(x => x.Name == "__ComProfinet_" + role.GetHashCode().ToString() + "_CONF_COM_IPv4_SUITE_Host_Address").Value.ToString());
			}
			if (currentPnPort.Equals(oldPnPort))
			{
				this.Device.Handle.Communication.Tcp.Port = Convert.ToUInt16(this.m_ChangeConnectionHelper.m_UiGridProperties.Invoke().
						First(x => x.Name == "__ComProfinet_" + role.GetHashCode().ToString() + "_CONF_COM_MODBUS_TCP_PORT").Value);
			}
		}
	}
}
