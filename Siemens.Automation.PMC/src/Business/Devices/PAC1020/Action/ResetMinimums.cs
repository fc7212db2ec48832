using System;
using Siemens.Automation.PMC.Business.Devices.PAC1020.Action;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
	/// <summary>
	/// Reset is an action which picks up a certain modbus address and send the value 0 to the PAC device
	/// </summary>
	public class ResetMinimums : PAC1020DeviceAction
	{
		public ResetMinimums(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}

		public override void Execute()
		{
			// A single zero word written to 60004 resets the minimums.
			SendToDevice(new Address(60004), new ActionCommand(new ushort[1]));
		}
	}
}
