/*
 * A device action that resets extrema by delegating confirmation and execution to a
 * ResetExtremaStrategy, which is built from this action and an empty string.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    internal class ResetExtrema : BDSDeviceAction
    {
        private readonly ResetExtremaStrategy m_ResetExtremaStrategy;

        public ResetExtrema(Device device, string actionText) : base(device, actionText)
        {
            m_ResetExtremaStrategy = new ResetExtremaStrategy(this, "");
        }

        protected override bool Confirmation()
        {
            // Write protection is checked first, so the strategy's own confirmation is skipped
            // when that check fails.
            if (!CheckWriteProtection())
                return false;

            return m_ResetExtremaStrategy.Confirmation();
        }

        public override void Execute()
        {
            m_ResetExtremaStrategy.Execute();
        }
    }
}
