/*
 * Resets the daily and monthly energy counters on the device through a
 * ResetDailyMonthlyEnergyCounterStrategy that wraps this action. Both the confirmation prompt and
 * the reset itself are handed to the strategy. Before the reset runs, Execute checks general write
 * protection; when that check fails it sets FirmwareWriteProtectionError and stops, so the
 * strategy never runs.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    using Siemens.Automation.PMC.Properties;

	internal class ResetDailyMonthlyEnergyCounter : PAC3220DeviceAction
    {
        readonly ResetDailyMonthlyEnergyCounterStrategy m_ResetDailyMonthlyEnergyCounterStrategy;

        public ResetDailyMonthlyEnergyCounter(Device device, string actionText)
            : base(device, actionText)
        {
            m_ResetDailyMonthlyEnergyCounterStrategy = new ResetDailyMonthlyEnergyCounterStrategy(this);
        }

        protected override bool Confirmation()
        {
            return m_ResetDailyMonthlyEnergyCounterStrategy.Confirmation();
        }

        public override void Execute()
        {
            // The write protection check happens in Execute, after confirmation, so a protected
            // device can still get a confirmed request that then ends with an error.
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                this.Status.SetError<FirmwareWriteProtectionError>();
                return;
            }
            m_ResetDailyMonthlyEnergyCounterStrategy.Execute();
        }
    }
}
