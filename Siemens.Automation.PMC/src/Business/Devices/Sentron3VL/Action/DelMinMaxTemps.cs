using Siemens.Automation.PMC.Protocols;
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    internal class DelMinMaxTemps : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the DelMinMaxTemps class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public DelMinMaxTemps(Device device, String actionText)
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
            // Same start address choice as the other command actions, but addressed without a
            // parameter number or subindex.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x1415) : (UInt16)(0x5D06);
            UInt16 messageToLog = 0x0000;

            // Prepare for the reset/deletion of the current status display.
            ProgressBarDialog.PerformStep(25);

            // The zero write clears the command word so the following bit is taken as a new
            // command.
            SendToDevice(new Address(startAddress), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(25);

            Thread.Sleep(500);

            // Initiate the reset/deletion of the minimum and maximum temperatures.
            messageToLog = 0x0800;

            // 0x0800 is the min/max temperature reset bit; the 25+25+50 steps fill the bar.
            SendToDevice(new Address(startAddress), new ActionCommand(messageToLog));

            ProgressBarDialog.PerformStep(50);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
