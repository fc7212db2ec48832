/*
 * Action that resets the ATC6300 line hours and breaker hours counters, sending menu command codes
 * 6 and then 7 after the standard confirmation.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    internal class HourCounterReset : ATC6300DeviceAction
    {
        private readonly ushort m_ResetLineHoursCounterValue = 6;
        private readonly ushort m_ResetBreakerHoursCounterValue = 7;

        public HourCounterReset(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The breaker counter reset is sent only if the line counter reset reported success.
            if (!SendCommandMenuCmd(m_ResetLineHoursCounterValue))
                return;
            SendCommandMenuCmd(m_ResetBreakerHoursCounterValue);
        }
    }
}
