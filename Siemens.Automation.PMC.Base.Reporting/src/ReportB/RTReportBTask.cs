/*
 * Builds and exports an overlay report for one measuring point: readings from a configured time
 * frame are folded onto a single year, month, week or day, so readings at the same position in
 * each period land together. Execute calls Create, which fetches the readings, picks the first
 * measuring point and passes its readings to CalcDeviations. CalcDeviations lays out a grid of
 * raster-spaced times with CreateDateTimes and puts each reading into the grid slot that IsMatch
 * accepts. It then turns each filled slot into min, max and mean points. The resulting curves and
 * statistics go into a ReportBData that a formatter renders and exports, and the footerMsg field
 * carries a note from Create and CalcDeviations into that data.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportB;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Reporting.ReportA;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Math.Statistics;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.Math;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using log4net;


namespace Siemens.Automation.PMC.Base.Reporting.ReportB
{
    /// <summary>
    /// Contains all data to do a single report of task B.
    /// </summary>
    public class RTReportBTask : RuntimeTask
    {
        #region fields

        /// <summary>
        /// Source of stored readings, passed to RTReportATask.GetAllMeasurements together with
        /// RTDataSupplier.
        /// </summary>
        IMeasurementsArchive archive;
        ReportBTask config;
        IMeasuringPointRTDataSupplier RTDataSupplier;
        /// <summary>
        /// Footer note handed to ReportBData. Create sets it when several measuring points are
        /// configured, and CalcDeviations resets it to empty whenever a grid slot has no readings.
        /// </summary>
        string footerMsg = "";
        #endregion
        /// <summary>
        /// The due task goes to the base class, which supplies dueAt. Create later uses dueAt both
        /// to place the time frame and to stamp the report.
        /// </summary>
        public RTReportBTask(ReportBTask inConfig, DueTask dt, IMeasurementsArchive inArchive, IMeasuringPointRTDataSupplier RTDataSupplier)
            : base(dt)
        {
            config = inConfig;
            archive = inArchive;
            this.RTDataSupplier = RTDataSupplier;
        }

        public override void Execute()
        {
            logger.Info("Executing task: " + config.ToString());

            IReportFormatter FormattedReport = null;
            try
            {
                // The thread's current culture is stored on the config before Create runs, so the
                // formatter and export see it.
                config.ActualCultureInfo = Thread.CurrentThread.CurrentCulture;
                FormattedReport = FormatterFactory.CreateReportBFormatter(Create());

                FormattedReport.DoFormat();

                // The export options are built from the config and the due time in local time.
                FormattedReport.Export(ReportExportOptions.CreateOptions(config, this.dueAt.ToLocalTime()));

                // The formatter is released on the success path before any external process is
                // started.
                FormattedReport.DisposeReport();
            }
            catch (Exception e)
            {
                // On failure the error is logged, the formatter is released if it was created, and
                // the exception is rethrown. Because of the rethrow, the ExecPath process below
                // starts only after a successful export.
                logger.Error("Problem executing a report: " + e);
                logger.Debug(e);
                if (FormattedReport != null)
                {
                    FormattedReport.DisposeReport();
                }
                throw;
            }

            // A null or empty ExecPath skips this step. Otherwise the configured program is
            // started with the report file name derived from OutputFilePath and dueAt.
            if (config.ExecPath != null && config.ExecPath.Length > 0)
            {
                RTDataExportATask.StartProcessWithParameter(config.ExecPath, RTReportATask.GetReportFileName(config.OutputFilePath, dueAt));
            }

            logger.Info("Executing task with name: " + config.ToString() + " successful.");
        }
      
        /// <summary>
        /// The UTC input is converted to local time and truncated to the start of its local year,
        /// day, month or week, then converted back to UTC. For example, with Daily, a local 14:30
        /// becomes local 00:00 of the same day, expressed in UTC. Any other enum value throws
        /// PMCException.
        /// </summary>
        public static DateTime GetStartDateOfOverlay(DateTime forThis, ScalingXAxis oe)
        {
            DateTime date = forThis.ToLocalTime();
            DateTime retval;
            switch (oe)
            {
                case ScalingXAxis.Annually:
                    retval = DateTimeHelpers.CreateForStartOfYear(date);
                    break;
                case ScalingXAxis.Daily:
                    retval = DateTimeHelpers.CreateForStartOfDay(date);
                    break;
                case ScalingXAxis.Monthly:
                    retval = DateTimeHelpers.CreateForStartOfMonth(date);
                    break;
                case ScalingXAxis.Weekly:
                    retval = DateTimeHelpers.CreateForStartOfWeek(date);
                    break;
                default:
                    throw new PMCException("Unknown overlay enum: " + oe);
            }

            return retval.ToUniversalTime();
        }

        /// <summary>
        /// Returns the last tick of the same local period that GetStartDateOfOverlay would start.
        /// For example, with Monthly and a local date of 10 February, this is 1 March 00:00 minus
        /// one tick, which is the final tick of February, returned in UTC.
        /// </summary>
        public static DateTime GetEndDateOfOverlay(DateTime forThis, ScalingXAxis oe)
        {
            DateTime date = forThis.ToLocalTime();
            DateTime retval;
            switch (oe)
            {
                case ScalingXAxis.Annually:
                    DateTime dt2 = DateTimeHelpers.CreateForStartOfYear(date);
                    retval = dt2.AddYears(1).AddTicks(-1);
                    break;
                case ScalingXAxis.Daily:
                    DateTime dt3 = DateTimeHelpers.CreateForStartOfDay(date);
                    retval = dt3.AddDays(1).AddTicks(-1);
                    break;
                case ScalingXAxis.Monthly:
                    DateTime dt4 = DateTimeHelpers.CreateForStartOfMonth(date);
                    retval = dt4.AddMonths(1).AddTicks(-1);
                    break;
                case ScalingXAxis.Weekly:
                    DateTime dt5 = DateTimeHelpers.CreateForStartOfWeek(date);
                    retval = dt5.AddDays(7).AddTicks(-1);
                    break;
                default:
                    throw new PMCException("Unknown overlay enum: " + oe);
            }
            return retval.ToUniversalTime();
        }

        private ReportBData Create()
        {
            DateTime localStart;
            DateTime localEnd;
            // The time frame is resolved around the local due time, then both bounds are converted
            // to UTC for the archive query.
            TimeFrameInfo.GetTimespan(dueAt.ToLocalTime(), config.TimeFrame, out localStart, out localEnd);

            DateTime start = localStart.ToUniversalTime();
            DateTime end = localEnd.ToUniversalTime();

            IDictionary<int, MedianMeasurement[]> medians = RTReportATask.GetAllMeasurements(start, end, config, archive, RTDataSupplier);
            // Only one measuring point is reported. With more than one, a warning is logged and a
            // footer note is set.
            if (medians.Count > 1)
            {
                RuntimeTask.logger.Warn("While creating overlaid report: The list of MPs is > 1! Only the first MP will be used!");
                footerMsg = "Number of measuring point is greater than 1, only one of them will be used.";
            }

            IDictionary<int, MeasuringPointBase> mpList = RTReportATask.CreateDictWithAllIDsAsKeys(config);
            MeasuringPointBase mp = null;
            // Defaults of a 15-minute raster and a divider of 15 / 60.0 = 0.25. Both are replaced
            // by the medium settings of the first measuring point in the loop below.
            int rasterValue = 15;
            double rasterDivider = (rasterValue / 60.0);
            // The loop breaks after its first entry, so only the first key in the dictionary's
            // enumeration order supplies the measuring point.
            foreach (int id in mpList.Keys)
            {
                mp = mpList[id];
                rasterValue = mp.Medium.RasterValue;
                rasterDivider = mp.Medium.RasterDivider;
                break;
            }

            // An empty array is used if the point has no measurements in the time frame.
            MedianMeasurement[] mm = medians.ContainsKey(mp.ID) ? medians[mp.ID] : new MedianMeasurement[0];

            // Statistics per grid slot use rasterValue, while the overall statistics passed to
            // ReportBData use the medium's own rasterDivider.
            List<CurveWithStats> unSortedCurves = CalcDeviations(mm, rasterValue, mp.Unit.MeasurementsUnit, mp.ID);
            string unitString = RTReportATask.GetUnitString(config.MPList);
            // Row labels for the statistics table: demand, average, minimum, maximum and total
            // work.
            List<string> descriptor = new List<string>();
            descriptor.Add(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.Demand]);
            descriptor.Add(RTReportATask.GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.avgValue], null));
            descriptor.Add(RTReportATask.GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.minValue], null));
            descriptor.Add(RTReportATask.GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.maxValue], null));
            descriptor.Add(RTReportATask.GetTotalWorkString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.totalWork], null));

            // Includes fixed number and date format strings, the overlay curves, statistics over
            // all readings of the point, the UTC frame bounds, and a series label of the form
            // "name [designation]".
            return new ReportBData(config.Title, config.PrintablePageSettings.HeaderTitle
                , config.PrintablePageSettings.HeaderSmallText, config.PrintablePageSettings.HeaderLogo
                , config.PrintablePageSettings.FooterTextLeft, config.PrintablePageSettings.FooterTextRight, config.PrintablePageSettings.DoPrintPageNumbers, config.PrintablePageSettings.DoPrintDate, dueAt, config.DoStatistics, false, footerMsg, 
                config.ChartTitle, GetYDataTitle(),config.ChartXDataTitle, RTReportATask.GetTotalWorkString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.totalWork], null), "#,##0", "dd/MM/yy HH:mm:ss", unSortedCurves, 0, BaseStatistics.CalcStatistics(mm, rasterDivider), config.DoStatistics, config.ScalingY, config.ScalingX, start, end, mp.Name + " ["+mp.Unit.Designation+"]", descriptor, mp.Unit.MeasurementsUnit);
        }

        private string GetYDataTitle()
        {
            // A relative Y scale uses the configured title as is. An absolute scale appends the
            // unit of the configured measuring points.
            if (config.ScalingY == ScalingYAxis.Relative)
            {
                return config.ChartYDataTitle;
            }

            return RTReportATask.GetCombinedUnitString(config.ChartYDataTitle, RTReportATask.GetUnitString(config.MPList));

        }

        private List<CurveWithStats> CalcDeviations(Measurement[] mms, int rasterValue, Unit unit, int sourceID)
        {
            // The demand level depends on config.Demand. Manual uses the configured value, and
            // MeanOverAll uses the mean of all readings. With Interval, each slot uses its own
            // mean below, and any other value leaves the level at 0.
            double demand = 0;
            if (config.Demand == DemandEnum.Manual)
            {
                demand = config.DemandManualValue;
            }

            if (config.Demand == DemandEnum.MeanOverAll)
            {
                demand = BaseStatistics.CalcMean(mms);
            }

            // The grid keys are UTC times inside one sample period, spaced rasterValue minutes
            // apart. Each key stands for one position, such as 08:15 on a daily overlay, shared by
            // every period in the frame.
            List<DateTime> dateTimes = CreateDateTimes(config.ScalingX, rasterValue);

            Dictionary<DateTime, List<Measurement>> intervals = new Dictionary<DateTime, List<Measurement>>(dateTimes.Count);

            foreach (DateTime dt in dateTimes)
            {
                intervals.Add(dt, new List<Measurement>());
            }

            // The keys are copied into an array so the matching loop can resume at the slot after
            // the previous match.
            DateTime[] intervalkeys = new DateTime[intervals.Count];
            int i = 0;
            foreach (DateTime dt in intervals.Keys)
            {
                intervalkeys[i++] = dt;
            }

            int j = 0;
            bool didAddToAnyDict;
            // For each reading, the slot at index j is tried first. On the first mismatch i is set
            // to -1, so the loop's increment restarts the scan at index 0, and later mismatches
            // keep scanning. For example, with a daily grid at 15 minutes, a reading at 00:15
            // matches index 1, so j becomes 2, and a following 00:30 reading matches on its first
            // try. A reading that matches no key is not placed in any slot.
            foreach (Measurement med in mms)
            {
                didAddToAnyDict = false;
                for (i = j; i < intervalkeys.Length; i++)
                {
                    DateTime dt = intervalkeys[i];
                    if (!IsMatch(dt, med.Timestamp, config.ScalingX))
                    {
                        if (!didAddToAnyDict)
                        {
                            i = -1;
                        }
                        didAddToAnyDict = true;
                        continue;
                    }
                    else
                    {
                        intervals[dt].Add(med);
                        j = ++i;
                        break;
                    }
                }

                // After a match in the last slot, the next reading starts again at the first slot,
                // which suits readings that wrap into the next period.
                if (j == intervalkeys.Length)
                {
                    j = 0;
                }
            }

            List<Measurement> mins = new List<Measurement>();
            List<Measurement> maxs = new List<Measurement>();
            List<Measurement> means = new List<Measurement>();

            // Each filled slot yields one point per curve, stamped with the grid key rather than
            // the reading's date, with ID -1 and quality Invalid. Slots without readings produce
            // no points.
            foreach (KeyValuePair<DateTime, List<Measurement>> pair in intervals)
            {
                if (pair.Value.Count > 0)
                {
                    // rasterValue / 60.0 converts minutes to hours, for example 15 gives 0.25.
                    BaseStatisticsValues bsv = BaseStatistics.CalcStatistics(pair.Value.ToArray(), rasterValue / 60.0);
                    mins.Add(new Measurement(-1, pair.Key, QualityEnum.Invalid, bsv.MinValue));
                    maxs.Add(new Measurement(-1, pair.Key, QualityEnum.Invalid, bsv.MaxValue));
                    // The mean curve follows each slot's own mean only when Demand is Interval.
                    // Otherwise it is a flat line at the demand computed above.
                    means.Add(new Measurement(-1, pair.Key, QualityEnum.Invalid, config.Demand == DemandEnum.Interval ? bsv.MeanValue : demand));
                }
                else
                {
                    // Clearing footerMsg here also removes the multi-point note that Create set
                    // before calling this method, because Create passes footerMsg to ReportBData
                    // afterwards.
                    footerMsg = "";
                }
            }

            Measurement[] minsmes = mins.ToArray();
            Measurement[] maxsmes = maxs.ToArray();
            Measurement[] meansmeas = means.ToArray();

            // Every curve spans the first and last grid keys and carries statistics over its own
            // points, in the order max, min, mean.
            CurveWithStats maxsCurveWithStats = new CurveWithStats("Max", maxsmes, unit, sourceID
                , dateTimes[0], dateTimes[dateTimes.Count - 1], BaseStatistics.CalcStatistics(maxsmes, rasterValue / 60.0));
            CurveWithStats minsCurveWithStats = new CurveWithStats("Min", minsmes, unit, sourceID
                , dateTimes[0], dateTimes[dateTimes.Count - 1], BaseStatistics.CalcStatistics(minsmes, rasterValue / 60.0));
            CurveWithStats meanCurveWithStats = new CurveWithStats("Mean", meansmeas, unit, sourceID
               , dateTimes[0], dateTimes[dateTimes.Count - 1], BaseStatistics.CalcStatistics(meansmeas, rasterValue / 60.0));
            List<CurveWithStats> curveWithStats = new List<CurveWithStats>(2);
            curveWithStats.Add(maxsCurveWithStats);
            curveWithStats.Add(minsCurveWithStats);
            curveWithStats.Add(meanCurveWithStats);

            return curveWithStats;
        }

        /// <summary>
        /// Builds one period from the start of the local year, day, month or week to its last tick,
        /// converts both ends to UTC, and asks DateTimeHelpers for tick points spaced rasterValue
        /// minutes apart. The points come back as UTC DateTime values. Any other scale throws
        /// PMCException.
        /// </summary>
        private static List<DateTime> CreateDateTimes(ScalingXAxis scale, int rasterValue)
        {
            DateTime start;
            DateTime end;
            switch (scale)
            {
                case ScalingXAxis.Annually:
                    start = DateTimeHelpers.CreateForStartOfYear(DateTime.Now);
                    DateTime dt = start.AddYears(1);
                    end = dt.AddTicks(-1);
                    break;
                case ScalingXAxis.Daily:
                    start = DateTimeHelpers.CreateForStartOfDay(DateTime.Now);
                    DateTime dt1 = start.AddDays(1);
                    end = dt1.AddTicks(-1);
                    break;
                case ScalingXAxis.Monthly:
                    start = DateTimeHelpers.CreateForStartOfMonth(new DateTime(2007, 01, 01, 0, 0, 0,DateTimeKind.Local));
                    DateTime dt2 = start.AddMonths(1);
                    end = dt2.AddTicks(-1);
                    break;
                case ScalingXAxis.Weekly:
                    start = DateTimeHelpers.CreateForStartOfWeek(DateTime.Now);
                    DateTime dt3 = start.AddDays(7);
                    end = dt3.AddTicks(-1);
                    break;
                default:
                    throw new PMCException("Unknown enum: " + scale);
            }

            DateTime localStart = start.ToUniversalTime();
            DateTime localEnd = end.ToUniversalTime();
            IList<long> points = DateTimeHelpers.FindAllPointsInTime(localStart.Ticks, localStart.Ticks, localEnd.Ticks, TimeSpan.TicksPerMinute * rasterValue);
            RuntimeTask.logger.Info("The time span: " + localStart + " -> " + localEnd + " yields " + points.Count + " date times.");

            List<DateTime> retval = new List<DateTime>(points.Count);

            foreach (long ticks in points)
            {
                retval.Add(new DateTime(ticks, DateTimeKind.Utc));
            }

            return retval;
        }

        /// <summary>
        /// Compares only the calendar parts that repeat within the overlay period. Annually checks
        /// month, day and time of day, ignoring the year. Monthly checks day of month and time,
        /// Weekly checks weekday and time, and Daily checks only the time. Sub-second parts are
        /// ignored, and any other scale throws PMCException.
        /// </summary>
        private static bool IsMatch(DateTime interval, DateTime actual, ScalingXAxis scale)
        {
            if (scale == ScalingXAxis.Annually)
            {
                if (interval.Month != actual.Month)
                {
                    return false;
                }

                if (interval.Day != actual.Day)
                {
                    return false;
                }

                if (interval.Hour != actual.Hour)
                {
                    return false;
                }

                if (interval.Minute != actual.Minute)
                {
                    return false;
                }

                if (interval.Second != actual.Second)
                {
                    return false;
                }
                return true;
            }

            if (scale == ScalingXAxis.Daily)
            {
                if (interval.Hour != actual.Hour)
                {
                    return false;
                }

                if (interval.Minute != actual.Minute)
                {
                    return false;
                }

                if (interval.Second != actual.Second)
                {
                    return false;
                }
                return true;
            }

            if (scale == ScalingXAxis.Monthly)
            {
                if (interval.Day != actual.Day)
                {
                    return false;
                }

                if (interval.Hour != actual.Hour)
                {
                    return false;
                }

                if (interval.Minute != actual.Minute)
                {
                    return false;
                }

                if (interval.Second != actual.Second)
                {
                    return false;
                }
                return true;
            }

            if (scale == ScalingXAxis.Weekly)
            {
                if (interval.DayOfWeek != actual.DayOfWeek)
                {
                    return false;
                }

                if (interval.Hour != actual.Hour)
                {
                    return false;
                }

                if (interval.Minute != actual.Minute)
                {
                    return false;
                }

                if (interval.Second != actual.Second)
                {
                    return false;
                }
                return true;
            }

            throw new PMCException("Unknown enum: " + scale);
        }



    }
}
