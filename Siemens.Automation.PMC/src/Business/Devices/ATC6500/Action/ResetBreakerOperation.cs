
/*
 * Sends CommandMenuCmd value 8 after a standard confirmation; the result of the send is not
 * checked here.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    public class ResetBreakerOperation : ATC6500DeviceAction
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
