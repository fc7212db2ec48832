/*
 * Resets extreme values on an MCCB by handing both confirmation and execution to a
 * ResetExtremaStrategy built with the "_Link" suffix.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.MCCB.Action
{
    /// <summary>
    /// PMCRT_NOT_IMPLEMENTED CMD_RESETEXTREMA
    /// </summary>
	public class ResetExtrema : MCCBDeviceAction
	{
        private readonly ResetExtremaStrategy m_ResetExtremaStrategy;

        public ResetExtrema(Device device, string actionText) : base(device, actionText)
        {
            this.m_ResetExtremaStrategy = new ResetExtremaStrategy(this, "_Link");
        }

        protected override bool Confirmation()
        {
            // The strategy alone decides the confirmation result; this action adds no checks of
            // its own.
            return this.m_ResetExtremaStrategy.Confirmation();
        }

        public override void Execute()
        {
            this.m_ResetExtremaStrategy.Execute();
        }
	}
}
