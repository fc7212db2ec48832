/*
 * Turns report D data into Crystal Reports dataset rows. It writes one legend row per curve, one
 * chart row per measurement with a scaled value and a period label, and one table row per curve
 * with its unscaled minimum and maximum. The scaling choice sets both the label format and the
 * labels-per-page mode passed to StoreReportOptions. The chart header runs from the earliest curve
 * start to the latest curve end.
 */
using System;
using System.Collections.Generic;

using CrystalDecisions.Shared;
using Siemens.Automation.PMC.Base.Reporting.ReportD;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
   /// <summary>
   /// Fills up a ReportingDataSet with data passed in 'ReportDData' object, ready to be
   /// displayed in Reports/ReportD.rpt Crystal Report
   /// </summary>
   class MeasuredValues_ReportFormatter_CR__ReportD : MeasuredValues_ReportFormatter_CR
   {
      private ReportDData reportDData;

      public MeasuredValues_ReportFormatter_CR__ReportD(MeasuredValuesCR_Configuration reportConfig, ReportDData data)
         : base(reportConfig, data)
      {
         reportDData = data;
      }

      /// <summary>
      /// Maps each of the four ScalingXAxis values to the ScalingX value of the same name; any
      /// other value throws.
      /// </summary>
      private ScalingX ScalingXEnum(ScalingXAxis scalingXDReport)
      {
         switch (scalingXDReport)
         {
            case ScalingXAxis.Daily: return ScalingX.Daily;
            case ScalingXAxis.Weekly: return ScalingX.Weekly;
            case ScalingXAxis.Monthly: return ScalingX.Monthly;
            case ScalingXAxis.Annually: return ScalingX.Annually;
            default:
               {
                  throw new ArgumentOutOfRangeException("Invalid value of ScalingXAxis enum");
               }
         }
      }

      /// <summary>
      /// Builds the x-axis label for one point. Weekly labels format WeekNumber with "#,#00", which
      /// pads to two digits, so week 5 becomes "KW05" and week 12 becomes "KW12".
      /// </summary>
      private string WhenString(DateTime when, ScalingXAxis scalingX)
      {
         switch (scalingX)
         {
            case ScalingXAxis.Daily:
               return when.ToString("dd/MM/yy");
            case ScalingXAxis.Weekly:
               return "KW" + WeekNumber(when).ToString("#,#00");
            case ScalingXAxis.Monthly:
               return when.ToString("MM/yy");
            case ScalingXAxis.Annually:
               return when.ToString("yyyy");
            default:
               throw new ArgumentOutOfRangeException("Invalid value of ScalingXAxis enum");
         }
      }

      /// <summary>
      /// Feed the validated data into the result set to be compatible with the ReportC RPT
      /// </summary>
      protected override void FormatReportData(ReportingDataSet reportingDataSet)
      {
         // ColumnHeaders must hold at least three entries, used as the results, legend and value
         // headings.
         IList<string> header = reportDData.ColumnHeaders;

         // Column headings of the table
         String resultsColumnHeader = header[0];
         String legendColumnHeader = header[1];
         String valueColumnHeader = header[2];

         // Legend in the table values row
         String tableLegendHeader = "";

         // Value of curve scaling, whose unit appears in the table values row
         String tableValueHeader = "";

         ScalingX scalingX = ScalingXEnum(reportDData.Scaling);

         int labelsPerPageMode = Range(scalingX);

         // These start at the opposite extremes so that the first curve sets both bounds; later
         // curves only widen them to the earliest Start and the latest End.
         DateTime now = DateTime.MaxValue;
         DateTime end = DateTime.MinValue;

         IList<Curve> curves = reportDData.Curves;
         // Each name row uses the curve index as its ID, which is the same ID every chart row of
         // that curve carries below, so legend titles and points line up.
         for (int curveNumber = 0; curveNumber < curves.Count; curveNumber++)
            reportingDataSet.ChartValueNames.AddChartValueNamesRow(curveNumber, curves[curveNumber].LegendTitle);

         for (int curveNumber = 0; curveNumber < curves.Count; curveNumber++)
         {
            // These reset for each curve; a curve without measurements keeps these starting values
            // in its table row.
            double min = Double.MaxValue, max = Double.MinValue;
            Curve curve = curves[curveNumber];

            if (now > curve.Start) now = curve.Start;
            if (end < curve.End) end = curve.End;

            // Chart values are multiplied by the unit's RasterDivider, while the table min and max
            // stay unscaled. For example, a value of 2.5 with a divider of 1000 is drawn as 2500,
            // but the table shows 2.5.
            double scalingDividerValue = 1;
            if (curve.Unit != null)
               scalingDividerValue = curve.Unit.BaseUnitSafe.Medium.RasterDivider;

            for (int measurementNumber = 0; measurementNumber < curve.Measurements.Length; measurementNumber++)
            {
               Measurement measurement = curve.Measurements[measurementNumber];

               double val = measurement.Value;
               // The label is built from the local time, so the period shown follows the local
               // date rather than the stored one.
               DateTime when = measurement.Timestamp.ToLocalTime();

               if (min > val) min = val;
               if (max < val) max = val;

               //here we will multiply all data with the scaling divider that is linked with the measurementPoint
               reportingDataSet.ChartValues.AddChartValuesRow(0, curveNumber, when, 0,
                                                              WhenString(when, reportDData.Scaling), val * scalingDividerValue);
            }

            reportingDataSet.TableValues.AddTableValuesRow(curve.LegendTitle,
               FormatNumberWithUnit(min, curve.UnitString),
               FormatNumberWithUnit(max, curve.UnitString),
               "", "");
         }

         // Values with which page numbering is performed
         StoreReportOptions(0, 1, labelsPerPageMode);

         StoreChartHeader(now.ToLocalTime(), end.ToLocalTime());

         // The table header is written once, after all curves; its last two headings stay empty.
         reportingDataSet.TableHeader.AddTableHeaderRow(resultsColumnHeader, legendColumnHeader, valueColumnHeader, tableLegendHeader, tableValueHeader);
      }
   }
}
