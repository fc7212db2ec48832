/*
 * Resets the daily work counters by writing the fixed value 815 to register 60011 once write
 * protection and the standard confirmation pass.
 */
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ResetDailyWorkCounters : PAC4200DeviceAction
    {
        public ResetDailyWorkCounters(Device device, string actionText) : base(device, actionText)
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
            // Only one register is written, so the bar is split into two 50 steps around this
            // single write.
            SendToDevice(new Address(60011), new ActionCommand(new ushort[] { 815 }));
            this.ProgressBarDialog.PerformStep(50);
        }
    }
}
