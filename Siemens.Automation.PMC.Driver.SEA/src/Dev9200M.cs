/*
 * Builds a device that falls back to a fixed set of twelve monitor levels for Realtime when none
 * is set, while MinMax always takes that same set.
 */
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.Util;
namespace Siemens.Automation.PMC.Driver.SEA
{
    public class Dev9200M : Device
    {
        public int AggSetupCtr = -1;
        public Dev9200M(DDI D)
            : base(D)
        {
            this.D = D;
            int[] MonitorLevels = { 3, 7, 11, 12, 13, 15, 16, 20, 21, 22, 32, 33 };
            bool DefaultMonitorLevels = false;
            // A null and an empty Realtime both count as unset; any non-empty array is kept as it
            // is.
            if (Realtime == null) DefaultMonitorLevels = true;
            else if (Realtime.Length == 0) DefaultMonitorLevels = true;
            if (DefaultMonitorLevels) Realtime = MonitorLevels;
            MinMax = MonitorLevels;
        }
    }
}
