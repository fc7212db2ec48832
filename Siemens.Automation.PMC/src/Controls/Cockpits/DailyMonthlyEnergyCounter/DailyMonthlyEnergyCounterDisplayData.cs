/*
 * Holds timestamped work values for two tariffs as entries in a plain list, and each entry can
 * rewrite both its values in place through RemoveNaNs.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.DailyMonthlyEnergyCounter {
    public class DailyMonthlyEnergyCounterDisplayDataCollection : List<DailyMonthlyEnergyCounterSideBySideStackedBarDisplayDataEntry> {

    }

    /// <summary>
    /// The debugger shows only the timestamp, not the tariff values.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Timestamp={Timestamp}")]
    public class DailyMonthlyEnergyCounterSideBySideStackedBarDisplayDataEntry {

        public DateTime Timestamp { get; set; }
        public float WorkPortionTariff1 { get; set; }
        public float WorkPortionTariff2 { get; set; }

        /// <summary>
        /// Passes each tariff value through ReplaceNaN with 0 and stores the result back, so the
        /// entry itself changes.
        /// </summary>
        public void RemoveNaNs() {
            this.WorkPortionTariff1 = this.WorkPortionTariff1.ReplaceNaN(0);
            this.WorkPortionTariff2 = this.WorkPortionTariff2.ReplaceNaN(0);
        }
    }

}
