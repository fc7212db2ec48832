/*
 * Holds the data for ReportB. Header, footer and chart settings are passed on to BaseReportData.
 * Curves, statistics, mean, axis scaling, time range, mpName and unit are kept here and exposed
 * through read-only properties. CalcTotalWork and TotalWorkUnitString both derive from the unit's
 * WorkBaseUnitSafe, giving a converted work figure and the label to print beside it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Reporting.Common;

using CurveData = Siemens.Automation.PMC.Base.Reporting.Datatypes.CurveWithStats;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Math;

namespace Siemens.Automation.PMC.Base.Reporting.ReportB
{
   /// <summary>
   /// Data entity for ReportB
   /// </summary>
   public class ReportBData : BaseReportData
   {
      /// <summary>
      /// Every field is assigned only in the constructor and has no setter, so no field is
      /// reassigned after construction.
      /// </summary>
      private BaseStatisticsValues stats;
      private DateTime start;
      private DateTime end;
      private bool statistics;
      private double mean;
      private DOM.Tasks.ReportB.ScalingYAxis scalingYAxis;
      private DOM.Tasks.ReportB.ScalingXAxis scalingXAxis;
      private string mpName;
      private Unit unit;

      /// <summary>
      /// Base receives inDoPrintTable and inDoPrintTotalWork before inReportDate, an order
      /// different from this constructor's parameter list; the remaining arguments are kept in this
      /// class's fields.
      /// </summary>
      public ReportBData(String inTitle, String inHeaderTitle,
          String inHeaderText, Image inHeaderLogo,
          String inFooterString1, String inFooterString2,
          bool inDoPrintPageNumbers, bool inDoPrintDate,
          DateTime inReportDate, bool inDoPrintTable, bool inDoPrintTotalWork,
            String inReportFooter,
          String inChartTitle, String inChartYDataTitle,
          String inChartXDataTitle, String inTotalWorkLabel,
          String inFormatNumber, String inFormatDate,
          List<CurveData> inCurves,
          double inMean,
          BaseStatisticsValues inStats,
          bool inStatistics,
          DOM.Tasks.ReportB.ScalingYAxis inScaleY,
          DOM.Tasks.ReportB.ScalingXAxis inScaleX,
          DateTime start, DateTime end,
          string mpName,
          IList<string> columnHeaders,
          Unit unit
          )
          : base(inTitle, inHeaderTitle, inHeaderText, inHeaderLogo,
                 inFooterString1, inFooterString2, inDoPrintPageNumbers,
                 inDoPrintDate, inDoPrintTable, inDoPrintTotalWork, inReportDate,
                 inReportFooter,
                 inChartTitle, inChartYDataTitle,
                 inChartXDataTitle, inTotalWorkLabel,
                 inFormatNumber, inFormatDate, columnHeaders)
      {
         statistics = inStatistics;
         // The caller's list is stored, not copied, and it replaces the empty list from the field
         // initializer; a null argument leaves Curves null.
         curves = inCurves;
         stats = inStats;
         scalingYAxis = inScaleY;
         scalingXAxis = inScaleX;
         mean = inMean;
         // Start and end are stored as given; nothing checks that start precedes end.
         this.start = start;
         this.end = end;
         this.mpName = mpName;
         this.unit = unit;
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public DateTime Start
      {
         get { return start; }
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public DateTime End
      {
         get { return end; }
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public List<CurveData> Curves
      {
         // Returns the stored list itself, so edits made by a caller change this report's curves.
         get { return curves; }
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public Boolean Statistics
      {
         get { return statistics; }
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public double Mean
      {
         get { return mean; }
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public DOM.Tasks.ReportB.ScalingYAxis ScalingYAxis
      {
         get { return scalingYAxis; }
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public DOM.Tasks.ReportB.ScalingXAxis ScalingXAxis
      {
         get { return scalingXAxis; }
      }

      /// <summary>
      /// Report data object
      /// </summary>
      public BaseStatisticsValues StatisticsValues
      {
         get { return stats; }
      }

      private List<CurveData> curves = new List<CurveData>();

      public string MpName
      {
          get { return mpName; }
      }

      /// <summary>
      /// Returns 0.0 when the unit or its WorkBaseUnitSafe is null, so a missing unit and zero work
      /// look the same. Otherwise workValue is multiplied by TimeConstants.SecondsPerHour, and
      /// Convert on the work base unit turns that product from this.unit.
      /// </summary>
      public double CalcTotalWork(double workValue)
      {
         //We get the value in seconds and we need to present it in hours 
          if (this.unit != null && this.unit.WorkBaseUnitSafe != null)
              return this.unit.WorkBaseUnitSafe.Convert(this.unit, workValue * TimeConstants.SecondsPerHour);
          else
              return 0.0;
      }

      /// <summary>
      /// Gives the Designation of the same work base unit that CalcTotalWork converts with, so it
      /// labels that result.
      /// </summary>
      public string TotalWorkUnitString
      {
          get
          {
              // Empty string when no work unit is available, matching CalcTotalWork returning 0.
              if (this.unit != null && this.unit.WorkBaseUnitSafe != null)
                  return this.unit.WorkBaseUnitSafe.Designation;
              else
                  return "";
          }
      }
   }
}
