using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    internal class DelMaintCounters : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the DelMaintCounters class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public DelMaintCounters(Device device, String actionText)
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
            // Write protection blocks this command, so the action refuses before asking the user.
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
            // Same command register as DelLogs: COM21 picks 0x1415, all others 0x5D06, parameter
            // 93 subindex 5.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x1415) : (UInt16)(0x5D06);
            UInt16 messageToLog = 0x0000;

            // Prepare for the reset/deletion of the current status display.
            UInt16 deleteLogsParameterNumber = 93;
            UInt16 logsSubIndex = 5;

            ProgressBarDialog.PerformStep(25);

            // Clearing the word to 0x0000 first makes the next value count as a new command.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);

            // One 500 ms pause here, against two in DelLogs, before the command bit is sent.
            Thread.Sleep(500);

            // Initiate the reset/deletion of the maintenance counters.
            messageToLog = 0x0400;

            // 0x0400 is the maintenance-counter reset bit in the same word.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(50);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
