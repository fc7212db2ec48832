/*
 * Resets the device's diagnostic states after the standard confirmation. It writes 0xFFFF to
 * Modbus address 60008 without waiting for a reply and advances the progress bar in two halves.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.PAC1020.Action;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC1020.Action
{
	public class ResetDiagStati : PAC1020DeviceAction
	{
		public ResetDiagStati(Device device, string actionText) : base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			return StandardConfirmation();
		}

		public override void Execute()
		{
			ProgressBarDialog.PerformStep(50);
			SendToDeviceNoResponse(new Address(60008), new ActionCommand((ushort)0xffff));
			ProgressBarDialog.PerformStep(50);
		}
	}

}
