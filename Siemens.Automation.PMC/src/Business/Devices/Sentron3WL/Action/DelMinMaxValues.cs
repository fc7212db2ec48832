using System.Threading;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods for delete min max values.
    /// </summary>
    internal class DelMinMaxValues : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Dialog for executing and monitoring a device action.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public DelMinMaxValues(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Asks the user if he wants to really do the operation. Additionally tests some preconditions that eventually could have changed.
        /// </summary>
        /// <returns>True if the operation shall be performed, false otherwise.</returns>
        protected override bool Confirmation()
        {
            // Only write protection is checked here; the read-only tag check is not repeated.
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
            // Delete min max values
            ushort addressHigh = 23814;             // user address 23814 = 0x5D06
            // This action shares its address with the other delete actions; the second value,
            // 4096, selects min/max values.
            ushort value = 0;                       // value
            ushort addressMedium = 93;
            ushort addressLow = 5;

            // Set completion percent to 25%
            ProgressBarDialog.PerformStep(25.0);

            // First write 0
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 50%
            ProgressBarDialog.PerformStep(25.0);

            // Sleep half a second
            Thread.Sleep(500);

            // Second write Value: 4096 = 0x1000
            value = 4096;

            // The progress steps add up to 100: 25 + 25 + 50.
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 100%
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
