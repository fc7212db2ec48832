/*
 * Extends the base report data with a time range, a list of curves with statistics, a statistics
 * switch, scale bounds and plot, scaling and overlay choices. The constructor hands the shared
 * settings to the base class, reordering them on the way, then copies the curves into its own list
 * and stores the rest as given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;

namespace Siemens.Automation.PMC.Base.Reporting.ReportA
{
    public class ReportAData : BaseReportData
    {
        private DateTime start;
        private DateTime end;
        private bool statistics;
        private double scaleMin;
        private double scaleMax;
        private PlotEnum plotEnum;
        private ScalingEnum scalingEnum;
        private OverlayEnum overlayEnum;

        public DateTime Start { get { return start; } }
        public DateTime End { get { return end; } }
        public double ScaleMin { get { return scaleMin; } }
        public double ScaleMax { get { return scaleMax; } }
        public PlotEnum PlotEnum { get { return plotEnum; } }
        public ScalingEnum ScalingEnum { get { return scalingEnum; } }
        public OverlayEnum OverlayEnum { get { return overlayEnum; } }


        /// <summary>
        /// Created along with the object, so Curves is never null; the getter returns this live
        /// list, so entries added to it later show up in the report data.
        /// </summary>
        private List<CurveWithStats> curves = new List<CurveWithStats>();
        public List<CurveWithStats> Curves { get { return curves; } }

        public bool Statistics { get { return statistics; } }

        /// <summary>
        /// The parameter order differs from the base constructor: the report date comes before the
        /// table and total-work switches here, and the base call reorders them, so both lists must
        /// be kept in step when parameters are added.
        /// </summary>
        public ReportAData(string inTitle, string inHeaderTitle, string inHeaderText,
            Image inHeaderLogo, string inFooterString1, string inFooterString2,
            bool inDoPrintPageNumbers, bool inDoPrintDate,
            DateTime inReportDate, bool inDoPrintTable, bool inDoPrintTotalWork, string inReportFooter, string inChartTitle,
            string inChartYDataTitle, string inChartXDataTitle, string inTotalWorkLabel,
            string inFormatNumber, string inFormatDate, List<CurveWithStats> incurves,
            bool inStatistics, double inScaleMin, double inScaleMax, PlotEnum inPlot, ScalingEnum inScale,
            OverlayEnum inOverlay, DateTime start, DateTime end, IList<string> columnHeaders):
            base(inTitle, inHeaderTitle, inHeaderText, inHeaderLogo, inFooterString1, inFooterString2,
                    inDoPrintPageNumbers, inDoPrintDate, inDoPrintTable, inDoPrintTotalWork, inReportDate, inReportFooter, inChartTitle,
                    inChartYDataTitle, inChartXDataTitle, inTotalWorkLabel,
                    inFormatNumber, inFormatDate, columnHeaders)
        {
            // AddRange copies the entries, so later changes to the caller's list do not reach this
            // one; a null incurves throws ArgumentNullException.
            curves.AddRange(incurves);
            statistics = inStatistics;
            // No check that the minimum is below the maximum, or that start precedes end.
            scaleMax = inScaleMax;
            scaleMin = inScaleMin;
            plotEnum = inPlot;
            scalingEnum = inScale;
            overlayEnum = inOverlay;
            this.start = start;
            this.end = end;
        }

    }
}
