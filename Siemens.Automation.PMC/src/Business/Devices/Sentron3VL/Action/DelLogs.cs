using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    internal class DelLogs : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the DelLogs class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public DelLogs(Device device, String actionText)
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
            // A device carrying the DPWriteProtection read-only tag rejects the command, so the
            // action is refused before the user is asked and the error explains why.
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
            // The command register depends on the COM21 tag; parameter 93 subindex 5 is shared
            // with the other command actions in this folder.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x1415) : (UInt16)(0x5D06);
            UInt16 messageToLog = 0x0000;

            // Prepare for the reset/deletion of the current status display.
            UInt16 deleteLogsParameterNumber = 93;
            UInt16 logsSubIndex = 5;

            ProgressBarDialog.PerformStep(25);

            // Writing 0x0000 first clears the command word, so the following bit is seen as a new
            // command even if the same value was sent last time.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);

            // The two 500 ms pauses give the device time to take the cleared word before the
            // delete bit arrives.
            Thread.Sleep(500);

            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // Initiate the deletion of the logs.
            messageToLog = 0x4000;

            // 0x4000 is the delete-logs bit of the same command word.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
