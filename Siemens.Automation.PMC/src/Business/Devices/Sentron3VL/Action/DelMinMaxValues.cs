using Siemens.Automation.PMC.Protocols;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    internal class DelMinMaxValues : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the DelMinMaxValues class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public DelMinMaxValues(Device device, String actionText)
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
            // Same command register and parameter 93 subindex 5 as DelLogs.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x1415) : (UInt16)(0x5D06);
            UInt16 messageToLog = 0x0000;

            // Prepare for the reset/deletion of the current status display.
            UInt16 deleteLogsParameterNumber = 93;
            UInt16 logsSubIndex = 5;

            ProgressBarDialog.PerformStep(25);

            // A zero is written first so the reset bit that follows is seen as a change.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // Initiate the reset/deletion of all minimum and maximum values.
            messageToLog = 0x1000;

            // 0x1000 resets all min/max values; it is a different bit from the temperature-only
            // reset 0x0800.
            SendToDevice(new Address(startAddress, deleteLogsParameterNumber, logsSubIndex), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(50);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
