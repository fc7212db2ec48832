/*
 * Sets output 0 of IO module 3 by writing the word 1 through
 * DeviceCommandFactory.SetOutputIoModule3 after Confirmation passes. The Reset counterpart writes
 * 0 through the same call.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    using System;

    internal class SetOutputIoModule3Output0 : Sentron3WADeviceAction
    {
        public SetOutputIoModule3Output0(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            // On write protection, confirmation fails and no prompt is chosen.
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            // Otherwise the output's configuration picks either the standard prompt or the IO
            // set/reset prompt.
            if (IsIoConfigOutputSetToCommunication("IoModule_3_DIO_CONF_OUTPUT_0", "IoModule_3_DIO_CONF_OUTPUT_0_IOM_OUT_SIGNAL"))
                return StandardConfirmation();

            return IoSetResetConfirmation();
        }

        public override void Execute()
        {
            var setIo = new ushort[] {
                1,
            };
            var callAction = DeviceCommandFactory.SetOutputIoModule3(Device, setIo);
            // Progress is set to 25 before the send and 100 after it.
            ProgressBarDialog.PerformStep(25);
            this.SendToDevice(callAction.Item1, callAction.Item2);
            ProgressBarDialog.PerformStep(100);
        }
    }
}
