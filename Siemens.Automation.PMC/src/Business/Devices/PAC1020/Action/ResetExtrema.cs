using System;
using Siemens.Automation.PMC.Business.Devices.PAC1020.Action;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
	/// <summary>
	/// Reset is an action which picks up certain modbus addresses and sends the value 0 to the PAC device
	/// </summary>
	internal class ResetExtrema : PAC1020DeviceAction
	{
		public ResetExtrema(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}

		public override void Execute()
		{
			ushort modbustRessource = 60004;
			// The steps 33 + 33 + 34 add up to exactly 100.
			ProgressBarDialog.PerformStep(33);
			// Minimums (60004) are reset before maximums (60003); each write sends a single zero
			// word.
			SendToDevice(new Address(modbustRessource), new ActionCommand(new ushort[1]));
			ProgressBarDialog.PerformStep(33);
			modbustRessource = 60003;
			SendToDevice(new Address(modbustRessource), new ActionCommand(new ushort[1]));
			ProgressBarDialog.PerformStep(34);
		}
	}
}
