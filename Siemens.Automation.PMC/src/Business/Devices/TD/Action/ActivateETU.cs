/*
 * Runs the inherited ActivateEtu with a step of one third of the bar, then sets progress to 100;
 * IsStoppable returns false, so the action reports itself as not stoppable.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class ActivateETU : TDDeviceAction
	{
		public ActivateETU(Device device, string actionText) : base(device, actionText) { }
		public override bool IsStoppable
		{
			get { return false; }
		}

		public override void Execute()
		{
			double progressStep = 100.0 / 3;
			ActivateEtu(progressStep);
			ProgressBarDialog.SetCurrentProgress(100);
		}
	}
}
