using Siemens.Automation.PMC.Protocols;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    internal class ResetUserOutput : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the ResetUserOutput class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public ResetUserOutput(Device device, String actionText)
            : base(device, actionText)
        {
        }

        // =======================================================================

        /// <summary>
        /// Queries for the execution of the action.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if DeviceAction shall be executed; otherwise <see langword="false"/>.
        /// </returns>
        protected override Boolean Confirmation()
        {
            return StandardConfirmation();
        }

        // =======================================================================

        /// <summary>
        /// Execute this action.
        /// </summary>
        public override void Execute()
        {
            // Addressed by start address only, like the other user-output actions.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x1415) : (UInt16)(0x5D06);
            UInt16 messageToLog = 0x0000;

            // Prepare for the reset/deletion of the current status display.
            ProgressBarDialog.PerformStep(25);

            // A zero is written first so the reset bit is taken as a change.
            SendToDevice(new Address(startAddress), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // Reset the user output.
            messageToLog = 0x0002;

            // 0x0002 resets the output, and SetUserOutput uses 0x0001 to set it; both go to the
            // same register.
            SendToDevice(new Address(startAddress), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(50);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
