/*
 * Starts process energy counting by writing 1 to register 65323, after a write-protection check
 * and a standard confirmation.
 */
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ProcessEnergyStart : PAC4200DeviceAction
    {
        public ProcessEnergyStart(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            return this.StandardConfirmation();
        }

        public override void Execute()
        {
            this.ProgressBarDialog.PerformStep(50);
            // ProcessEnergyStop writes 0 to this same register; the two 50 steps around the write
            // add up to 100.
            SendToDevice(new Address(65323), new ActionCommand(new ushort[] { 1 }));
            this.ProgressBarDialog.PerformStep(50);
        }
    }
}
