using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// Class calculates the start interval for the device monitor communicator.
    /// </summary>
    public class MonitoringStartIntervalCalculator : IMonitoringStartIntervalCalculator
    {
        /// <summary>
        /// The communication cycle.
        /// </summary>
        public int GetIntervalFor(DateTime systemTime)
        {
            int minutes = 0;
            // A minute of 0 also satisfies the modulo test. On a five-minute mark the wait is a
            // full 5 minutes, never zero.
            if (systemTime.Minute == 0 || (systemTime.Minute % 5 == 0))
            {
                minutes = 5;
            }
            else
            {
                // This finds the minutes left to the next five-minute mark. For example, at
                // 12:37:20 the mod is 7, so the wait is 3 minutes, and (180 - 20) * 1000 = 160000
                // ms.
                int mod = systemTime.Minute % 10;
                minutes = mod > 5 ? 10 - mod : 5 - mod;
            }

            return (minutes * 60 - systemTime.Second) * 1000;
        }
    }
}
