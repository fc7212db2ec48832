using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Math;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
    internal class MeasuredValues_ReportFormatter_CR__ReportA : MeasuredValues_ReportFormatter_CR
    {
        private ReportA.ReportAData reportAData;

        public MeasuredValues_ReportFormatter_CR__ReportA(MeasuredValuesCR_Configuration reportConfig, ReportA.ReportAData reportData)
            : base(reportConfig, reportData)
        {
            reportAData = reportData;
        }

        /// <summary>
        /// Only the overlay plot maps to a periodic scaling; any other plot, or an unknown overlay,
        /// gives the full time axis.
        /// </summary>
        protected ScalingX ScalingXEnum(PlotEnum plot, OverlayEnum overlay)
        {
            if (plot==PlotEnum.Overlaid)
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
        
        private TimeRange TimeRangeOfTheData()
        {
            DateTime start = reportAData.Start;
            return new TimeRange(start.ToLocalTime(), reportAData.End.ToLocalTime());
        }

        /// <summary>
        /// Widens the period to whole days, e.g. 3 Mar 14:20 to 9 Mar 08:00 becomes 3 Mar 00:00:00
        /// to 9 Mar 23:59:59.
        /// </summary>
        private void RoundTimespan(TimeRange tr, out DateTime from, out DateTime to)
        {
            from = DateTimeHelpers.CreateForStartOfDay(tr.Start);
            to = DateTimeHelpers.SetTime(DateTimeHelpers.CreateForStartOfDay(tr.End), 23, 59, 59, 0);
        }

        protected override void FormatReportData(ReportingDataSet reportingDataSet)
        {
            IList<string> headers = reportAData.ColumnHeaders;
            string limitHeader = headers[0];
            string fromHeader = headers[1];
            string toHeader = headers[2];
            string countHeader = headers[3];
            string durationHeader = headers[4];

            ScalingX scalingX = ScalingXEnum(reportAData.PlotEnum, reportAData.OverlayEnum);
            int range = Range(scalingX);

            DateTime min = DateTime.MaxValue;
            DateTime max = DateTime.MinValue;

            ///special treatment when no X-Axis-Scaling is selected:
            ///A data timerange of exactly 1 day leads to a report for exactly this day,
            ///a timerange of exactly a week leads to a report for this week, a timerange
            ///of a month leads to a weekly report and a timerange of a year leads to a 
            ///monthly report.
            ///Reference: SUM_IL_057_0xx_R_Report_and_Trend-Available_scalings,

            if (range == 0)
            {
                TimeRange tr=TimeRangeOfTheData();
                if (tr.IsTheSameDay())
                {   //Day Range
                    range = 1;
                    min = DateTimeHelpers.CreateForStartOfDay(tr.Start);
                }
                else if (IsTheSameWeek(tr))
                {   //Week Range
                    // Reads the period again; the value is the same as the one already held in tr.
                    tr=TimeRangeOfTheData();
                    range = 2;
                    min = DateTimeHelpers.CreateForStartOfWeek(tr.Start);
                }
                else if (tr.IsTheSameMonth())
                {   //Month Range
                    range = 3;
                    // Bugfix 68987:
                    // The first point in the RV curve representing the week starting from 
                    // the 29./30./31st of the month is placed on the last day of the prior month 
                    // -> a random error bar will be generated there
                    min = DateTimeHelpers.CreateForStartOfMonth(tr.Start);
                }
                else if (tr.IsTheSameYear())
                {   //Year Range                    
                    // Above 40 days the annual layout is used from the start of the year; shorter
                    // spans keep the weekly layout over whole days.
                    if (tr.Timespan.TotalDays > 40)
                    {
                        //round up to show the complete month, one month is enough, because we have already a weekly range:
                        range = 4;                       
                        min = DateTimeHelpers.CreateForStartOfYear(tr.Start);
                    }
                    else
                    {   //The range is less than one month. We keep weekly range in this case and round up to shows complete weeks.
                        // Bugfix 68987: The first point in the RV curve representing the week starting from
                        // the 29./30./31st of the month is placed on the last day of the prior month 
                        // -> a random error bar will be generated there
                        RoundTimespan(tr, out min, out max);                 
                    }
                }
                else
                {   //Custom range
                    // Bugfix 68987: The first point in the RV curve representing the week starting from
                    // the 29./30./31st of the month is placed on the last day of the prior month 
                    // -> a random error bar will be generated there
                    RoundTimespan(tr, out min, out max);
                }
            }

            // Zero means no scale limit set; the curve loop fills either limit from the mean while
            // it is still zero.
            double maxScale = 0;
            double minScale = 0;

            IList<CurveWithStats> curves = reportAData.Curves;
            if (reportAData.ScalingEnum== ScalingEnum.Fixed)
            {
                maxScale = reportAData.ScaleMax;
                minScale = reportAData.ScaleMin;
            }

            double totalWork = 0;
            for(int i=0; i<curves.Count; i++) 
            {
                CurveWithStats curveWS = curves[i];
                BaseStatisticsValues vals = curveWS.Stats;
                totalWork += vals.WorkValue;

                reportingDataSet.TableValues.AddTableValuesRow(
                    curveWS.LegendTitle,
                    FormatNumberWithUnit(vals.MinValue, curveWS.UnitString),
                    FormatNumberWithUnit(vals.MaxValue, curveWS.UnitString),
                    FormatNumberWithUnit(vals.MeanValue, curveWS.UnitString),
                    FormatNumberWithUnit(curveWS.TotalWork, curveWS.TotalWorkUnitString)
               );
                

                // With a user scale of exactly zero this still falls back to the mean, because
                // zero cannot be told apart from unset.
                if (maxScale == 0)
                {
                    maxScale = vals.MeanValue;
                }

                if (minScale == 0)
                {
                    minScale = vals.MeanValue;
                }

                // A flat curve, where mean equals min, gets a scale from 0 to twice the mean, e.g.
                // mean 5 gives 0 to 10; later curves can overwrite this.
                if (System.Math.Abs(vals.MeanValue - vals.MinValue) < 0.001)
                {
                    minScale = 0;
                    maxScale = 2 * vals.MeanValue;
                }
                
                // min and max may already hold rounded bounds from above; the curve periods can
                // only widen them.
                if (min > curveWS.Start) min = curveWS.Start;
                if (max < curveWS.End) max = curveWS.End;
            }

            // A full-axis report covering under 48 hours switches to range -1, e.g. 30 hours of
            // data.
            if (range==0 && (max.Ticks-min.Ticks)/ONE_HOUR<48)
                range=-1;

            // Curve bounds are in stored time, so they are converted here before being used as the
            // chart origin.
            min = min.ToLocalTime();
            max = max.ToLocalTime();

            StoreReportOptions(totalWork, 1, range);
            StoreChartHeader(reportAData.Start.ToLocalTime(), reportAData.End.ToLocalTime());
            reportingDataSet.TableHeader.AddTableHeaderRow(limitHeader, fromHeader, toHeader, countHeader, durationHeader);
            if (range == 2) StoreDayNames();
            if (range == 4) StoreMonthNames();
            StoreMinMaxValues(min, max, range, minScale, maxScale);

            ///Draw curves
            for (int i = 0; i < curves.Count; i++)
            {
                reportingDataSet.ChartValueNames.AddChartValueNamesRow(i, curves[i].LegendTitle);
            }

            
            for (int i = 0; i < curves.Count; i++)
            {
                CurveWithStats curveWS = curves[i];

                Measurement[] meases = GetReducedMeasurements(curveWS.Measurements);
                for (int j = 0; j <= meases.Length - 1; j++)
                {
                    Measurement m = meases[j];
                    // The local time is stored and also used for the position, so both match the
                    // local min origin.
                    DateTime time= m.Timestamp.ToLocalTime();

                    reportingDataSet.ChartValues.AddChartValuesRow(
                        0,
                        i,
                        time,
                        WhenNumber(time, min, range),
                        "",
                        m.Value); 
                }
            }
        }
    }
}
