/*
 * Action that sends menu command code 8, the same code OperationCountersReset sends, after the
 * standard confirmation prompt.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class ResetBreakerOperation : ATC6300DeviceAction
    {
        private readonly ushort m_ResetBreakerOperationValue = 8;

        public ResetBreakerOperation(Device device, string actionText) : base(device, actionText)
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
