/*
 * Resets the stored minimum values by writing 0 to address 60004 after the standard confirmation.
 * ResetExtrema does this same write together with the one to 60003.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ResetMinimums : PAC3220DeviceAction
    {
        public ResetMinimums(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(50);

            // Only when both the general and the extrema checks fail is the error recorded and the
            // write skipped.
            if (!CheckWriteProtection(WriteProtectionScopes.General) && !CheckWriteProtection(WriteProtectionScopes.Extrema))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }
            SendToDevice(new Address(60004), new ActionCommand(0));

            ProgressBarDialog.PerformStep(50);
        }
    }
}
