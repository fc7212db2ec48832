/*
 * Groups a chart series with further series in one list whose first entry is the owner; GetAll
 * returns a copied array of all of them.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;

namespace Siemens.Automation.PMC.Controls.Cockpits {
    /// <summary>
    /// Used to store additional series to one series
    /// </summary>
    internal class PaneSeries {
        public Series Owner {
            get { return this.AdditionalSeries.First(); }
        }

        public List<Series> AdditionalSeries { get; private set; }

        public PaneSeries( Series owner ) {
            this.AdditionalSeries = new List<Series>( 6 ) { owner };
        }

        public IEnumerable<Series> GetAll() {
            // The copy lets callers change AdditionalSeries while iterating the result.
            return this.AdditionalSeries.ToArray();
        }
    }
}
