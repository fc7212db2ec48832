using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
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
			// A send that fails is an error and nothing is awaited; after a send the command flag is
			// awaited for up to 5000 ms.
			if (!SendToDevice(command.Item1, command.Item2)) { Status.SetError<ModbusExceptionError>(); ProgressBarDialog.SetCurrentProgress(100); return; }
			ProgressBarDialog.PerformStep(progressStep);
			WaitUntilExecuted(progressStep, "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ETU_CMD_IN_PROGRESS", 5000);
			ProgressBarDialog.SetCurrentProgress(100);
		}
	}
}
