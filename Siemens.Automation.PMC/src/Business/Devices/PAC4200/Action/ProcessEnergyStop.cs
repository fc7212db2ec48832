/*
 * Stops process energy counting by writing 0 to register 65323, the register that
 * ProcessEnergyStart sets to 1.
 */
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ProcessEnergyStop : PAC4200DeviceAction
    {
        public ProcessEnergyStop(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            // Write protection is checked before the user is asked, so a protected device shows no
            // confirmation.
            return this.StandardConfirmation();
        }

        public override void Execute()
        {
            this.ProgressBarDialog.PerformStep(50);
            // One 50 step before the write and one after it fill the bar.
            SendToDevice(new Address(65323), new ActionCommand(new ushort[] { 0 }));
            this.ProgressBarDialog.PerformStep(50);
        }
    }
}
