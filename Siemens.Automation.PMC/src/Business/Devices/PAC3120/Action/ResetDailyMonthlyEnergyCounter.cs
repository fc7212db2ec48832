/*
 * Resets the device's daily and monthly energy counters by handing confirmation and execution to a
 * ResetDailyMonthlyEnergyCounterStrategy that holds this action.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    internal class ResetDailyMonthlyEnergyCounter : PAC3120DeviceAction
    {
        private readonly ResetDailyMonthlyEnergyCounterStrategy m_ResetDailyMonthlyEnergyCounterStrategy;

        public ResetDailyMonthlyEnergyCounter(Device device, string actionText) : base(device, actionText) 
        {
            m_ResetDailyMonthlyEnergyCounterStrategy = new ResetDailyMonthlyEnergyCounterStrategy(this);
        }

        protected override bool Confirmation()
        {
           return m_ResetDailyMonthlyEnergyCounterStrategy.Confirmation();
        }

        public override void Execute()
        {
            // When the general write-protection check fails, the action stops with
            // FirmwareWriteProtectionError and the strategy is not run.
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return;
            }

            m_ResetDailyMonthlyEnergyCounterStrategy.Execute();
        }
    }
}
