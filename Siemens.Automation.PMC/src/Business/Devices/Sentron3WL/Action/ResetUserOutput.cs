using System.Threading;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods for User output reset.
    /// </summary>
    internal class ResetUserOutput : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Dialog for executing and monitoring a device action.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public ResetUserOutput(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Asks the user if he wants to really do the operation. Additionally tests some preconditions that eventually could have changed.
        /// </summary>
        /// <returns>True if the operation shall be performed, false otherwise.</returns>
        protected override bool Confirmation()
        {
            // Write protection must pass before the manual mode confirmation is shown.
            if (!CheckWriteProtection())
            {
                return false;
            }

            // This action uses the manual mode confirmation for outputs instead of the standard
            // prompt.
            return ConfirmOutputManualMode();
        }

        /// <summary>
        /// Here happens the communication with the device for executing the action.
        /// </summary>
        public override void Execute()
        {
            // The COM type from the raw body selects both the address and the second value.
            int addressType = Device.Handle.GetRawBody().ParameterSetProperties.Get<IProperty>("COM").Value.ToInt();

            // Menu -> Settings -> Reset User output
            ushort addressHigh = (ushort)(addressType == (int)AddressType.SAK115 ? 41242 : 23814);          // user address
            ushort value = 0;                                                   // value
            ushort addressMedium = (ushort)(addressType == (int)AddressType.SAK115 ? 161 : 93);
            // SAK115 uses address 41242/161/25; other types use 23814/93/5, which the delete
            // actions also use.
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

            // Second write Value: 512 = 0x200 for SAK115, 2 otherwise
            value = (ushort)(addressType == (int)AddressType.SAK115 ? 512 : 2);

            // The second value for SAK115, 512, is the non-SAK115 value 2 shifted up by eight
            // bits.
            SendToDevice(new Address(addressHigh, addressMedium, addressLow),
                 new ActionCommand(value));

            // Set completion percent to 100%
            ProgressBarDialog.PerformStep(50.0);
        }
    }
}
