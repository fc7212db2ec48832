using CrystalDecisions.Shared;
using Siemens.Automation.PMC.Base.Reporting.ReportC;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

using Siemens.Automation.PMC.Base.DOM.Tasks.ReportC;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
   /// <summary>
   /// Fills up a ReportingDataSet with data passed in 'ReportCData' object, ready to be
   /// displayed in Reports/ReportC.rpt Crystal Report
   /// </summary>
   class MeasuredValues_ReportFormatter_CR__ReportC : MeasuredValues_ReportFormatter_CR
   {
       private ReportCData reportCData;

       public MeasuredValues_ReportFormatter_CR__ReportC(MeasuredValuesCR_Configuration reportConfig, ReportCData reportData)
         : base(reportConfig, reportData)
      {
         reportCData = reportData;
      }

       /// <summary>
       /// Puts passes data in to ReportingDataSet in a way that is suitable to Crystal
       /// Report engine.
       /// </summary>
       protected override void FormatReportData(ReportingDataSet reportingDataSet)
       {
           // Values with which page numbering is performed
           StoreChartHeader(reportCData.StartDate.ToLocalTime(), reportCData.EndDate.ToLocalTime());
           // The total work is handed to the report options for display.
           StoreReportOptions(reportCData.TotalWork);

           Point2D[] points = reportCData.Curve.Points;
           // Bounds are read from the array, so this also works for arrays whose lower bound is
           // not 0.
           for (int i = points.GetLowerBound(0); i <= points.GetUpperBound(0); i++)
           {
               // Curve for the report with statistic tendency line
               reportingDataSet.ReportXYChartValues.AddReportXYChartValuesRow(0, points[i].X, points[i].Y);
           }
       }
   }
}
