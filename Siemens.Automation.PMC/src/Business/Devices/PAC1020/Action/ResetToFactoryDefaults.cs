using System;
using Siemens.Automation.PMC.Business.Devices.PAC1020.Action;
using Siemens.Automation.PMC.Protocols;

    namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
	/// <summary>
	/// Reset is an action which picks up a certain modbus address and sends the value 4711 to the device
	/// </summary>
	public class ResetToFactoryDefaults : PAC1020DeviceAction
	{
		public ResetToFactoryDefaults(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}

		public override void Execute()
		{
			ProgressBarDialog.PerformStep(50);
			// Register 60001 receives 4711 with no response awaited, because the device may drop
			// the connection while it restores its defaults.
			SendToDeviceNoResponse(new Address(60001), new ActionCommand(new ushort[1] { 4711 }));
			ProgressBarDialog.PerformStep(50);
		}
	}

}
