/*
 * After the standard confirmation, sends zero to address 60004. This is the second of the two
 * writes that ResetExtrema makes.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class ResetMinimums : PAC3120DeviceAction
    {
        public ResetMinimums(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The write goes ahead when either the General or the Extrema scope check passes. Only
            // when both fail is the error recorded and the write skipped.
            if (!CheckWriteProtection(WriteProtectionScopes.General) && !CheckWriteProtection(WriteProtectionScopes.Extrema))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            SendToDevice(new Address(60004), new ActionCommand(new ushort[] { 0 }));
        }
    }
}
