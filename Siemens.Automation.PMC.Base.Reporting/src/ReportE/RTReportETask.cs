/*
 * Builds and exports a capacity report for one due time. Execute asks Create for the report data,
 * hands it to a formatter, exports the result and, when configured, starts an external program
 * with the report file name. Create reads archived median measurements for the configured points
 * and may convert them to a common capacity unit. It builds a main line chart, lays the values
 * onto a fixed raster of time slots, and cuts a sub-chart for each run of slots whose summed value
 * exceeds the mean capacity. The fields targetUnit, unitString and footerMsg are set during Create
 * and read by the helpers and the final report data.
 */
#region Using

using System;
using System.Threading;
using System.Collections.Generic;

using CrystalDecisions.CrystalReports.Engine;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportE;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Reporting.CrystalReports;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.ReportA;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Reporting.ReportB;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Math.Statistics;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;
using Siemens.Automation.PMC.Base.Resources;

#endregion

namespace Siemens.Automation.PMC.Base.Reporting.ReportE
{
    public class RTReportETask : RuntimeTask
    {
        private IMeasurementsArchive archive;
        private ReportETask config;
        private IMeasuringPointRTDataSupplier RTDataSupplier;

        /// <summary>
        /// Stays null unless Create finds a common unit that matches the configured capacity unit.
        /// While it is null, values stay in each point's own unit.
        /// </summary>
        private CapacityUnit targetUnit;
        /// <summary>
        /// Set by Create to a warning when raster slots lacked data, otherwise left empty. It is
        /// passed as the report's footer message.
        /// </summary>
        private string footerMsg = "";
        private string unitString = ""; //To be shown on graph

