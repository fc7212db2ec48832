using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    internal class OpenCB : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the OpenCB class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public OpenCB(Device device, String actionText)
            : base(device, actionText)
        {
        }

        // =======================================================================

        /// <summary>
        /// Queries for the execution of the action.
        /// </summary>
        /// <returns>
        /// <c>true</c> if DeviceAction shall be executed; otherwise <c>false</c>.
        /// </returns>
        protected override Boolean Confirmation()
        {
            return ConditionsStillFulfilled() && StandardConfirmation();
        }

        // =======================================================================

        private Boolean ConditionsStillFulfilled()
        {
            // With write protection the breaker cannot be opened remotely, so the action is
            // refused before asking the user.
            if (this.Device.ReadOnlyTags.Contains("DPWriteProtection"))
            {
                Status.SetError<WrongHardwareConfigurationError>();
                return false;
            }

            return true;
        }

        // =======================================================================

        /// <summary>
        /// Execute this action.
        /// </summary>
        public override void Execute()
        {
            // Same command register as DelLogs, parameter 93 subindex 5.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x1415) : (UInt16)(0x5D06);
            UInt16 messageToLog = 0x0000;

            // Prepare for the reset/deletion of the current status display.
            UInt16 deleteLogsParameterNumber = 93;
            UInt16 logsSubIndex = 5;

            ProgressBarDialog.PerformStep(25);

            // The command word is cleared first so the open bit is seen as a new command.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // Initiate the opening of the circuit breaker.
            messageToLog = 0x0004;

            // 0x0004 opens the circuit breaker. Once confirmed, this action has an effect on the
            // physical device.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(50);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
