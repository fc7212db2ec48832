/*
 * Restores factory defaults after the standard confirmation. It writes the single word 0x1267 to
 * address 60001, provided general write protection allows it.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ResetToFactoryDefaults : PAC3220DeviceAction
    {
        public ResetToFactoryDefaults(Device device, string actionText)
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
            
            if(!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            // As in ResetDevice, no reply is awaited. The command is built from a one-element
            // ushort array rather than a single value.
            SendToDeviceNoResponse(new Address(60001), new ActionCommand(new ushort[] { 0x1267 }));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
