/*
 * Reads a PAC3120's daily and monthly energy counters by passing Execute to a strategy bound to
 * this action. EnergyCounters returns whatever the strategy holds, so it is meaningful only after
 * Execute has run.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    using DailyMonthlyEnergyCounter;

    public class ReadDailyMonthlyEnergyCounter : PAC3120DeviceAction, IReadDailyMonthlyEnergyCounters
    {
        private readonly ReadDailyMonthlyEnergyCounterStrategy m_Strategy;

        public DailyMonthlyEnergyCounters EnergyCounters { get { return m_Strategy.EnergyCounters; } }

        public ReadDailyMonthlyEnergyCounter(Device device, string actionText) : base(device, actionText)
        {
            m_Strategy = new ReadDailyMonthlyEnergyCounterStrategy(this, "Counter/Internal/read energy counter");
        }

        public override void Execute()
        {
            m_Strategy.Execute();
        }
    }
}
