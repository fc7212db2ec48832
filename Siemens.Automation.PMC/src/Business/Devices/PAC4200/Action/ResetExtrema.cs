/*
 * Resets a PAC4200's extrema by writing a one-word command to two device addresses, after
 * write-protection and standard confirmation pass.
 */
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
	internal class ResetExtrema : PAC4200DeviceAction
	{
		public ResetExtrema(Device device, string actionText)
			: base(device, actionText)
		{
		}

		protected override bool Confirmation()
		{
			// Failing the write-protection check ends the action before the user is asked to
			// confirm.
			if (!CheckWriteProtection())
			{
				return false;
			}

			return StandardConfirmation();
		}

		public override void Execute()
		{
			// Steps of 33, 33 and 34 advance the progress bar by 100 in total.
			ProgressBarDialog.PerformStep(33);

			ushort offset = 60004;
			SendToDevice(new Address(offset), new ActionCommand(new ushort[1]));
			ProgressBarDialog.PerformStep(33);

			offset = 60003;
			SendToDevice(new Address(offset), new ActionCommand(new ushort[1]));

			ProgressBarDialog.PerformStep(34);
		}
	}
}
