/*
 * Device actions for a 3WA device that each send commands to the device. The test action starts a
 * self test under a progress bar and then shows a modal SelfTest dialog, where cancel sends an
 * abort command. For the LED test it instead hands start and stop callbacks to a blinking-box
 * dialog. The other actions send one command after their confirmation checks, and Ping only
 * verifies the device identification.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Properties;
using System;
using System.Windows.Forms;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class ExecuteTestSentron3WADeviceAction : Sentron3WADeviceAction
    {
        public TestType CurrentTestType { get; set; }

        public ExecuteTestSentron3WADeviceAction(Device device, string actionText) : base(device, actionText)
        {
        }

        internal ExecuteTestSentron3WADeviceAction(Device device, string actionText, TestType testType) : base(device, actionText)
        {
            CurrentTestType = testType;
        }

        public override void Execute()
        {
            logger.InfoFormat("Executing test type {0}", CurrentTestType);

            bool isSuccess = false;
            // Every test type other than LedTest takes the self-test path.
            if (CurrentTestType != TestType.LedTest)
            {
                // If the start command fails, no dialog is shown.
                RunWithProgressBar("Executing self test command", 100, () => { isSuccess = StartSelfTest();}, false);
                if (isSuccess == false)
                {
                    return;
                }

                SelfTest form = new SelfTest(this);
                // Only the two self-test types set a title; any other type keeps the form's
                // default text.
                switch (CurrentTestType)
                {
                    case TestType.SelfTestWithoutTrip:
                        form.Text = Siemens.Automation.PMC.Properties.Resource.SelfTestWithoutTripText;
                        break;
                    case TestType.SelfTestWithTrip:
                        form.Text = Siemens.Automation.PMC.Properties.Resource.SelfTestWithTripText;
                        break;
                }
                form.ShowDialog();

                // Cancel sends the abort command and marks the action stopped, and the form is
                // disposed either way.
                if (form.DialogResult == DialogResult.Cancel)
                {
                    StopSelfTest();
                    Status.IsStopped = true;
                }
                form.Dispose();
            }
            else
            {
                // The blinking box drives the LED test by calling StartLedTest and StopLedTest.
                SetBlinkingBox.Show(Device.Handle, () => StartLedTest(), () => StopLedTest());
            }
        }

        public bool StartSelfTest()
        {
            // There are there calculatd steps for the progress bar
            double progressBarStep = (double)100 / 3;

            // Three steps of about 33.3 each bring the bar to 100 just before the start command is
            // sent. The method returns the result of that send.
            ProgressBarDialog.SetCurrentProgress(0);
			ProgressBarDialog.PerformStep(progressBarStep);
            ProgressBarDialog.PerformStep(progressBarStep);

            Tuple<IAddress, ActionCommand> valueToWrite = DeviceCommandFactory.CreateStartTestfor3WA(Device, CurrentTestType);
            ProgressBarDialog.PerformStep(progressBarStep);

            return SendToDevice(valueToWrite.Item1, valueToWrite.Item2);
        }

        public bool StopSelfTest()
        {
            // Builds the abort command from the factory and returns whether sending it succeeded.
            Tuple<IAddress, ActionCommand> valueToWrite = DeviceCommandFactory.CreateAbortTest3WA(Device);
            return SendToDevice(valueToWrite.Item1, valueToWrite.Item2);
        }

        public bool StartLedTest()
        {
            ushort[] value = { 2046 };

            Tuple<IAddress, ActionCommand> valueToWrite = DeviceCommandFactory.LedTestfor3WA(Device, value);
            return SendToDevice(valueToWrite.Item1, valueToWrite.Item2);
        }

        public bool StopLedTest()
        {
            // Writing 0 through the same LED command ends the test that StartLedTest began.
            ushort[] value = { 0 };

            Tuple<IAddress, ActionCommand> valueToWrite = DeviceCommandFactory.LedTestfor3WA(Device, value);
            return SendToDevice(valueToWrite.Item1, valueToWrite.Item2);
        }
    }

    [UsedImplicitly]
    public class LastTripMessage : Sentron3WADeviceAction
	{
	    public LastTripMessage(Device device, string actionText) : base(device, actionText)
	    {
	    }

	    protected override bool Confirmation()
	    {
	        // Because of &&, the standard prompt is skipped when write protection blocks.
	        return CheckWriteProtection() && StandardConfirmation();
	    }

	    public override void Execute()
	    {
	        ushort address = 25500;
	        ushort writeValue = 2069;

	        // The send's return value is not used; the bar is advanced before and after it.
	        ProgressBarDialog.PerformStep(25);
	        SendToDevice(new Address(address), new ActionCommand(writeValue));
	        ProgressBarDialog.PerformStep(50);
	    }
	}

    class OpenCB : Sentron3WADeviceAction
    {
        public OpenCB(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            // An active remote switch lock sets its own error and refuses the action before the
            // write-protection check and the prompt.
            if (RemoteSwitchLockActive())
            {
                Status.SetError<DeviceActionError.ErrorMsgRemoteLockIsActivated>();
                return false;
            }
            return CheckWriteProtection() && StandardConfirmation();
        }

        public override void Execute()
        {
            ushort address = 2069;

            Tuple<IAddress, ActionCommand> valueToWrite = DeviceCommandFactory.OpenCircuitBreaker(Device, address);

            ProgressBarDialog.PerformStep(25);
            SendToDevice(valueToWrite.Item1, valueToWrite.Item2);
            ProgressBarDialog.PerformStep(50);
        }
    }


	public class Ping : Sentron3WADeviceAction
	{
	    public Ping(Device device, string actionText) : base(device, actionText)
	    {
	    }

	    public override void Execute()
	    {
	        // A failed identification check is reported as a device-changed error.
	        if (!CheckDeviceIdentification())
	        {
	            Status.SetError<DeviceActionError.DeviceChangedError>();
	        }
	    }
	}
}
