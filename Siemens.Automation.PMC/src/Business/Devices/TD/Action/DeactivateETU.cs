using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class DeactivateETU : TDDeviceAction
	{
		public DeactivateETU(Device device, string actionText) : base(device, actionText) { }
		public override void Execute()
		{
			double progressStep = 100.0 / 3;
			// The ready flag is read from this refresh.
			ReadStateAndResult();
			ProgressBarDialog.PerformStep(progressStep);
			bool isEtuReady =
				Device.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ETU_READY").Value.ToBool();
			// If the trip unit is already off, the action returns without sending and sets
			// progress to 100.
			if (!isEtuReady) { ProgressBarDialog.SetCurrentProgress(100); return; }
			var command = DeviceCommandFactory.CreateDeactivateEtu(Device);
			// The send result is ignored; the command flag is awaited for up to 5000 ms anyway.
			SendToDevice(command.Item1, command.Item2);
			ProgressBarDialog.PerformStep(progressStep);
			WaitUntilExecuted(progressStep, "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ETU_CMD_IN_PROGRESS", 5000);
			ProgressBarDialog.SetCurrentProgress(100);
		}
	}
}
