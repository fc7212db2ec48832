/*
 * Device action that writes command value 2069 to action address 0x63AC. The write-protection
 * check runs first and short-circuits, so a protected device is rejected before the standard
 * confirmation prompt appears.
 */
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class ResetErrorFlags : Sentron3WADeviceAction
    {
        public ResetErrorFlags(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return CheckWriteProtection() && StandardConfirmation();
        }

        public override void Execute()
        {
            ushort actionCmdAddress = 0x63AC;
            ushort actionCommandValue = 2069;

            // Progress is reported once before and once after the single write.
            ProgressBarDialog.PerformStep(25);
            SendToDevice(new Address(actionCmdAddress), new ActionCommand(actionCommandValue));
            ProgressBarDialog.PerformStep(50);
        }
    }
}
