using System.Threading;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods for reset energy counter.
    /// </summary>
    /// <response code="Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action.ResetEnergyCounter.ResetEnergyCounter">ResetCircuitBreaker</response>
    internal class ResetEnergyCounter : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Dialog for executing and monitoring a device action.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public ResetEnergyCounter(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Asks the user if he wants to really do the operation. Additionally tests some preconditions that eventually could have changed.
        /// </summary>
        /// <returns>True if the operation shall be performed, false otherwise.</returns>
        protected override bool Confirmation()
        {
            // Only write protection is checked; no read-only tag check and no extra confirmation
            // are made.
            if (!CheckWriteProtection())
            {
                return false;
            }

            return StandardConfirmation();
        }

        /// <summary>
        /// Here happens the communication with the device for executing the action.
        /// </summary>
        public override void Execute()
        {  
            // Menu -> Settings -> Reset counter
            ushort addressHigh = 23812;         // user address 23812 = 0x5D04
            // Reset counter uses address 23812 with medium 93 and low 3, separate from the delete
            // actions.
            ushort value = 0;                   // value
            ushort addressMedium = 93;
            ushort addressLow = 3;

            // Set completion percent to 25%
            ProgressBarDialog.PerformStep(25.0);

            // First write 0
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 50%
            ProgressBarDialog.PerformStep(25.0);

            // Sleep half a second
            Thread.Sleep(500);

            // Second write Value: 257 = 0x101
            value = 257;

            // The second value, 257, sets two bits at once, 0x100 and 0x001.
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 100%
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
