/*
 * After the standard confirmation, writes ushort.MaxValue (65535) to address 60008 if general
 * write protection allows it. The progress bar moves forward in two steps around the check.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class ResetDiagStati : PAC3120DeviceAction
    {
        public ResetDiagStati(Device device, string actionText) : base(device, actionText)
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
                SendToDeviceNoResponse(new Address(60008), new ActionCommand(ushort.MaxValue));
            }
            // This second step of 50 runs on both branches, so the steps add up to 100 even when
            // the write is refused.
            ProgressBarDialog.PerformStep(50);
        }
    }
}
