/*
 * Starts one kind of test on a TD device and waits for it to end. Setting CurrentTestType picks
 * the channel that shows whether that test is available and picks the wait timeout.
 * DeviceValidation checks state channels and prompts for a retry while the device waits for a
 * manual acknowledge. Execute activates the ETU, sends the start command, waits on the
 * test-command flag and then acknowledges the result; if that is skipped or fails, it sends an
 * abort instead.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.TD.Action;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
	public class ExecuteTestTDDeviceAction : TDDeviceAction
	{
		private TestType m_TestType;
		/// <summary>
		/// Empty for Meter and Transformer, which have no availability channel; IsTestPossible then
		/// treats the test as available.
		/// </summary>
		private string m_TestAvailableChannelName;
		/// <summary>
		/// Set in SetTimeouts and then doubled there: for example, TestType.I gives 5000, then
		/// 10000 ms.
		/// </summary>
		private int m_TestTimeoutInMs;

		public TestType CurrentTestType
		{
			get
			{
				return m_TestType;
			}
			set
			{
				m_TestType = value;
				SetTimeouts();
			}
		}

		public ExecuteTestTDDeviceAction(Device device, string actionText) : base(device, actionText) { }

		internal ExecuteTestTDDeviceAction(Device device, string actionText, TestType testType) : base(device, actionText)
		{
			// The setter already calls SetTimeouts, so the next line computes the same values a
			// second time.
			CurrentTestType = testType;
			SetTimeouts();
		}

		private void SetTimeouts()
		{
			switch (CurrentTestType)
			{
				case TestType.Meter:
				case TestType.Transformer:
					m_TestAvailableChannelName = "";
					m_TestTimeoutInMs = 60000;
					break;
				case TestType.L:
					m_TestAvailableChannelName = "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_L_TEST_AVAILABLE";
					m_TestTimeoutInMs = 30000;
					break;
				case TestType.S:
					m_TestAvailableChannelName = "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_S_TEST_AVAILABLE";
					m_TestTimeoutInMs = 6000;
					break;
				case TestType.I:
					m_TestAvailableChannelName = "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_I_TEST_AVAILABLE";
					m_TestTimeoutInMs = 5000;
					break;
				case TestType.N:
					m_TestAvailableChannelName = "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_N_TEST_AVAILABLE";
					m_TestTimeoutInMs = 30000;
					break;
				case TestType.G:
					m_TestAvailableChannelName = "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_G_TEST_AVAILABLE";
					m_TestTimeoutInMs = 6000;
					break;
				default:
					// Any other TestType value throws here, and so does the CurrentTestType
					// setter.
					throw new ArgumentOutOfRangeException("testType");
			}

			// The timeout has to be double because the measuring process also contains printing on the device.
			m_TestTimeoutInMs *= 2;
		}

		public override void Execute()
		{
			logger.InfoFormat("Executing test type {0}", CurrentTestType);
			// Each stage gets 20 percent of the bar, and progress is forced to 100 at the end.
			double progressStep = 100.0 / 5;
			ActivateEtu(progressStep);
			var command = DeviceCommandFactory.CreateStartTest(Device, CurrentTestType);
			
			if (SendToDevice(command.Item1, command.Item2))
			{
				ProgressBarDialog.PerformStep(progressStep);
				WaitUntilExecuted(progressStep, "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_CMD_IN_PROGRESS",
				                  m_TestTimeoutInMs);

				// Acknowledge test result for Meter and Transformer. For the rest this is not needed.
				// ack. result sets the mode to operating again and that is necessary at Meter and Transformer.
				bool isSucceeded = false;
				// The acknowledge is sent only when the wait left Status without a problem;
				// otherwise isSucceeded stays false and the abort path runs.
				if (!Status.IsProblematic)
				{
					var ackCommand = DeviceCommandFactory.CreateAcknowledgeTestResult(Device);
					isSucceeded = SendToDevice(ackCommand.Item1, ackCommand.Item2);
				}

				if (!isSucceeded)
				{
					if (Status.IsStopped) // Stop command cancels ping too.
					{
						Resume();
					}

					// This path returns early and skips TraceStateAndResult and the final progress
					// setting.
					SendAbortToDevice(progressStep);
					return;
				}
			}
			
			// This is also reached when the start command cannot be sent; in that case nothing is
			// awaited, acknowledged or aborted, and Status is not set here.
			ProgressBarDialog.PerformStep(progressStep);
			TraceStateAndResult();
			ProgressBarDialog.SetCurrentProgress(100);
		}

		public override bool DeviceValidation()
		{
			ReadStateAndResult();
			if (!IsTestPossible())
			{
				Status.SetError<ModbusExceptionError>();
				return false;
			}

			// retry validation if manual acknowledge is needed by customer and test auto ack is off
			while (IsDeviceWaitingForAcknowledge())
			{
				// Any button other than Retry marks the action cancelled and fails validation;
				// Retry re-reads state and checks again.
				if (
					FeedbackHandler.Show(Resource.TdManualAckownledgeNeeded_CAT_MESSAGE, "",
					                     PmcFeedbackBoxButton.RetryCancel,
					                     PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK) != DialogResult.Retry)
				{
					Status.IsCancelled = true;
					return false;
				}

				ReadStateAndResult();
			}

			// background TD ping does not notice test execution so start test action can be executed although
			// test is still running
			if (IsDeviceExecutingTest())
			{
				Status.SetError<ModbusExceptionError>();
				return false;
			}

			return base.DeviceValidation();
		}

		private bool IsTestPossible()
		{
			bool isTestCmdInProgress = Device.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_CMD_IN_PROGRESS").Value.ToBool();
			bool isEtuReady = Device.ParameterSetChannels.Get<IRuntimeInfo>("TD_STATE_AND_RESULT/TD_DEVICE_STATUS_ETU_READY").Value.ToBool();
			// For Meter or Transformer the name is empty, so only the command-in-progress and
			// ETU-ready flags decide.
			bool isTestTypeAvailable = string.IsNullOrEmpty(m_TestAvailableChannelName) || 

               Device.ParameterSetChannels.Get<IRuntimeInfo>(m_TestAvailableChannelName).Value.ToBool();
			return !isTestCmdInProgress && isEtuReady && isTestTypeAvailable;
		}

        

		/// <summary>
		/// Unlike AbortTest, this reads no state before sending and sets no error if the send
		/// fails.
		/// </summary>
		private void SendAbortToDevice(double step)
		{
			var command = DeviceCommandFactory.CreateAbortTest(Device);
			if (SendToDevice(command.Item1, command.Item2))
			{
				ProgressBarDialog.PerformStep(step);
				WaitUntilExecuted(step, "TD_STATE_AND_RESULT/TD_DEVICE_STATUS_TEST_CMD_IN_PROGRESS", 5000);
			}
		}
	}
}
