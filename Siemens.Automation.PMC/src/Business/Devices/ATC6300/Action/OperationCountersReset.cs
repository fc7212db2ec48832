/*
 * Action that resets the breaker operation counter by sending menu command code 8 after the
 * standard confirmation prompt.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class OperationCountersReset : ATC6300DeviceAction
    {
        private readonly ushort m_ResetBreakerOperationValue = 8;

        public OperationCountersReset(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            SendCommandMenuCmd(m_ResetBreakerOperationValue);
        }
    }
}
