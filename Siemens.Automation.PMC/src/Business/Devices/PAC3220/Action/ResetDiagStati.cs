/*
 * Clears the diagnostic status by writing 65535 to address 60008 once the user confirms. If
 * general write protection refuses, it records a firmware write-protection error instead.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ResetDiagStati : PAC3220DeviceAction
    {
        public ResetDiagStati(Device device, string actionText)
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
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
            }
            else
            {
                SendToDeviceNoResponse(new Address(60008), new ActionCommand(65535));
            }

            // This step runs on both branches, so progress still completes when the write was
            // refused.
            ProgressBarDialog.PerformStep(50);

        }
    }
}
