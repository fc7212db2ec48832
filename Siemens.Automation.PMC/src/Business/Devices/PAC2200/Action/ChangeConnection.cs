using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.UdcClient;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC2200.Action
{
	[UsedImplicitly]
	public class ChangeConnection : PAC2200DeviceAction, IChangeConnectionWithCommand, IConnectionProperties
	{
		/// <summary>
		/// Fixed address and zero-valued command, handed out by the two read-only properties below.
		/// </summary>
		private readonly IAddress m_ActivateChangedIpCommandAddress = new Address(0xff15);
		private readonly ActionCommand m_AcitaveteChangedIpCommandData = new ActionCommand(0);

		public IAddress ActiavteChangedIpCommandAddress
		{
			get { return this.m_ActivateChangedIpCommandAddress; }
		}

		public ActionCommand ActivateChangedIpCommandData
		{
			get { return this.m_AcitaveteChangedIpCommandData; }
		}

		public ChangeConnection(Device device, string actionText)
			: base(device, actionText) { }

		protected override bool Confirmation()
		{
			return this.StandardConfirmation();
		}

		/// <summary>
		/// If the write fails, Execute returns early and progress stays where the write left it. A
		/// link that is neither TCP nor RS485 counts as success and still reaches 100.
		/// </summary>
		public override void Execute()
		{
			double progressBarValue = 0;

			if (!this.WriteDeviceCommParams(ref progressBarValue))
			{
				return;
			}

			Thread.Sleep(3000);

			this.ProgressBarDialog.SetCurrentProgress(100);
		}

		/// <summary>
		/// A cancelled action skips both the change notification and the base finalization.
		/// </summary>
		protected override void FinalizeAction()
		{
			if (!this.Status.IsCancelled)
			{
				this.Device.TriggerParameterSetChanged();
				base.FinalizeAction();
			}
		}

		/// <summary>
		/// Run by the TCP strategy after the device has applied the IP parameters. The connection
		/// is prepared and then re-established, progress is set to 90, and WaitForDeviceToReboot is
		/// called with 90 * 1000 = 90000.
		/// </summary>
		private void ToDoAfterIpParametersSentAndApplied()
		{
			Thread.Sleep(6000);
			this.PrepareCommunication();
			this.EstablishCommunication();

			this.ProgressBarDialog.SetCurrentProgress(90);
			this.WaitForDeviceToReboot(90 * 1000);
		}

		private bool WriteDeviceCommParams(ref double progress)
		{
			if (this.Device.Handle.Communication.IsTcp)
			{
				var strategy = new DhcpCapableDeviceChangeTcpConnectionStrategy(this, new IpQueryingStrategy(this), true);

				if (!strategy.SendAndApplyIpInterfaceParameters(ref progress, this.ToDoAfterIpParametersSentAndApplied))
				{
					return false;
				}
			}
			else if (this.Device.Handle.Communication.IsRs485)
			{
				if (!this.SendAndApplySerialSettings())
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Takes the first two words of each property's TransportValue, so each must hold at least
		/// two. That gives eight words ordered address, baud rate, bit settings, response time, and
		/// one write starting at RS485_Address's address covers all of them.
		/// </summary>
		private bool SendSerialInterfaceParams()
		{
			ushort[] addressValue = this.Device.ParameterSetProperties.Get<IDeviceProperty>("RS485_Address").TransportValue;
			ushort[] baudrateValue = this.Device.ParameterSetProperties.Get<IDeviceProperty>("RS485_BaudRate").TransportValue;
			ushort[] bitsettingsValue = this.Device.ParameterSetProperties.Get<IDeviceProperty>("RS485_BitSettings").TransportValue;
			ushort[] responsetimeValue = this.Device.ParameterSetProperties.Get<IDeviceProperty>("RS485_ResponseTime").TransportValue;
			var payload = new List<ushort> { addressValue[0], addressValue[1], baudrateValue[0], baudrateValue[1], bitsettingsValue[0], bitsettingsValue[1], responsetimeValue[0], responsetimeValue[1] };
			var address = this.Device.ParameterSetProperties.Get<IAddress>("RS485_Address");

			if (!this.SendToDevice(address, new ActionCommand(payload.ToArray())))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the user-entered values by their __-prefixed names. First throws if a name is
		/// missing, and ushort.Parse throws on a non-numeric address.
		/// </summary>
		private void ApplySerialSettings()
		{
			this.Device.Handle.Communication.Rs485.BaudRate =
				BaudRate.FromValue(
					Convert.ToInt32(this.ConnectionProperties().First(x => x.Name.Equals("__RS485_BaudRate")).Value));
			this.Device.Handle.Communication.Rs485.Format =
				(Format)
					this.ConnectionProperties().First(x => x.Name.Equals("__RS485_BitSettings")).Value.ToString();
			this.Device.Handle.Communication.ModbusAddress =
				ushort.Parse(this.ConnectionProperties().First(x => x.Name.Equals("__RS485_Address")).Value.ToString());
		}

		/// <summary>
		/// Sends the serial interface parameters to the connection and applies them.
		/// </summary>
		public bool SendAndApplySerialSettings()
		{
			if (!this.SendSerialInterfaceParams())
			{
				return false;
			}

			this.ApplySerialSettings();

			this.ProgressBarDialog.SetCurrentProgress(70);

			return true;
		}

		/// <summary>
		/// Must be set before a serial change, since ApplySerialSettings calls it once for each
		/// value it reads.
		/// </summary>
		public Func<PropertyGridProperties> ConnectionProperties { get; set; }
	}
}
