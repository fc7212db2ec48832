/*
 * Resets the device's load profile. Both the confirmation step and the execution are forwarded to
 * a ResetLoadProfileStrategy created for this action, so the prompt and the reset itself both come
 * from that strategy.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ResetLoadProfile : PAC4200DeviceAction
    {
        readonly ResetLoadProfileStrategy m_ResetLoadProfileStrategy;

        public ResetLoadProfile(Device device, string actionText)
            : base(device, actionText)
        {
            m_ResetLoadProfileStrategy = new ResetLoadProfileStrategy(this);
        }

        protected override bool Confirmation()
        {
            return m_ResetLoadProfileStrategy.Confirmation();
        }

        public override void Execute()
        {
            m_ResetLoadProfileStrategy.Execute();
        }
    }
}
