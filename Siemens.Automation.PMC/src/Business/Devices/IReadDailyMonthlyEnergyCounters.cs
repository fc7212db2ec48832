using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Provides access to daily/monthly energy counters
    /// </summary>
    public interface IReadDailyMonthlyEnergyCounters
    {
        /// <summary>
        /// Gets the daily monthly energy counters
        /// </summary>
        DailyMonthlyEnergyCounters EnergyCounters { get; }
    }
}
