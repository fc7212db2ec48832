
/*
 * Resets the breaker 1 and breaker 2 operation counters with CommandMenuCmd values 10 and 11 after
 * a standard confirmation; the second command is sent only if the first succeeds.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class OperationCountersReset : ATC6500DeviceAction
    {
        private readonly ushort m_ResetBreaker1OperationCounterValue = 10;
        private readonly ushort m_ResetBreaker2OperationCounterValue = 11;

        public OperationCountersReset(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            if (!SendCommandMenuCmd(m_ResetBreaker1OperationCounterValue))
            {
                return;
            }

            SendCommandMenuCmd(m_ResetBreaker2OperationCounterValue);
        }
    }
}
