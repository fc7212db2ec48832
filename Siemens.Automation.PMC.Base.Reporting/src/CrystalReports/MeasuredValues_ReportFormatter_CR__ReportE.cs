/*
 * Turns report E data into Crystal Reports rows for one main chart (chart 0) and a series of
 * subcharts (charts 1 onward). The main diagram is normalized first. Then come headers, five
 * evenly spaced axis labels, legend names with fixed negative and high IDs, a horizontal limit
 * line and a zero line. Curve points of both kinds go through GetReducedMeasurements and are fed
 * in descending curve order, and each subchart also gets bound points from its time range and Y
 * limits. A table finally lists each main curve's minimum and maximum.
 */
using System;
using System.Collections.Generic;

using CrystalDecisions.Shared;

using Siemens.Automation.PMC.Base.Reporting.ReportE;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
   /// <summary>
   /// Fills up a ReportingDataSet with data passed in 'ReportEData' object, ready to be
   /// displayed in a Crystal Report
   /// </summary>
   class MeasuredValues_ReportFormatter_CR__ReportE : MeasuredValues_ReportFormatter_CR
   {
      private ReportEData reportEData;

      public MeasuredValues_ReportFormatter_CR__ReportE(MeasuredValuesCR_Configuration reportConfig, ReportEData reportData)
         : base(reportConfig, reportData)
      {
         reportEData = reportData;
      }

      /// <summary>
      /// Puts passes data in to ReportingDataSet in a way that is suitable to Crystal
      /// Report engine.
      /// </summary>
      protected override void FormatReportData(ReportingDataSet reportingDataSet)
      {
         //calculate velocity for diagram
         reportEData.MainDiagram.NormalizeCurves();

         // ColumnHeaders must hold at least three entries, because indexes 0 to 2 are read
         // directly.
         IList<string> header = reportEData.ColumnHeaders;
         String resultsTableHeader = header[0];
         String maxColumnHeader = header[1];
         String minColumnHeader = header[2];

         //these headers are not used in anything, but are left for compatibility sake with Reports/MeasuredValues.rpt
         String tableLegendHeader = "";
         String tableValueHeader = "";

         CurveDiagramData mainDiagram = reportEData.MainDiagram;
         IList<CurveDiagramData> subDiagram = reportEData.SubDiagrams;

         // Values with which page numbering is performed
         StoreReportOptions(0, subDiagram.Count, 0);

         // Chart header 0 describes the main chart; the subcharts take IDs 1 upward in the loop
         // below, matching the first argument of their ChartValues rows.
         StoreChartHeader(0, mainDiagram.ChartTitle, mainDiagram.YAxisLegend, mainDiagram.XAxisLegend, mainDiagram.XMin.ToLocalTime(), mainDiagram.XMax.ToLocalTime());

         // building up dynamic chart axis labels
         DateTime realMin = mainDiagram.RealXMin;
         // Five label times split the real range into quarters. For example, a range from 00:00 to
         // 04:00 gives labels at 00:00, 01:00, 02:00, 03:00 and 04:00, each converted to local
         // time and split into a date string and a time string.
         DateTime realMax = mainDiagram.RealXMax;
         // Halving the tick difference uses integer division, so an odd difference puts the
         // midpoint one tick before its exact value.
         DateTime realMed = realMin.AddTicks((realMax.Ticks - realMin.Ticks) / 2);
         DateTime realMedMin = realMin.AddTicks((realMed.Ticks - realMin.Ticks) / 2);
         DateTime realMedMax = realMed.AddTicks((realMax.Ticks - realMed.Ticks) / 2);
         reportingDataSet.ChartDateTime.AddChartDateTimeRow(
            realMin.ToLocalTime().ToString("dd/MM/yy"), realMin.ToLocalTime().ToString("HH:mm:ss"),
            realMedMin.ToLocalTime().ToString("dd/MM/yy"), realMedMin.ToLocalTime().ToString("HH:mm:ss"),
            realMed.ToLocalTime().ToString("dd/MM/yy"), realMed.ToLocalTime().ToString("HH:mm:ss"),
            realMedMax.ToLocalTime().ToString("dd/MM/yy"), realMedMax.ToLocalTime().ToString("HH:mm:ss"),
            realMax.ToLocalTime().ToString("dd/MM/yy"), realMax.ToLocalTime().ToString("HH:mm:ss"));


         // Name table
         for (int i = 0; i < subDiagram.Count; i++)
         {
            CurveDiagramData curveData = subDiagram[i];
            StoreChartHeader(i + 1, curveData.ChartTitle, curveData.YAxisLegend, curveData.XAxisLegend, curveData.XMin.ToLocalTime(), curveData.XMax.ToLocalTime());
         }

         // ID -3 carries the limit line, -2 and -1 the dummy minimum and maximum names, 0 upward
         // the main curves, and 201 and 202 the subchart maximum and minimum bounds.
         int limitID = -3;
         reportingDataSet.ChartValueNames.AddChartValueNamesRow(limitID, VALUE_LIMIT);
         //we need some constant sized dummy ValueNames, so that diagram legend
         //after clicking on refresh button won't get bigger and smaller
         reportingDataSet.ChartValueNames.AddChartValueNamesRow(-2, DUMMY_MIN_VALUE);
         reportingDataSet.ChartValueNames.AddChartValueNamesRow(-1, DUMMY_MAX_VALUE);

         // Names are added from the last curve to the first, the same order in which the main
         // chart's points are fed below.
         for (int curveNumber = (mainDiagram.Curves.Count - 1); curveNumber >= 0; curveNumber--)
            reportingDataSet.ChartValueNames.AddChartValueNamesRow(curveNumber, mainDiagram.Curves[curveNumber].LegendTitle);



         reportingDataSet.ChartValueNames.AddChartValueNamesRow(201, DUMMY_MAX_VALUE);
         reportingDataSet.ChartValueNames.AddChartValueNamesRow(202, DUMMY_MIN_VALUE);


         // Feed limit (main chart)
         double limitValue = reportEData.LimitValue;
         // Two points at the real start and end with the same value draw a horizontal limit line
         // across the whole main chart.
         reportingDataSet.ChartValues.AddChartValuesRow(0, limitID, mainDiagram.RealXMin.ToLocalTime(), 0, "", limitValue);
         reportingDataSet.ChartValues.AddChartValuesRow(0, limitID, mainDiagram.RealXMax.ToLocalTime(), 0, "", limitValue);

         // Feed marker lines (main chart)
         reportingDataSet.ChartValues.AddChartValuesRow(0, -2, mainDiagram.RealXMin.ToLocalTime(), 0, "", 0);
         // The -2 series spans the same range at value zero, giving the main chart a point at each
         // end.
         reportingDataSet.ChartValues.AddChartValuesRow(0, -2, mainDiagram.RealXMax.ToLocalTime(), 0, "", 0);


         /* Preprocess - compress main curves data where possible */
         Measurement[][] mainChartMeasuredValuesPreprocessed = new Measurement[reportEData.MainDiagram.Curves.Count][];
         // The reduced arrays are built in forward order and stored by curve number, so the
         // reverse-order feed below still picks each curve's own data.
         for (int curveNumber = 0; curveNumber < reportEData.MainDiagram.Curves.Count; curveNumber++)
            mainChartMeasuredValuesPreprocessed[curveNumber] = GetReducedMeasurements(reportEData.MainDiagram.Curves[curveNumber].Measurements);

         // Feed points for the main chart
         for (int curveNumber = (mainDiagram.Curves.Count - 1); curveNumber >= 0; curveNumber--)
         {
            Measurement[] mainChartMeasuredValuesReduced = mainChartMeasuredValuesPreprocessed[curveNumber];

            for (int measurementNumber = 0; measurementNumber < mainChartMeasuredValuesReduced.Length; measurementNumber++)
            {
               Measurement measurement = mainChartMeasuredValuesReduced[measurementNumber];

               double mainChartValue = measurement.Value;

               // Every main curve takes its timestamps from its own reduced measurements.
               reportingDataSet.ChartValues.AddChartValuesRow(0, curveNumber, measurement.Timestamp.ToLocalTime(), 0, "", mainChartValue);
            }
         }

         // Feed points for the subcharts
         for (int i = 0; i < subDiagram.Count; i++)
         {
            CurveDiagramData curveData = subDiagram[i];
            IList<CurveWithStats> curves = curveData.Curves;
            // These bounds start at the diagram's XMin and XMax and only widen to cover every
            // measurement timestamp, so they never fall inside that range.
            DateTime min = curveData.XMin;
            DateTime max = curveData.XMax;

            for (int curveNumber = 0; curveNumber < curves.Count; curveNumber++)
            {
               Curve curve = curves[curveNumber];
               foreach (Measurement measurement in curve.Measurements)
               {
                  if (min > measurement.Timestamp) min = measurement.Timestamp;
                  if (max < measurement.Timestamp) max = measurement.Timestamp;
               }
            }

            // Only the first curve's statistics go into the bound rows; with no curves, both
            // values stay zero.
            double subChartMinVal = 0, subChartMaxVal = 0;
            if (curves.Count > 0)
            {
               subChartMinVal = curves[0].Stats.MinValue;
               subChartMaxVal = curves[0].Stats.MaxValue;
            }

            // Each subchart gets points for IDs 202 and 201 at both ends of its time range. They
            // carry YMin and YMax as the values, and the first curve's minimum and maximum in the
            // fourth column.
            reportingDataSet.ChartValues.AddChartValuesRow(1 + i, 202, min.ToLocalTime(), subChartMinVal, "", curveData.YMin);
            reportingDataSet.ChartValues.AddChartValuesRow(1 + i, 201, min.ToLocalTime(), subChartMaxVal, "", curveData.YMax);

            reportingDataSet.ChartValues.AddChartValuesRow(1 + i, 202, max.ToLocalTime(), subChartMinVal, "", curveData.YMin);
            reportingDataSet.ChartValues.AddChartValuesRow(1 + i, 201, max.ToLocalTime(), subChartMaxVal, "", curveData.YMax);

            for (int curveNumber = (curves.Count - 1); curveNumber >= 0; curveNumber--)
            {
               Curve curve = curves[curveNumber];

               // Unlike the main chart, subchart curves are reduced here, one at a time, just
               // before their points are written.
               Measurement[] measurements = GetReducedMeasurements(curve.Measurements);

               for (int measurementNumber = 0; measurementNumber <= (measurements.Length - 1); measurementNumber++)
                  reportingDataSet.ChartValues.AddChartValuesRow(
                     1 + i, curveNumber,
                     measurements[measurementNumber].Timestamp.ToLocalTime(),
                     0, "",
                     measurements[measurementNumber].Value);
            }
         }

         // Feed table with min/max values          
         reportingDataSet.TableHeader.AddTableHeaderRow(resultsTableHeader, maxColumnHeader, minColumnHeader, tableLegendHeader, tableValueHeader);

         // Table rows follow forward curve order, showing each main curve's statistics minimum and
         // maximum, formatted with its unit string.
         for (int curveNumber = 0; curveNumber < mainDiagram.Curves.Count; curveNumber++)
            reportingDataSet.TableValues.AddTableValuesRow(
               mainDiagram.Curves[curveNumber].LegendTitle,
               FormatNumberWithUnit(mainDiagram.Curves[curveNumber].Stats.MinValue, mainDiagram.Curves[curveNumber].UnitString),
               FormatNumberWithUnit(mainDiagram.Curves[curveNumber].Stats.MaxValue, mainDiagram.Curves[curveNumber].UnitString),
               "", "");
      }
   }
}
