/*
 * Resets output 1 of IO module 4. Execute sends 0x0100 through
 * DeviceCommandFactory.SetOutputIoModule4 once Confirmation has returned true. Confirmation
 * returns false under write protection and otherwise uses either the standard prompt or the IO
 * set/reset prompt.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    using System;

    internal class ResetOutputIoModule4Output1 : Sentron3WADeviceAction
    {
        public ResetOutputIoModule4Output1(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            if (IsIoConfigOutputSetToCommunication("IoModule_4_DIO_CONF_OUTPUT_1", "IoModule_4_DIO_CONF_OUTPUT_1_IOM_OUT_SIGNAL"))
                return StandardConfirmation();

            return IoSetResetConfirmation();
        }

        public override void Execute()
        {
            // This differs from the Set counterpart's 0x0101 only in the low byte, and the high
            // byte matches the output number.
            var setIo = new ushort[]
            {
                0x0100,
            };
            var callAction = DeviceCommandFactory.SetOutputIoModule4(Device, setIo);
            ProgressBarDialog.PerformStep(25);
            // The bar sits at 25 for the duration of the send.
            this.SendToDevice(callAction.Item1, callAction.Item2);
            ProgressBarDialog.PerformStep(100);
        }
    }
}
