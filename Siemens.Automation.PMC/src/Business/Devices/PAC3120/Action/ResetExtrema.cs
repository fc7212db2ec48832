/*
 * After the standard confirmation, sends zero to address 60003 and then to address 60004. These
 * are the same two writes that ResetMaximums and ResetMinimums each make alone.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class ResetExtrema : PAC3120DeviceAction
    {
        public ResetExtrema(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(33);
            ushort address = 60003;
            // The error is set only when the General check and the Extrema check both fail. If
            // either one passes, both writes go ahead.
            if (!CheckWriteProtection(WriteProtectionScopes.General) && !CheckWriteProtection(WriteProtectionScopes.Extrema))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }
            SendToDevice(new Address(address), new ActionCommand((ushort)0));
            ProgressBarDialog.PerformStep(33);
            address = 60004;
            SendToDevice(new Address(address), new ActionCommand((ushort)0));
            // Steps of 33, 33 and 34 add up to 100. A refused check returns after the first step,
            // leaving the bar at 33.
            ProgressBarDialog.PerformStep(34);
        }
    }
}
