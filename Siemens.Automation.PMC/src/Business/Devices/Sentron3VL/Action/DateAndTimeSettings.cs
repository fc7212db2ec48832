using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    /// <summary>
    /// This class implements the adjustment of the date and time of a 3VL device.
    /// </summary>
    /// <remarks>
    /// No checking needed. This actions transfers its data to the device if it seems to be online, only.
    /// </remarks>
    public class DateAndTimeSettings : Sentron3VLDeviceAction
    {
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="DateAndTimeSettings"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public DateAndTimeSettings(Device device, String actionText)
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
            // The two 50 steps add up to 100, so the bar is full only after the send has returned.
            ProgressBarDialog.PerformStep(50);

            // Devices tagged COM21 use a different start address for the same parameter 68,
            // subindex 2; every other device falls back to 0x4403.
            UInt16 startAddress = (this.Device.Tags.Contains("COM21") == true) ? (UInt16)(0x142B) : (UInt16)(0x4403);
            UInt16 adjustDateAndTimeParameterNumber = 68;
            UInt16 subIndex = 2;
            // The local PC clock is sampled at send time and converted to the S7 time format, so
            // the device gets the time at the moment of transfer, not at confirmation.
            SendToDevice(new Address(startAddress, adjustDateAndTimeParameterNumber, subIndex), 
                new ActionCommand(TransportValueConverter.DateTimeToS7TimeToTransportValue(DateTime.Now)));

            ProgressBarDialog.PerformStep(50);
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
