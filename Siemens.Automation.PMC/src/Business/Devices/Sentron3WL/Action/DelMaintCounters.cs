using System.Threading;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods for delete maintenance counters.
    /// </summary>
    internal class DelMaintCounters : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Dialog for executing and monitoring a device action.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public DelMaintCounters(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Asks the user if he wants to really do the operation. Additionally tests some preconditions that eventually could have changed.
        /// </summary>
        /// <returns>True if the operation shall be performed, false otherwise.</returns>
        protected override bool Confirmation()
        {
            // Write protection is checked before any other condition, so a protected device never
            // reaches the user prompt.
            if (!CheckWriteProtection())
            {
                return false;
            }

            // This check repeats because the read-only tags can change between opening the menu
            // and running the action.
            if (!ConditionsStillFulfilled())
            {
                return false;
            }

            return StandardConfirmation();
        }

        /// <summary>
        /// Checks some preconditions that could have changed for this action.
        /// </summary>
        /// <returns>True if conditions fulfilled, false otherwise.</returns>
        private bool ConditionsStillFulfilled()
        {
            // device is not write protected
            if (Device.ReadOnlyTags.Contains("DPWriteProtection"))
            {
                // A read-only "DPWriteProtection" tag is reported as a hardware configuration
                // error, not as a refusal by the user.
                Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Here happens the communication with the device for executing the action.
        /// </summary>
        public override void Execute()
        {  
            // Menu -> Settings -> Delete maintenance counters
            ushort addressHigh = 23814;             // user address 23814 = 0x5D06
            // The device gets 0 first and the command value second, so the second write is always
            // a change away from zero.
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

            // Second write Value: 1024 = 0x400
            value = 1024;

            // This writes to the same address as the first write, after the pause; only the value
            // differs.
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 100%
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
