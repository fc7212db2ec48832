using System;
using System.Threading;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200T.Action
{
	[UsedImplicitly]
	public class ChangeConnection : PAC3200TDeviceAction, IChangeConnectionWithCommand, IConnectionProperties
	{
		/// <summary>
		/// The strategy reads this register address and the payload below through the
		/// IChangeConnectionWithCommand properties, as the command that activates the changed IP
		/// settings.
		/// </summary>
		private readonly IAddress m_ActivateChangedIpCommandAddress = new Address(65301);
		private readonly ActionCommand m_ActivateChangedIpCommandData = new ActionCommand(0);
		public Func<PropertyGridProperties> ConnectionProperties { get; set; }

		public IAddress ActiavteChangedIpCommandAddress { get { return m_ActivateChangedIpCommandAddress; } }
		public ActionCommand ActivateChangedIpCommandData { get { return m_ActivateChangedIpCommandData; } }

		public ChangeConnection(Device device, string actionText)
			: base(device, actionText)
		{
		}


		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}


		public override void Execute()
		{
			double progress = 0;

			if (!WriteDeviceCommParams(ref progress))
				return;

			// A fixed three-second pause after a successful write, before the progress bar is set
			// to 100.
			Thread.Sleep(3000);
			ProgressBarDialog.SetCurrentProgress(100);

		}

		protected override void FinalizeAction()
		{
			if (!Status.IsCancelled)
			{
				Device.TriggerParameterSetChanged();
				base.FinalizeAction();
			}
		}

		private void ToDoAfterIpParametersSentAndApplied()
		{
			// Six seconds pass before communication is prepared and established again; progress
			// then goes to 90, and 90000 is passed as the reboot wait limit.
			Thread.Sleep(6000);
			PrepareCommunication();
			EstablishCommunication();
			ProgressBarDialog.SetCurrentProgress(90);
			WaitForDeviceToReboot(90000);
		}

		private bool WriteDeviceCommParams(ref double progress)
		{
			DhcpCapableDeviceChangeTcpConnectionStrategy changeConnectionStrategy = new DhcpCapableDeviceChangeTcpConnectionStrategy(this, new IpQueryingStrategy(this), true);
			// A false result from the strategy makes Execute return before the delay and the final
			// progress step.
			if (!changeConnectionStrategy.SendAndApplyIpInterfaceParameters(ref progress, this.ToDoAfterIpParametersSentAndApplied))
				return false;

			return true;
		}
	}
}
