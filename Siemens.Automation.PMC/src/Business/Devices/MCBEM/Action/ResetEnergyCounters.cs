using System;
using Siemens.Automation.PMC.Business.Devices.MCBEM;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM.Action
{
	/// <summary>
	/// Reset is an action which picks up a certain modbus address and sends the value 2069 to the device
	/// </summary>
	public class ResetEnergyCounters : MCBEMDeviceAction
	{
		public ResetEnergyCounters(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}

		public override void Execute()
		{
			
			ProgressBarDialog.PerformStep(50);
			// The value 2069 is written to register 3670 with length 1. The progress steps of 50
			// and 100 total 150, not 100.
			SendToDevice(new Address(3670, 1), new ActionCommand((ushort)2069));
			ProgressBarDialog.PerformStep(100);
		}
	}
}
