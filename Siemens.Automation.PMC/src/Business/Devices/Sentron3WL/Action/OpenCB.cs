using System.Threading;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods for circuit breaker open.
    /// </summary>
    /// <response code="Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action.OpenCB.OpenCB">CircuitBreakerOpen</response>
    internal class OpenCB : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Dialog for executing and monitoring a device action.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public OpenCB(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Asks the user if he wants to really do the operation. Additionally tests some preconditions that eventually could have changed.
        /// </summary>
        /// <returns>True if the operation shall be performed, false otherwise.</returns>
        protected override bool Confirmation()
        {
            // Write protection is checked before the user is asked to open the breaker.
            if (!CheckWriteProtection())
            {
                return false;
            }

            // The read-only tag is checked again, because the state may have changed since the
            // menu was shown.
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
                // A read-only "DPWriteProtection" tag blocks opening the breaker and sets a
                // hardware configuration error.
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
            // The COM type is read from the raw body, not from the edited parameter set, so it
            // matches what the device holds.
            int addressType = Device.Handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").Value.ToInt();

            // Menu -> Settings -> Open circuit breaker
            ushort addressHigh = (ushort)(addressType == (int)AddressType.SAK115 ? 41242 : 23814);          // user address
            ushort value = 0;                                                   // value
            // For SAK115 the action uses address 41242/161/25; all other types use 23814/93/5.
            ushort addressMedium = (ushort)(addressType == (int)AddressType.SAK115 ? 161 : 93);
            ushort addressLow = (ushort)(addressType == (int)AddressType.SAK115 ? 25 : 5);

            // Set completion percent to 25%
            ProgressBarDialog.PerformStep(25.0);

            // First write 0
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 50%
            ProgressBarDialog.PerformStep(25.0);

            // Sleep half a second
            Thread.Sleep(500);

            // Second write Value: 1024 = 0x400 for SAK115, 4 otherwise
            value = (ushort)(addressType == (int)AddressType.SAK115 ? 1024 : 4);

            // The value here depends on the COM type: SAK115 gets 1024, all others get 4.
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 100%
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
