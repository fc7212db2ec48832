/*
 * Holds one device's daily and monthly energy counters as two lists, which the exporter writes and
 * the reader fills. Each list is created once and handed out by reference, so callers add and
 * clear entries directly.
 */
using System.Collections.Generic;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    public class DailyMonthlyEnergyCounters
    {
        private const int C_DATAPOINTS_DAILY = 65;
        private const int C_DATAPOINTS_MONTHLY = 25;

        /// <summary>
        /// The values 65 and 25 are only initial capacities; the lists grow beyond them.
        /// </summary>
        readonly List<EnergyCounter> m_DailyEnergyCounters = new List<EnergyCounter>(C_DATAPOINTS_DAILY);
        readonly List<EnergyCounter> m_MonthlyEnergyCounters = new List<EnergyCounter>(C_DATAPOINTS_MONTHLY);

        public List<EnergyCounter> DailyEnergyCounters
        {
            get
            {
                return m_DailyEnergyCounters;
            }
        }
        public List<EnergyCounter> MonthlyEnergyCounters
        {
            get
            {
                return m_MonthlyEnergyCounters;
            }
        }
        public DailyMonthlyEnergyCounterSourceType Source { get; set; }
        public DailyMonthlyEnergyCounters()
        {
        }

        /// <summary>
        /// True if either list holds at least one counter.
        /// </summary>
        public bool Any()
        {
            return m_DailyEnergyCounters.Count > 0
                   || m_MonthlyEnergyCounters.Count > 0;
        }

        #region Logger

        private static readonly ILog s_Logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
