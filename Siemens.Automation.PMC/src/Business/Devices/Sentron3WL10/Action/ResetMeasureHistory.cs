/*
 * Resets the measure history by delegating both the confirmation prompt and the execution to a
 * ResetMeasureHistoryStrategy bound to this action.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    internal class ResetMeasureHistory : Sentron3WL10DeviceAction
    {
        private readonly ResetMeasureHistoryStrategy m_ResetMeasureHistoryStrategy;

        public ResetMeasureHistory(Device device, string actionText) : base(device, actionText)
        {
            m_ResetMeasureHistoryStrategy = new ResetMeasureHistoryStrategy(this);
        }

        protected override bool Confirmation() => m_ResetMeasureHistoryStrategy.Confirmation();

        public override void Execute()
        {
            m_ResetMeasureHistoryStrategy.Execute();
        }
    }
}
