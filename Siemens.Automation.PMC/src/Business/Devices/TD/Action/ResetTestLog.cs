using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.TD.Action;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class ResetTestLog : TDDeviceAction
	{
		public ResetTestLog(Device device, string actionText) : base(device, actionText) { }

		public override void Execute()
		{
			// Three steps of 33.3 each.
			double stepSize = 100.0 / 3;
			ProgressBarDialog.PerformStep(stepSize);
			var command = DeviceCommandFactory.CreateResetTestLog(Device);
			// A send that fails is an error and nothing is awaited; after a send the erase flag is awaited.
			if (!SendToDevice(command.Item1, command.Item2)) { Status.SetError<ModbusExceptionError>(); ProgressBarDialog.SetCurrentProgress(100); return; }
			ProgressBarDialog.PerformStep(stepSize);
			// Erasing may take up to 60000 ms.
			WaitUntilExecuted(stepSize, "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ERASE_IN_PROGRESS", 60000);
			ProgressBarDialog.SetCurrentProgress(100);
		}
	}
}
