/*
 * Pulses a user output on the device by writing 0, waiting half a second, then writing a non-zero
 * value to the same register location. The register start, offset and bit come from the device's
 * COM property: the value 3 selects one set of constants and any other value selects the other.
 * The action runs only after the write-protection check passes and the operator confirms manual
 * mode. The progress steps add up to 100.
 */
using System;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    class SetUserOutput : Sentron3WLDeviceAction
    {
        public SetUserOutput(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            // If the write-protection check fails, the action stops before the manual-mode prompt
            // is shown.
            if (!CheckWriteProtection())
            {
                return false;
            }
            return ConfirmOutputManualMode();
        }

        public override void Execute()
        {
            // The COM property is read from the raw parameter set on the device handle, not from
            // Device.ParameterSetProperties.
            int com = Device.Handle.GetRawBody().ParameterSetProperties.Get<Properties.IProperty>("COM").Value.ToInt();
            ushort regStart              = (ushort)((com == 3) ? 41242 : 23814);
            ushort regOffset             = (ushort)((com == 3) ? 161 : 93);
            ushort destBit               = (ushort)((com == 3) ? 25 : 5);
            ushort channelValue          = 0;

            ProgressBarDialog.PerformStep(25);
            // Writing 0 first clears the output, so the second write starts from a known state.
            SendToDevice(new Address(regStart, regOffset, destBit),new ActionCommand(new ushort[]{channelValue}));
            ProgressBarDialog.PerformStep(25);

            // This blocks the calling thread for 500 ms between the two writes.
            Thread.Sleep(500);

            // The set value also depends on COM, and is 256 when COM is 3.
            channelValue                 = (ushort)((com == 3) ? 256 : 1);
            SendToDevice(new Address(regStart, regOffset, destBit), new ActionCommand(new ushort[] { channelValue }));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
