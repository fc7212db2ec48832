/*
 * Fills the Crystal Reports data set for ReportB, which compares exactly three curves.
 * FormatReportData first finds the span from the earliest curve start to the latest curve end. It
 * then writes one statistics table row from the report's overall statistics and stores options,
 * chart header, table headers and any day or month labels. Finally it writes one chart point per
 * reduced measurement of each curve. With absolute Y scaling the points carry raw values;
 * otherwise each value is divided by the third curve's value at the same index.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Math;
using Siemens.Automation.PMC.Base.Reporting.ReportB;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportB;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Reporting.ReportA;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
    internal class MeasuredValues_ReportFormatter_CR__ReportB : MeasuredValues_ReportFormatter_CR
    {
        private ReportBData reportBData;

        public MeasuredValues_ReportFormatter_CR__ReportB(MeasuredValuesCR_Configuration reportConfig, ReportBData data)
            : base(reportConfig, data)
        {
            reportBData = data;
        }

        /// <summary>
        /// Maps each of the four ScalingXAxis values to the ScalingX of the same name; any other
        /// value throws ArgumentOutOfRangeException, so FormatReportData fails before writing
        /// anything.
        /// </summary>
        protected ScalingX ScalingXEnum(ScalingXAxis scalingXBReport)
        {
            switch (scalingXBReport)
            {
                case ScalingXAxis.Daily:
                    return ScalingX.Daily;                   
                case ScalingXAxis.Weekly:
                    return ScalingX.Weekly;                    
                case ScalingXAxis.Monthly:
                    return ScalingX.Monthly;
                case ScalingXAxis.Annually:
                    return ScalingX.Annually;
                default:
                    throw new ArgumentOutOfRangeException("Invalid value of ScalingXAxis enum");
            }
        }

        /// <summary>
        /// Draws a horizontal line as series 21, named VALUE_AVG, from two points at avgValue: one
        /// at from with position 0, and one at to whose position WhenNumber computes relative to
        /// from for the given range.
        /// </summary>
        private void StoreAvgValues(DateTime from, DateTime to, int range, double avgValue)
        {
            reportingDataSet.ChartValueNames.AddChartValueNamesRow(21, VALUE_AVG);

            reportingDataSet.ChartValues.AddChartValuesRow(
                                              0,
                                              21,
                                              from,
                                              0,
                                              "",
                                              avgValue);

            reportingDataSet.ChartValues.AddChartValuesRow(
                                          0,
                                          21,
                                          to,
                                          WhenNumber(to, from, range),
                                          "",
                                          avgValue);
        }

        /// <summary>
        /// Compares with an absolute tolerance of 0.001, so 5.0004 and 5.0 count as the same while
        /// 5.002 and 5.0 do not; the tolerance does not scale with the size of the values.
        /// </summary>
        private Boolean AreTheSame(double val1, double val2)
        {
            if (System.Math.Abs(val2 - val1) < 0.001) return true;
            return false;
        }

        protected override void FormatReportData(ReportingDataSet reportingDataSet)
        {
            // Indices 0 to 4 are read unconditionally, so fewer than five column headers throws
            // before any row is written.
            IList<string> headers = reportBData.ColumnHeaders;
            string limitHeader = headers[0];
            string fromHeader = headers[1];
            string toHeader = headers[2];
            string countHeader = headers[3];
            string durationHeader = headers[4];
            ScalingX scalingX = ScalingXEnum(reportBData.ScalingXAxis);
            bool scalingYAbsolute = reportBData.ScalingYAxis == DOM.Tasks.ReportB.ScalingYAxis.Absolute;
            int range = Range(scalingX);
            double mean = reportBData.Mean;

            List<CurveWithStats> curves = reportBData.Curves;
            DateTime min = DateTime.MaxValue;
            DateTime max = DateTime.MinValue;
            // min starts at DateTime.MaxValue and max at DateTime.MinValue so that the first curve
            // sets both; they are converted to local time only after the table and header rows are
            // stored.
            for (int i = 0; i < curves.Count; i++) 
            {
                CurveWithStats curveWS = curves[i];
                if (min > curveWS.Start) min = curveWS.Start;
                if (max < curveWS.End) max = curveWS.End;
            }

            BaseStatisticsValues vals = reportBData.StatisticsValues;

            // A single summary row uses the report-wide statistics rather than one row per curve,
            // with units taken from the first curve, so curves must be non-empty here even though
            // the three-curve check comes later.
            reportingDataSet.TableValues.AddTableValuesRow(
                reportBData.MpName,
                FormatNumberWithUnit(vals.MinValue, curves[0].UnitString),
                FormatNumberWithUnit(vals.MaxValue, curves[0].UnitString),
                FormatNumberWithUnit(vals.MeanValue, curves[0].UnitString),
                FormatNumberWithUnit(reportBData.CalcTotalWork(vals.WorkValue), reportBData.TotalWorkUnitString)
           );

            // The raw WorkValue goes into the options, while the table shows it after
            // CalcTotalWork.
            StoreReportOptions(vals.WorkValue, 1, range);
            StoreChartHeader(reportBData.Start.ToLocalTime(), reportBData.End.ToLocalTime());
            reportingDataSet.TableHeader.AddTableHeaderRow(limitHeader, fromHeader, toHeader, countHeader, durationHeader);

            if (range == 2) StoreDayNames();

            if (range == 4) StoreMonthNames();

            min = min.ToLocalTime();
            max = max.ToLocalTime();

            for (int i = 0; i < curves.Count; i++)
            {               
                reportingDataSet.ChartValueNames.AddChartValueNamesRow(i, curves[i].LegendTitle);
            }
            ///Draw curves
            if (curves.Count != 3) throw new PMCException("Three curves are required for ReportB");
            

            // Only when every curve's mean lies within 0.001 of its minimum and all three means
            // agree does a zero-valued average line span from min to max.
            if (AreTheSame(curves[0].Stats.MeanValue, curves[0].Stats.MinValue) &&
                AreTheSame(curves[1].Stats.MeanValue, curves[1].Stats.MinValue) &&
                AreTheSame(curves[2].Stats.MeanValue, curves[2].Stats.MinValue) &&
                AreTheSame(curves[0].Stats.MeanValue, curves[1].Stats.MeanValue) &&
                AreTheSame(curves[0].Stats.MeanValue, curves[2].Stats.MeanValue))                
            {
                StoreAvgValues(min, max, range, 0);
            }            

            // The third curve is reduced once and reused both as its own points and as the divisor
            // in relative mode, so in that mode it plots as 1 wherever its values are non-zero;
            // for example, a value of 50 against a reference of 200 plots as 0.25.
            Measurement[] measRel = GetReducedMeasurements(curves[2].Measurements);

            for (int i = 0; i < curves.Count; i++)
            {
                CurveWithStats curveWS = curves[i];
                Measurement[] meases = null;
                if (i == 2)
                {
                    meases = measRel;
                }
                else
                {
                    meases = GetReducedMeasurements(curveWS.Measurements);
                }

                // In relative mode each value is divided by the third curve at the same index, so
                // points beyond the length of measRel are not drawn; a zero reference value
                // yields infinity or NaN.
                for (int j = 0; j <= meases.Length - 1 && (scalingYAbsolute || j < measRel.Length); j++)
                {
                    Measurement m = meases[j];

                    // The row keeps the measurement's original timestamp, while the position
                    // number is computed from its local time against the local min.
                    reportingDataSet.ChartValues.AddChartValuesRow(
                        0,
                        i,
                        m.Timestamp,
                        WhenNumber(m.Timestamp.ToLocalTime(), min, range),
                        "",
                        scalingYAbsolute ? m.Value : m.Value / measRel[j].Value
                        );
                }
            }
        }
    }
}
