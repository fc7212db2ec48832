/*
 * Aborts a running test on a TD device. It calls ReadStateAndResult and sends the abort command
 * from DeviceCommandFactory only if the test-command-in-progress flag is set, then waits up to
 * 5000 ms on that flag. A failed send sets ModbusExceptionError and a clear flag sets
 * NetworkBrokenError.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class AbortTest : TDDeviceAction
	{
		public AbortTest(Device device, string actionText) : base(device, actionText) { }
		public override void Execute()
		{
			// Three steps of 33.33 fill the bar; the final SetCurrentProgress(100) covers any
			// steps skipped on an error path.
			double displayingProgressValue = 100.0 / 3;
			ProgressBarDialog.PerformStep(displayingProgressValue);
			if (IsAbortPossible())
			{
				var command = DeviceCommandFactory.CreateAbortTest(Device);

				if (SendToDevice(command.Item1, command.Item2))
				{
					ProgressBarDialog.PerformStep(displayingProgressValue);
					WaitUntilExecuted(displayingProgressValue,
					                  "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_CMD_IN_PROGRESS", 5000);
					// Reset runs after WaitUntilExecuted returns, so the action ends without an
					// error in Status whatever the wait left there.
					Status.Reset();
				}
				else
				{
					Status.SetError<ModbusExceptionError>();
				}
			}
			else
			{
				Status.SetError<NetworkBrokenError>();
			}

			ProgressBarDialog.SetCurrentProgress(100);
		}

		private bool IsAbortPossible()
		{
			ReadStateAndResult();

			var isTestCmdInProgress =
				Device.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_CMD_IN_PROGRESS")
				      .Value.ToBool();

			return isTestCmdInProgress;
		}
	}
}
