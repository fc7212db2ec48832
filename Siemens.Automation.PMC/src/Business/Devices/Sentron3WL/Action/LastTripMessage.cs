using System.Threading;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods for delete last trip message.
    /// </summary>
    /// <response code="Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action.LastTripMessage.LastTripMessage">DeleteLastTripMessage</response>
    [UsedImplicitly]
    public class LastTripMessage : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Dialog for executing and monitoring a device action.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public LastTripMessage(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Asks the user if he wants to really do the operation. Additionally tests some preconditions that eventually could have changed.
        /// </summary>
        /// <returns>True if the operation shall be performed, false otherwise.</returns>
        protected override bool Confirmation()
        {
            // Write protection is checked first, before the preconditions and the user prompt.
            if (!CheckWriteProtection())
            {
                return false;
            }

            // The tag check runs again here, since the device state may have changed since the
            // menu was built.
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
                // A read-only "DPWriteProtection" tag stops the action with a hardware
                // configuration error.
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
            // Delete last trip message
            ushort addressHigh = 23811;             // user address 23811 = 0x5D03
            // The trip message uses its own address, 23811 with medium 93 and low 2, unlike the
            // shared reset address 23814.
            ushort value = 0;                       // value
            ushort addressMedium = 93;
            ushort addressLow = 2;

            // Set completion percent to 25%
            ProgressBarDialog.PerformStep(25.0);

            // First write 0
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 50%
            ProgressBarDialog.PerformStep(25.0);

            // Sleep half a second
            Thread.Sleep(500);

            // Second write value 2
            value = 2;

            // The 500 ms pause separates the zero write from this write of 2 to the same address.
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 100%
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
