/*
 * After the standard confirmation, writes the value 4711 to address 60001 on a PAC3120, if general
 * write protection permits it.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class ResetToFactoryDefaults : PAC3120DeviceAction
    {
        public ResetToFactoryDefaults(Device device, string actionText) : base(device, actionText)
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
                // Returning here skips the second PerformStep. A refused reset therefore leaves
                // the bar at 50 of the 100 that the two steps add up to.
                return;
            }
            SendToDeviceNoResponse(new Address(60001), new ActionCommand(new ushort[] { 4711 }));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
