/*
 * Turns ReportCA report data into rows of a reporting data set. FormatReportData copies each data
 * row into the ReportCA table in list order, then adds one header row built from the first five
 * column headers. ScalingXEnum maps a plot mode and an overlay period to an x-axis scaling. The
 * nested formatData class holds a read-only set of time range, scale and plot settings.
 */
#region Using

using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.ReportCA;

#endregion

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
    internal class MeasuredValues_ReportFormatter_CR__ReportCA : MeasuredValues_ReportFormatter_CR
    {
        /// <summary>
        /// This is the same object passed to the base constructor, kept with its ReportCAData type
        /// so its column headers and rows can be read directly.
        /// </summary>
        private ReportCAData reportCAData;

        public MeasuredValues_ReportFormatter_CR__ReportCA(MeasuredValuesCR_Configuration reportConfig,
            ReportCAData reportData)
            : base(reportConfig, reportData)
        {
            this.reportCAData = reportData;
        }

        /// <summary>
        /// Only an overlaid plot gets an overlay-specific scaling. For example, Overlaid with
        /// Weekly yields Weekly, while any other plot mode, or an overlay value with no case here,
        /// falls through to Full.
        /// </summary>
        protected ScalingX ScalingXEnum(PlotEnum plot, OverlayEnum overlay)
        {
            if (plot == PlotEnum.Overlaid)
            {
                switch (overlay)
                {
                    case OverlayEnum.Daily:
                        return ScalingX.Daily;
                    case OverlayEnum.Weekly:
                        return ScalingX.Weekly;
                    case OverlayEnum.Monthly:
                        return ScalingX.Monthly;
                    case OverlayEnum.Annually:
                        return ScalingX.Annually;
                }
            }
            return ScalingX.Full;
        }

        protected override void FormatReportData(ReportingDataSet reportingDataSet)
        {
            // The header list must hold at least five entries, because indexes 0 to 4 are read
            // without a check.
            IList<string> columnHeaders = reportCAData.ColumnHeaders;
            string timestamp1 = columnHeaders[0];
            string MP = columnHeaders[1];
            string totalConsumption = columnHeaders[2];
            string totalCost = columnHeaders[3];
            string subTotals = columnHeaders[4];

            List<ReportCADataRow> rows = reportCAData.ReportRows;
            // A null row list leaves the ReportCA table empty, but the header row is still added
            // below.
            if (rows != null)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    ReportCADataRow r = rows[i];
                    reportingDataSet.TableReportCA.AddTableReportCARow(r.RowType, r.Name, r.Consumption,
                        r.TotalConsumtion, r.Cost, r.TotalCost);
                }
            }

            // The chart header is set to empty and the report options to zero before the single
            // header row is written.
            this.StoreChartHeader("");
            this.StoreReportOptions(0, 0, 0);

            reportingDataSet.TableHeader.AddTableHeaderRow(timestamp1, MP, totalConsumption, totalCost, subTotals);
        }

        /// <summary>
        /// Values are fixed by the constructor and exposed only through getters, so an instance
        /// cannot change after it is created.
        /// </summary>
        internal class formatData
        {
            private DateTime from;
            private DateTime to;
            private double scaleMin;
            private double scaleMax;
            private PlotEnum plot;
            private ScalingEnum scale;
            private OverlayEnum overlay;

            public formatData(DateTime from, DateTime to, double scaleMin, double scaleMax, PlotEnum plot,
                ScalingEnum scale, OverlayEnum overlay)
            {
                this.from = from;
                this.to = to;
                this.scaleMin = scaleMin;
                this.scaleMax = scaleMax;
                this.plot = plot;
                this.scale = scale;
                this.overlay = overlay;
            }

            public DateTime From
            {
                get { return from; }
            }

            public DateTime To
            {
                get { return to; }
            }

            public double ScaleMin
            {
                get { return scaleMin; }
            }

            public double ScaleMax
            {
                get { return scaleMax; }
            }

            public PlotEnum Plot
            {
                get { return plot; }
            }

            public ScalingEnum Scale
            {
                get { return scale; }
            }

            public OverlayEnum Overlay
            {
                get { return overlay; }
            }
        }
    }
}
