using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    [UsedImplicitly]
    public class LastTripMessage : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the LastTripMessage class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public LastTripMessage(Device device, String actionText)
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
            // This action writes a different register from the others: 0x1416 or 0x5D03, parameter
            // 93 subindex 2.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x1416) : (UInt16)(0x5D03);
            UInt16 messageToLog = 0x0000;

            // Prepare for the reset/deletion of the current status display.
            UInt16 deleteLogsParameterNumber = 93;
            UInt16 logsSubIndex = 2;
            ProgressBarDialog.PerformStep(25);

            // A zero is written first so the 0x0002 that follows is taken as a new command.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // Initiate the reset/deletion of the last trip message.
            messageToLog = 0x0002;

            // 0x0002 in this subindex clears the last trip message.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(50);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
