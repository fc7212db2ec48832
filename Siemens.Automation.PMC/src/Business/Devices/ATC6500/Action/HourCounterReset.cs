/*
 * Resets four hour counters by sending CommandMenuCmd values 8, 9, 6 and 7 in that order, after a
 * standard confirmation. The first failed send stops the sequence, so later counters keep their
 * values.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    internal class HourCounterReset : ATC6500DeviceAction
    {
        private readonly ushort m_ResetLineHoursCounterValue = 6;
        private readonly ushort m_ResetBreakerHoursCounterValue = 7;
        private readonly ushort m_ResetBreaker1HoursCounterValue = 8;
        private readonly ushort m_ResetBreaker2HoursCounterValue = 9;

        public HourCounterReset(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // Order is breaker 1, breaker 2, line, breaker; a failure on breaker 2, for example,
            // leaves the line and breaker counters untouched.
            if (!SendCommandMenuCmd(m_ResetBreaker1HoursCounterValue))
            {
                return;
            }

            if (!SendCommandMenuCmd(m_ResetBreaker2HoursCounterValue))
            {
                return;
            }

            if (!SendCommandMenuCmd(m_ResetLineHoursCounterValue))
            {
                return;
            }

            SendCommandMenuCmd(m_ResetBreakerHoursCounterValue);
        }
    }
}
