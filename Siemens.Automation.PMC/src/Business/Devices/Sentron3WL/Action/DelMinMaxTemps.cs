using System.Threading;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods for delete min max temps.
    /// </summary>
    internal class DelMinMaxTemps : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Dialog for executing and monitoring a device action.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public DelMinMaxTemps(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Asks the user if he wants to really do the operation. Additionally tests some preconditions that eventually could have changed.
        /// </summary>
        /// <returns>True if the operation shall be performed, false otherwise.</returns>
        protected override bool Confirmation()
        {
            // Unlike the maintenance counter action, there is no check of the read-only
            // "DPWriteProtection" tag here.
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
            // Delete min max temperatures
            ushort addressHigh = 23814;             // user address 23814 = 0x5D06
            // This action uses the same address as the maintenance counter reset; only the second
            // value, 2048, tells them apart.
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

            // Second write Value: 2048 = 0x800
            value = 2048;

            // The second write sends 2048, one bit above the 1024 that the maintenance counter
            // reset uses at this address.
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 100%
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
