/*
 * One energy counter reading, shared by the daily and monthly lists: a timestamp plus the work
 * values of two tariffs.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    public class EnergyCounter
    {

        /// <summary>
        /// The reader parses a resource string into this enum by member name and compares that name
        /// with the version in the file header.
        /// </summary>
        public enum DailyMonthlyEnergyCounterFormatVersion
        {
            [Description("Not set")]
            VersionUnknown = 0,
            DailyMonthlyEnergyCounters = 1,
        }

        public bool IsNullObject { get; private set; }        
        public DateTime Timestamp { get; set; }
        public double WorkPortionTariff1 { get; set; }
        public double WorkPortionTariff2 { get; set; }

        public EnergyCounter()
        {
        }

        #region Logger

        private static readonly log4net.ILog s_Logger =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