        /// <summary>
        /// Initializes a new instance of the <see cref="RTReportETask"/> class.
        /// </summary>
        /// <param name="inConfig">The in config.</param>
        /// <param name="dt">The dt.</param>
        /// <param name="inArchive">The in archive.</param>
        public RTReportETask(ReportETask inConfig,
            DueTask dt,
            IMeasurementsArchive inArchive,
            IMeasuringPointRTDataSupplier RTDataSupplier)
            : base(dt)
        {
            this.config = inConfig;
            this.archive = inArchive;
            this.RTDataSupplier = RTDataSupplier;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {
            // Declared outside the try block so the catch block can dispose a formatter that was
            // created before the failure.
            IReportFormatter f = null;
            try
            {
                // The current thread's culture is stored on the configuration before the report
                // data is created and formatted.
                this.config.ActualCultureInfo = Thread.CurrentThread.CurrentCulture;
                f = FormatterFactory.CreateReportEFormatter(this.Create());

                f.DoFormat();
                f.Export(ReportExportOptions.CreateOptions(this.config, this.dueAt.ToLocalTime()));
                f.DisposeReport();
            }
            catch (Exception e)
            {
                // A failure is logged, the formatter is disposed if one exists, and the exception
                // is rethrown. Because of this, the external program below only starts after a
                // successful export.
                logger.Error("Problem executing a report: " + e.ToString());
                logger.Debug(e);
                if (f != null)
                {
                    f.DisposeReport();
                }

                throw;
            }

            // A null or empty path skips the launch. Otherwise the program gets the report file
            // name derived from the output path and the due time.
            if (this.config.ExecPath != null && this.config.ExecPath.Length > 0)
                RTDataExportATask.StartProcessWithParameter(this.config.ExecPath,
                    RTReportATask.GetReportFileName(this.config.OutputFilePath, this.dueAt));

            logger.Info("Executing task with name: " + this.config.ToString() + " successful.");
        }

        /// <summary>
        /// Returns a new array of the same length and order. With no target unit the values are
        /// copied unchanged; otherwise each value is converted from the point's unit to the target
        /// unit. Source ID, timestamp and quality are carried over in both cases.
        /// </summary>
        private Measurement[] ConvertMeasurements(MedianMeasurement[] measureFrom, Unit unitFrom)
        {
            Measurement[] resultMeasurements = new Measurement[measureFrom.Length];

            for (int i = 0; i < measureFrom.Length; i++)
                if (targetUnit == null)
                    resultMeasurements[i] =
                        new Measurement(measureFrom[i].SourceID, measureFrom[i].Timestamp, measureFrom[i].Quality,
                            measureFrom[i].Value);
                else
                    resultMeasurements[i] =
                        new Measurement(measureFrom[i].SourceID, measureFrom[i].Timestamp, measureFrom[i].Quality,
                            targetUnit.Convert(unitFrom, measureFrom[i].Value));

            return resultMeasurements;
        }

        /// <summary>
        /// The result holds only points present in both dictionaries. A configured point without
        /// archived measurements gets no entry here, which later makes it fill every raster slot
        /// with a zero placeholder.
        /// </summary>
        private IDictionary<int, Siemens.Automation.PMC.Base.Datatypes.RuntimeData.Measurement[]> ConvertToTargetUnit(
            IDictionary<int, MeasuringPointBase> mps,
            IDictionary<int, MedianMeasurement[]> measurements,
            CapacityUnit unitTo)
        {
            IDictionary<int, Measurement[]> convertedMeasurements =
                new Dictionary<int, Siemens.Automation.PMC.Base.Datatypes.RuntimeData.Measurement[]>(
                    measurements.Count);

            MedianMeasurement[] meas;
            Measurement[] convertedMeas;

            foreach (KeyValuePair<int, MeasuringPointBase> mpKvp in mps)
                if (measurements.ContainsKey(mpKvp.Key))
                {
                    meas = measurements[mpKvp.Key];
                    convertedMeas = ConvertMeasurements(meas, mpKvp.Value.Unit.MeasurementsUnit);

                    convertedMeasurements.Add(mpKvp.Key, convertedMeas);
                }

            return convertedMeasurements;
        }

        /// <summary>
        /// Builds one line per point from a run of slots. The idx-th entry of each slot belongs to
        /// the idx-th point, because Create fills each slot list in the same pts order. Curve start
        /// and end come from the first and last slot of the run, and the diagram range comes from
        /// the first curve, so neither pts nor subMeas may be empty. Titles count from one, so
        /// index 0 becomes "#1".
        /// </summary>
        private Reporting.Datatypes.CurveDiagramData GenerateSubDiagram(IDictionary<int, MeasuringPointBase> pts,
            Dictionary<DateTime, List<Measurement>> subMeas,
            int subDiagramIndex)
        {
            List<CurveWithStats> curves = new List<CurveWithStats>();

            int idx = 0;

            MeasuringPointBase mp;
            Measurement[] meas;
            int tmpIdx;

            foreach (KeyValuePair<int, MeasuringPointBase> kvp in pts)
            {
                mp = kvp.Value;

                meas = new Measurement[subMeas.Count];
                tmpIdx = 0;

                foreach (KeyValuePair<DateTime, List<Measurement>> tmpKvp in subMeas)
                {
                    meas[tmpIdx] = tmpKvp.Value[idx];
                    tmpIdx++;
                }

                curves.Add(new CurveWithStats(mp.Name + " [" + GetActualMpUnitString(mp) + "]",
                    meas,
                    GetActualMpUnit(mp),
                    mp.ID,
                    meas[0].Timestamp,
                    meas[meas.Length - 1].Timestamp,
                    BaseStatistics.CalcStatistics(meas, mp.Medium.RasterDivider)));
                idx++;
            }

            return new Reporting.Datatypes.CurveDiagramData(
                Siemens.Automation.PMC.Base.Reporting.Datatypes.CurveDiagramData.DiagramType.SimpleLine,
                curves,
                curves[0].Start,
                curves[0].End,
                this.config.MeanCapacity,
                this.config.MeanCapacity,
                config.SubChartTitle + " #" + (subDiagramIndex + 1),
                config.SubChartXDataTitle,
                unitString == "" ? "" : "[" + unitString + "]");
        }

        private string GetActualMpUnitString(MeasuringPointBase mp)
        {
            return GetActualMpUnit(mp).Designation;
        }

        /// <summary>
        /// Every curve label and unit goes through this method: the common target unit when one was
        /// chosen, otherwise the point's own measurement unit.
        /// </summary>
        private Unit GetActualMpUnit(MeasuringPointBase mp)
        {
            if (targetUnit == null) //If no common unit available, use mpUnit
                return mp.Unit.MeasurementsUnit;
            else
                return targetUnit;
        }

        /// <summary>
        /// Creates the report data.
        /// </summary>
        /// <returns></returns>
        private ReportEData Create()
        {
            DateTime pointInTime = this.dueAt;

            DateTime from, to;
            // The time frame is resolved around the local due time, then converted to UTC for the
            // archive query and the chart range.
            TimeFrameInfo.GetTimespan(pointInTime.ToLocalTime(),
                this.config.TimeFrame,
                out from,
                out to);

            DateTime timeFrom = from.ToUniversalTime();
            DateTime timeTo = to.ToUniversalTime();

            IDictionary<int, MedianMeasurement[]> measurements = RTReportATask.GetAllMeasurements(timeFrom,
                timeTo,
                config,
                archive,
                RTDataSupplier);

            IDictionary<int, MeasuringPointBase> pts = RTReportATask.CreateDictWithAllIDsAsKeys(config);

            //If common unit is available, convert measurements.
            if (this.config.CapacityUnit != null)
            {
                // Conversion applies only when the configuration names a capacity unit and the
                // points share a common unit with the same base unit. Otherwise targetUnit stays
                // null and unitString stays empty, so the y-axis unit label is empty.
                CapacityUnit commonUnit = RTReportATask.GetMpCommonUnit(pts);
                if (commonUnit != null &&
                    commonUnit.BaseUnitSafe.PMCEquals(this.config.CapacityUnit.BaseUnitSafe))
                {
                    targetUnit = this.config.CapacityUnit;
                    unitString = targetUnit.Designation;
                }
            }

            IDictionary<int, Measurement[]> convertedMeasurements =
                ConvertToTargetUnit(pts, measurements, this.config.CapacityUnit);

            List<CurveWithStats> mainSeries = new List<CurveWithStats>();
            // Adds one main curve per point that has measurements. Each curve spans the whole UTC
            // time frame and gets statistics computed from its converted values.
            foreach (KeyValuePair<int, Measurement[]> mp in convertedMeasurements)
            {
                MeasuringPointBase tmpPt = pts[mp.Key];
                mainSeries.Add(new CurveWithStats(
                    tmpPt.Name + " [" + GetActualMpUnitString(tmpPt) + "]",
                    mp.Value,
                    GetActualMpUnit(tmpPt),
                    tmpPt.ID,
                    timeFrom,
                    timeTo,
                    BaseStatistics.CalcStatistics(mp.Value, tmpPt.Medium.RasterDivider)));
            }

            // The mean capacity is passed twice, as both reference values of the main chart.
            CurveDiagramData chartData = new CurveDiagramData(
                Siemens.Automation.PMC.Base.Reporting.Datatypes.CurveDiagramData.DiagramType.SimpleLine,
                mainSeries,
                timeFrom,
                timeTo,
                this.config.MeanCapacity,
                this.config.MeanCapacity,
                this.config.MainChartTitle,
                this.config.MainChartXDataTitle,
                unitString == "" ? "" : "[" + unitString + "]");

            //Find single values which are above the mean capacity
            long rasterTicks = 15;
            // If the point list is empty, the default of 15 stays. The value is multiplied by
            // TicksPerMinute below, so 15 gives a step of 9,000,000,000 ticks.
            if (this.config.MPList.Count > 0)
            {
                //All MPs in list shares the same raster value (since same aggregation).
                rasterTicks = this.config.MPList[0].Medium.RasterValue;
            }

            IList<long> allTicksInPeriod =
                DateTimeHelpers.FindAllPointsInTime(timeFrom.Ticks, timeFrom.Ticks, timeTo.Ticks,
                    TimeSpan.TicksPerMinute*rasterTicks);

            Dictionary<DateTime, List<Measurement>> measByTime =
                new Dictionary<DateTime, List<Measurement>>(allTicksInPeriod.Count);

            // Holds, per point, the index where the scan of that point's array resumes. This way
            // each array is walked forward once across all slots instead of from the start for
            // every slot.
            Dictionary<int, int> mpIdxsNext = new Dictionary<int, int>();
            foreach (KeyValuePair<int, MeasuringPointBase> mp in pts)
                mpIdxsNext.Add(mp.Key, 0);

            int notFoundItemsCnt = 0;

            int i;
            Measurement[] kvpMeasurements;

            long tick;
            List<Measurement> newItem;
            int tmpArrIdx;
            bool foundOne;

            for (i = 0; i < allTicksInPeriod.Count; i++)
            {
                tick = allTicksInPeriod[i];
                newItem = new List<Measurement>();

                measByTime.Add(new DateTime(tick), newItem);

                // Every configured point gets an entry per slot, in the order of pts; a point
                // without archived data gets a zero in every slot.
                foreach (KeyValuePair<int, MeasuringPointBase> kvp in pts)
                {
                    // A point with no converted measurements scans an empty array, so it always
                    // takes the not-found branch below.
                    if (!convertedMeasurements.TryGetValue(kvp.Key, out kvpMeasurements))
                        kvpMeasurements = new Measurement[0];

                    foundOne = false;

                    // The scan stops at the first timestamp equal to the slot, which is consumed
                    // so the next search starts after it, or at the first timestamp beyond the
                    // slot. The early break relies on each array being in ascending timestamp
                    // order. Values whose timestamps fall between slots are passed over.
                    for (tmpArrIdx = mpIdxsNext[kvp.Key]; tmpArrIdx < kvpMeasurements.Length; tmpArrIdx++)
                    {
                        DateTime thisDt = kvpMeasurements[tmpArrIdx].Timestamp;

                        if (thisDt.Ticks == tick)
                        {
                            newItem.Add(kvpMeasurements[tmpArrIdx]);

                            foundOne = true;
                            mpIdxsNext[kvp.Key] = tmpArrIdx + 1;

                            break;
                        }

                        if (kvpMeasurements[tmpArrIdx].Timestamp.Ticks > tick)
                            break;
                    }

                    //Was new dataset added ?
                    if (!foundOne)
                    {
                        // Counts point-slot pairs, not slots. With 96 slots and one point lacking
                        // all data, the count is 96. The placeholder value is zero, with the
                        // quality of that point's first measurement, or Invalid if it has none.
                        notFoundItemsCnt++;

                        newItem.Add(new Measurement(kvp.Key,
                            new DateTime(tick),
                            kvpMeasurements.Length > 0 ? kvpMeasurements[0].Quality : Siemens.Automation.PMC.Base.Datatypes.Enums.QualityEnum.Invalid,
                            0));
                    }
                }
            }

            if (notFoundItemsCnt > 0)
            {
                // The same count goes into the report footer and the warning log.
                footerMsg = "Report is incomplete: " + notFoundItemsCnt + " samples is missing";
                logger.Warn("Values for timeslots not found for " + notFoundItemsCnt);
            }

            //Loop those dictionaries
            Dictionary<DateTime, double> sumByTime =
                new Dictionary<DateTime, double>(allTicksInPeriod.Count);

            double currVal;
            foreach (KeyValuePair<DateTime, List<Measurement>> kvp in measByTime)
            {
                // A slot is summed only when it holds one entry per configured point.
                if (kvp.Value.Count == pts.Count)
                {
                    currVal = 0;

                    foreach (Measurement m in kvp.Value)
                        currVal += m.Value;

                    sumByTime.Add(kvp.Key, currVal);
                }
            }

            //Pick all values above mean in sumByTime, join values before and after
            DateTime[] allDates = new DateTime[sumByTime.Keys.Count];
            // allDates keeps the key order of sumByTime, and dateIdxs maps each date back to its
            // position, so the slot just before a run can be found.
            sumByTime.Keys.CopyTo(allDates, 0);

            Dictionary<DateTime, int> dateIdxs = new Dictionary<DateTime, int>();
            for (i = 0; i < allDates.Length; i++)
                dateIdxs.Add(allDates[i], i);

            double meanCapacity = this.config.MeanCapacity;
            List<CurveDiagramData> subCharts = new List<CurveDiagramData>();

            bool isInTimeFrame = false;
            int subDiagramIndex = 0;
            Dictionary<DateTime, List<Measurement>> currSubDiagram = new Dictionary<DateTime, List<Measurement>>();
            // Each run of above-mean slots becomes one sub-chart, framed by the slot before it and
            // the first slot after it. With a mean capacity of 100 and slot sums 80, 120, 130, 90,
            // 70, the run gives one sub-chart of 80, 120, 130, 90; 70 is ignored.
            foreach (KeyValuePair<DateTime, double> kvp in sumByTime)
            {
                if (kvp.Value > meanCapacity)
                {
                    if (!isInTimeFrame)
                    {
                        int idx = dateIdxs[kvp.Key];
                        // A run that starts at the first slot has no earlier slot to add.
                        if (idx > 0)
                        {
                            DateTime dt = allDates[idx - 1];
                            currSubDiagram.Add(dt, measByTime[dt]);
                        }
                    }

                    isInTimeFrame = true;
                    currSubDiagram.Add(kvp.Key, measByTime[kvp.Key]);
                }
                else
                {
                    if (isInTimeFrame)
                    {
                        currSubDiagram.Add(kvp.Key, measByTime[kvp.Key]);

                        subCharts.Add(GenerateSubDiagram(pts, currSubDiagram, subDiagramIndex++));
                        isInTimeFrame = false;
                        // Clearing does not affect the chart just built, because
                        // GenerateSubDiagram copied the slot entries into new arrays.
                        currSubDiagram.Clear();
                    }
                }
            }

            //If showing while lastvalue is not below meanLine,...
            if (isInTimeFrame)
            {
                subCharts.Add(GenerateSubDiagram(pts, currSubDiagram, subDiagramIndex++));
            }

            // The three period labels come from the dictionary: time, work week and class.
            List<string> periodStrings = new List<string>();
            periodStrings.Add(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.time]);
            periodStrings.Add(RTReportATask.GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.WORKWEEK], null));
            periodStrings.Add(RTReportATask.GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.CLASS], null));

            // Assembles the report with the legend on, number format "#,##0" and the date format
            // shown. The footer message carries the incomplete-data warning when one was set.
            return new ReportEData(
                this.config.Title,
                this.config.PrintablePageSettings.HeaderTitle,
                this.config.PrintablePageSettings.HeaderSmallText,
                this.config.PrintablePageSettings.HeaderLogo,
                this.config.PrintablePageSettings.FooterTextLeft,
                this.config.PrintablePageSettings.FooterTextRight,
                this.config.PrintablePageSettings.DoPrintPageNumbers,
                this.config.PrintablePageSettings.DoPrintDate,
                this.dueAt,
                config.DoStatistics /*stats*/,
                true /* legend */,
                footerMsg,
                this.config.ChartTitle,
                this.config.ChartYDataTitle,
                this.config.ChartXDataTitle,
                RTReportATask.GetTotalWorkString(DOMDictionary.GetDictionary().Words[Resources.DOMDictionaryEnum.TOTAL], null),
                "#,##0",
                "dd/MM/yy HH:mm:ss",
                this.config.MeanCapacity,
                chartData,
                subCharts,
                periodStrings);
        }
    }
}
