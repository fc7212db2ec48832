/*
 * Exposes daily and monthly energy counter reading as a device action by handing all work to a
 * ReadDailyMonthlyEnergyCounterStrategy built around this action. The constructor wires the
 * strategy to the channel path "Counter/Internal/read energy counter". Execute runs the strategy.
 * The EnergyCounters property then passes through whatever counters the strategy holds, so callers
 * read it after Execute.
 */
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Business.Properties;
using System;


namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ReadDailyMonthlyEnergyCounter : PAC3220DeviceAction, IReadDailyMonthlyEnergyCounters
    {
        #region Fields

        private readonly ReadDailyMonthlyEnergyCounterStrategy m_Strategy;

        #endregion

        #region Properties

        /// <summary>
        /// Holds no copy of its own: each get reads the strategy's current counters, so the values
        /// only change when Execute runs again.
        /// </summary>
        public DailyMonthlyEnergyCounters EnergyCounters
        {
            get { return m_Strategy.EnergyCounters; }
        }
        #endregion

        public ReadDailyMonthlyEnergyCounter(Device device, string actionText)
            : base(device, actionText)
        {
            m_Strategy = new ReadDailyMonthlyEnergyCounterStrategy(this, "Counter/Internal/read energy counter");
        }

        #region Methods

        public override void Execute()
        {
            m_Strategy.Execute();
        }
        #endregion
    }
}
