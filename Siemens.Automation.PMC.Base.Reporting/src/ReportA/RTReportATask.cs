/*
 * Produces a scheduled report: Execute fetches median-raster measurements for the configured time
 * frame, builds ReportAData, and passes it to a formatter that formats, exports and is then
 * disposed, after which an optional external program is started with the report file name. Archive
 * data for MPList and runtime data for FMPList are merged into one dictionary keyed by point ID.
 * In full plot mode each point with data becomes one curve; otherwise one point's data is cut into
 * day, week, month or year periods shifted onto the first period and drawn over each other.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Collections.ObjectModel;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportA;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Diagnostics;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using System.Collections;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;
using Siemens.Automation.PMC.Base.Math.Statistics;
using Siemens.Automation.PMC.Base.Util.IO;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Diagnostics;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.Reporting.ReportA
{
    public class RTReportATask : RuntimeTask
    {
        ReportATask config;
        IMeasurementsArchive archive;
        IMeasuringPointRTDataSupplier RTDataSupplier;
        /// <summary>
        /// Footer note passed into ReportAData by both builders; CreateOverlaid sets it, before
        /// building its report data, when more than one point returned data.
        /// </summary>
        string footerMsg = "";

        public RTReportATask(ReportATask inConfig, Runtime.Tasks.DueTask dueAt,IMeasurementsArchive inArchive,IMeasuringPointRTDataSupplier RTDataSupplier) : base(dueAt)
		{
            config = inConfig;
            archive = inArchive;
            this.RTDataSupplier = RTDataSupplier;
        }

        /// <summary>
        /// On failure the formatter, if already created, is disposed before the exception is
        /// rethrown, so the external program below starts only after a successful export; a null
        /// formatter means the exception came from building the report data or from the factory.
        /// </summary>
        public override void Execute()
        {
            logger.Info("Executing task: " + config.ToString());
            
            IReportFormatter reportFormatter = null;
            try
            {
                // The current thread's culture is stored on the configuration before either
                // builder runs.
                config.ActualCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
                // Only PlotEnum.Full takes the one-curve-per-point path; any other Plot value goes
                // to the overlaid path.
                if (config.Plot == PlotEnum.Full)
                {
                    reportFormatter = FormatterFactory.CreateReportAFormatter(CreateWithMultipleMPs());
                }
                else
                {
                    reportFormatter = FormatterFactory.CreateReportAFormatter(CreateOverlaid());
                }
                reportFormatter.DoFormat();
                reportFormatter.Export(ReportExportOptions.CreateOptions(config,this.dueAt.ToLocalTime()));
                reportFormatter.DisposeReport();
            }
            catch (Exception e)
            {
                logger.Error("Problem executing a report: " + e);
                logger.Debug(e);
                if (reportFormatter != null)
                {
                    reportFormatter.DisposeReport();
                }
                throw;
            }

            // A null or empty ExecPath skips this; otherwise the program receives the name
            // GetReportFileName derives from the same output path and due time.
            if (config.ExecPath != null && config.ExecPath.Length > 0) RTDataExportATask.StartProcessWithParameter(config.ExecPath, GetReportFileName(config.OutputFilePath, this.dueAt));

            logger.Info("Executing task with name: " + config.ToString() + " successful.");
        }

        /// <summary>
        /// Expands the placeholders in the output path with the due time in local time, then
        /// appends ".pdf" unless the extension is exactly ".pdf". The check is case-sensitive:
        /// "report" becomes "report.pdf", "report.txt" becomes "report.txt.pdf" and "report.PDF"
        /// becomes "report.PDF.pdf".
        /// </summary>
        public static string GetReportFileName(string outputFilePath, DateTime dueAt)
        {
            string name = FileName.CreateFromPlaceHoldersExpression(outputFilePath, dueAt.ToLocalTime());

            string extension = Path.GetExtension(name);
            if (extension != null && extension != ".pdf")
                name = name + ".pdf";

            return name;
        }

        /// <summary>
        /// Appends the unit in brackets, so text "Flow" with unit "m3" gives "Flow [m3]"; a null or
        /// empty unit returns the text unchanged. Every call in this class passes null.
        /// </summary>
        public static string GetCombinedUnitString(string text, string unit)
        {
            if (unit == null || unit == "") return text;
            else return text + " [" + unit + "]";
        }

        /// <summary>
        /// Same bracket pattern using the work unit's Designation; a null unit returns totalWork
        /// unchanged.
        /// </summary>
        public static string GetTotalWorkString(string totalWork, WorkUnit unit)
        {
            if (unit == null) return totalWork;
            else return totalWork + " [" + unit.Designation + "]";
        }

        /// <summary>
        /// Returns the designation shared by all points, or "" as soon as one differs: ["kW", "kW"]
        /// gives "kW", ["kW", "MW"] gives "". An empty list returns null. Units are compared only
        /// by designation text.
        /// </summary>
        public static string GetUnitString(System.Collections.ObjectModel.ReadOnlyCollection<MeasuringPointBase> MPList)
        { 
            string unitName = null;
            foreach (MeasuringPointBase mp in MPList) 
	        { 
                if (unitName == null)
                {
                    unitName = mp.Unit.Designation;
                }
                else if (unitName != mp.Unit.Designation)
                {
                    return "";
                }
	        }
            return unitName;
        }

        /// <summary>
        /// Like GetUnitString but compares the unit objects with PMCEquals and returns the first
        /// point's unit; an empty list or the first mismatch gives null.
        /// </summary>
        public static Unit GetUnit(System.Collections.ObjectModel.ReadOnlyCollection<MeasuringPointBase> MPList)
        {
            Unit unit = null;
            foreach (MeasuringPointBase mp in MPList) 
	        { 
                if (unit == null)
                    unit = mp.Unit;
                else if (!unit.PMCEquals(mp.Unit))
                    return null;
	        }
            return unit;
        }

        /// <summary>
        /// Archive data comes from one query for all MPList IDs and is split by source ID, so a
        /// point with no archived values in the range gets no entry. An FMPList point is added only
        /// when the supplier returns runtime data that can supply median-raster values, even if the
        /// returned array is empty. Dictionary.Add throws if an FMP ID is already a key.
        /// </summary>
        public static IDictionary<int,MedianMeasurement[]> GetAllMeasurements(DateTime start,DateTime end,MPDataProcessTask config,IMeasurementsArchive archive,IMeasuringPointRTDataSupplier RTDataSupplier) 
		{ 
		    TimeRange tr = new TimeRange(start,end);
		    
		    List<int> list = Helpers.CreateIDList(config.MPList);
		
		    MedianMeasurement[] measurementsMPs = archive.GetMeasurements(list,MeasurementTypeEnum.MedianRaster,tr,false);

            IDictionary<int,MedianMeasurement[]> measurements =  Split(measurementsMPs);

            List<int> listFMPs = Helpers.CreateIDList(config.FMPList);
            foreach (int FMPid in listFMPs)
            {
                IMeasuringPointRTData rtData = RTDataSupplier.GetMPRuntimeData(FMPid);
                if (rtData != null)
                {
                    if (rtData.CanSupply(MeasurementTypeEnum.MedianRaster))
                    {
                        measurements.Add(FMPid, rtData.GetMeasurements(MeasurementTypeEnum.MedianRaster, tr, false));
                    }
                }
            }

            return measurements;
		}

        /// <summary>
        /// Merges both point lists into one lookup by ID; Dictionary.Add throws ArgumentException
        /// if an ID occurs twice, within or across the lists.
        /// </summary>
        public static IDictionary<int, MeasuringPointBase> CreateDictWithAllIDsAsKeys(MPDataProcessTask config)
        { 
           Dictionary<int,MeasuringPointBase> retVal = new Dictionary<int,MeasuringPointBase>();
           foreach (MeasuringPointBase mp in config.MPList)
               retVal.Add(mp.ID, mp); 
           foreach (MeasuringPointBase mp in config.FMPList)
               retVal.Add(mp.ID, mp); 
            return retVal;
        }

        /// <summary>
        /// Starts from the first point's measurements unit. When a point's unit differs from the
        /// current result, the BaseUnitSafe units of both are compared: if equal, the result
        /// becomes that base unit cast to CapacityUnit, otherwise null is returned. So points in
        /// units A and B sharing base unit C give C; an empty dictionary gives null.
        /// </summary>
        public static CapacityUnit GetMpCommonUnit(IDictionary<int, MeasuringPointBase> pts)
        {
            if (pts.Count == 0) return null;
            CapacityUnit cu = null;
            foreach (MeasuringPointBase mp in pts.Values)
            {
                cu = mp.Unit.MeasurementsUnit;
                break;
            }

            foreach (int id in pts.Keys)
            {
                MeasuringPointBase mp = pts[id];
                if (!cu.PMCEquals(mp.Unit.MeasurementsUnit)) 
                { 
                    Unit baseUnit = cu.BaseUnitSafe;
                    if (!baseUnit.PMCEquals(mp.Unit.MeasurementsUnit.BaseUnitSafe))
                    {
                        return null;
                    }
                    else
                    {
                        cu = baseUnit as CapacityUnit;
                    }
                }
            }
            return cu;
        }

        /// <summary>
        /// The time frame is resolved around the due time in local time and converted to UTC; those
        /// UTC bounds drive the query and are passed to every curve and to the report. Points
        /// without data in the range produce no curve.
        /// </summary>
        private ReportAData CreateWithMultipleMPs()
        {

            DateTime s; //localTime
            DateTime e; //localTime

            TimeFrameInfo.GetTimespan(this.dueAt.ToLocalTime(), config.TimeFrame, out s, out e);

            DateTime start = s.ToUniversalTime();
            DateTime end = e.ToUniversalTime();


            IDictionary<int, MedianMeasurement[]> data = GetAllMeasurements(start, end, config, archive, RTDataSupplier);
            List<CurveWithStats> curveData = new List<CurveWithStats>();
            IDictionary<int, MeasuringPointBase> mps = CreateDictWithAllIDsAsKeys(config);
            foreach (KeyValuePair<int, MedianMeasurement[]> mpEntry in data)
            {
                MeasuringPointBase mp = mps[mpEntry.Key];
                // Each curve is labelled with name and unit designation, so point "Pump" in "kWh"
                // gives "Pump [kWh]", and its statistics use that point's medium raster divider.
                curveData.Add(new CurveWithStats(mp.Name + " [" + mp.Unit.Designation + "]", mpEntry.Value, mp.Unit.MeasurementsUnit, mp.ID, start, end, Siemens.Automation.PMC.Base.Math.Statistics.BaseStatistics.CalcStatistics(mpEntry.Value, mp.Medium.RasterDivider)));
            }

            // Only MPList sets the axis unit label, so FMPList points never affect it; differing
            // designations give an empty label, otherwise "kWh" becomes "[kWh]".
            string unitString = GetUnitString(config.MPList);
            // Five column captions from the DOMDictionary words; the unit helpers get null, so no
            // caption carries a unit suffix.
            List<string> refineryKeys = new List<string>();

            refineryKeys.Add(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.Source]);
            refineryKeys.Add(GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.value], null));
            refineryKeys.Add(GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.consumption], null));
            refineryKeys.Add(GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.Accumulator], null));
            refineryKeys.Add(GetTotalWorkString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.totalWork], null));

            // Numbers and dates are passed with the fixed formats "#,##0" and "dd/MM/yy HH:mm:ss";
            // the UTC start and end precede the captions.
            ReportAData reportData = new ReportAData(config.Title,
                config.PrintablePageSettings.HeaderTitle,
                config.PrintablePageSettings.HeaderSmallText,
                config.PrintablePageSettings.HeaderLogo,
                config.PrintablePageSettings.FooterTextLeft,
                config.PrintablePageSettings.FooterTextRight,
                config.PrintablePageSettings.DoPrintPageNumbers,
                config.PrintablePageSettings.DoPrintDate,
                this.dueAt,
                config.DoStatistics, false, footerMsg, 
                config.ChartTitle, 
                unitString == "" ? "" : "[" + unitString + "]", 
                config.ChartXDataTitle,
                GetTotalWorkString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.totalWork], null),
                "#,##0",
                 "dd/MM/yy HH:mm:ss", curveData,
                 config.DoStatistics, config.ScaleMin, config.ScaleMax, config.Plot, config.Scaling, config.Overlay, start, end, refineryKeys);

            return reportData;





        }

        private ReportAData CreateOverlaid()
        {
            //Get the local date time object spanned by the current end time minus offset
            DateTime start; //localTime
            DateTime end; //localTime
            // The unconverted due time goes into the report data; only the value used for the time
            // frame is converted to local time.
            DateTime toUse = this.dueAt;
            TimeFrameInfo.GetTimespan(toUse.ToLocalTime(), config.TimeFrame, out start, out end);

            //Create start and end time is UTC 
            DateTime uStart = start.ToUniversalTime();
            DateTime uEnd = end.ToUniversalTime();

            /// get data
            IDictionary<int, MedianMeasurement[]> data = GetAllMeasurements(uStart, uEnd, config, archive, RTDataSupplier);

            // Counts every entry in data, so an FMP entry with an empty array also counts toward
            // the warning.
            if (data.Count > 1)
            {
                logger.Warn("While creating overlaid report: The list of MPs is > 1! Only the first MP will be used!");
                footerMsg = "Number of measuring point is greater than 1, only one of them will be used.";
            }

            //Get the IDs
            IDictionary<int, MeasuringPointBase> mps = CreateDictWithAllIDsAsKeys(config);

            //Get a common ID
            MeasuringPointBase mp = null;
            string explicitSourceString = "";
            double medRasterDivider = 0.25d;
            
            // Takes the first point in dictionary enumeration order that has data; the loop breaks
            // there. The 0.25 raster divider is used only if the loop never runs.
            foreach (int key in mps.Keys)
            {
                // When no point has data the loop runs to the end, so mp, the source name and the
                // divider come from the last point enumerated.
                mp = mps[key];
                explicitSourceString = mp.Name;
                medRasterDivider = mp.Medium.RasterDivider;
                if (data.ContainsKey(key)) break;
            }

            // An empty array is used if no point has data in the time frame, and mp is null if
            // both lists are empty.
            MedianMeasurement[] allMMs = (mp != null && data.ContainsKey(mp.ID)) ? data[mp.ID] : new MedianMeasurement[0];
            // An empty allMMs yields an empty dictionary, and the report then has no curves.
            IDictionary<DateTime, MedianMeasurement[]> overlaidMMs = SplitOverlay(uStart, allMMs, config.Overlay);
            List<CurveWithStats> dailyMinMaxPlots = new List<CurveWithStats>();
            // Both bounds belong to the period containing uStart, the period every group is
            // shifted onto, and are shared by all curves.
            DateTime startOfOverlay = GetStartDateOfOverlay(uStart, config.Overlay);
            DateTime endOfOverlay = GetEndDateOfOverlay(uStart, config.Overlay);

            // The body runs only when allMMs was non-empty, which needs data found for a non-null
            // mp, so mp is never null here.
            foreach (KeyValuePair<DateTime, MedianMeasurement[]> daysMMs in overlaidMMs)
            {
                // Each curve is named after the point plus its period start in local time as
                // dd.MM.yy, and its statistics use the chosen point's divider.
                dailyMinMaxPlots.Add(new CurveWithStats(explicitSourceString + " (" + daysMMs.Key.ToLocalTime().ToString("dd.MM.yy") + ")", daysMMs.Value, mp.Unit.MeasurementsUnit, mp.ID, startOfOverlay, endOfOverlay, Siemens.Automation.PMC.Base.Math.Statistics.BaseStatistics.CalcStatistics(daysMMs.Value, medRasterDivider)));
            }

            // The axis unit label comes from the chosen point alone; with no point it is empty.
            string unitString = mp == null ? "" : mp.Unit.Designation;
            List<string> refineryKeys = new List<string>();

            refineryKeys.Add(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.Source]);
            refineryKeys.Add(GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.value], null));
            refineryKeys.Add(GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.consumption], null));
            refineryKeys.Add(GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.Accumulator], null));
            refineryKeys.Add(GetTotalWorkString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.totalWork], null));

            ReportAData reportData = new ReportAData(config.Title,
                config.PrintablePageSettings.HeaderTitle,
                config.PrintablePageSettings.HeaderSmallText,
                config.PrintablePageSettings.HeaderLogo,
                config.PrintablePageSettings.FooterTextLeft,
                config.PrintablePageSettings.FooterTextRight,
                config.PrintablePageSettings.DoPrintPageNumbers,
                config.PrintablePageSettings.DoPrintDate,
                toUse,
                config.DoStatistics, false, footerMsg,
				config.ChartTitle, 
                unitString == "" ? "" : "[" + unitString + "]",
                config.ChartXDataTitle,
                GetTotalWorkString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.totalWork], null),
                "#,##0",
                 "dd/MM/yy HH:mm:ss", dailyMinMaxPlots,
                 config.DoStatistics, config.ScaleMin, config.ScaleMax, config.Plot, config.Scaling, config.Overlay, uStart, uEnd, refineryKeys);

            return reportData;
        }

        /// <summary>
        /// Groups measurements by the start of the overlay period holding each timestamp, and moves
        /// every timestamp back by the gap between its period start and the start of the period
        /// holding startIn. With Daily overlay and startIn on day D, a value at D+2 14:00 is keyed
        /// by the start of D+2 and moves back by that gap, two days when no clock change lies
        /// between.
        /// </summary>
        public static IDictionary<DateTime, MedianMeasurement[]> SplitOverlay(DateTime startIn, MedianMeasurement[] mms, OverlayEnum oe)
        {
            IDictionary<DateTime, List<MedianMeasurement>> retVal = new Dictionary<DateTime, List<MedianMeasurement>>();
            DateTime start = GetStartDateOfOverlay(startIn,oe);
            DateTime startOfDay;

            foreach (MedianMeasurement mm in mms)
            {
                startOfDay = GetStartDateOfOverlay(mm.Timestamp, oe);
                if (!retVal.ContainsKey(startOfDay))
                {
                    retVal.Add(startOfDay, new List<MedianMeasurement>());
                }
                // The shifted time is written onto the measurement object itself, so the entries
                // of mms also carry it after this call.
                mm.Timestamp = new DateTime(mm.Timestamp.Ticks - (startOfDay.Ticks - start.Ticks));
                retVal[startOfDay].Add(mm);
            }

            IDictionary<DateTime, MedianMeasurement[]> retVal2 = new Dictionary<DateTime, MedianMeasurement[]>(retVal.Count);

            foreach (KeyValuePair<DateTime, List<MedianMeasurement>> dmm in retVal)
            {
                retVal2.Add(dmm.Key, dmm.Value.ToArray());
            }
            return retVal2;
        }

        /// <summary>
        /// Takes forThis into local time, cuts it to the start of its year, day, month or week via
        /// DateTimeHelpers and returns that boundary in UTC. ToLocalTime treats a value of
        /// unspecified kind as UTC. Any other OverlayEnum value throws PMCException.
        /// </summary>
        public static DateTime GetStartDateOfOverlay(DateTime forThis, OverlayEnum oe)
        {
            DateTime retVal;
            DateTime localTime = forThis.ToLocalTime();
            switch (oe)
            {
                case OverlayEnum.Annually:
                    retVal = DateTimeHelpers.CreateForStartOfYear(localTime);
                    break;
                case OverlayEnum.Daily:
                    retVal = DateTimeHelpers.CreateForStartOfDay(localTime);
                    break;
                case OverlayEnum.Monthly:
                    retVal = DateTimeHelpers.CreateForStartOfMonth(localTime);
                    break;
                case OverlayEnum.Weekly:
                    retVal = DateTimeHelpers.CreateForStartOfWeek(localTime);
                    break;
                default:
                    throw new PMCException("Unknown overlay enum: " + oe);
            }
            return retVal.ToUniversalTime();
        }

        /// <summary>
        /// Returns the last tick of the period GetStartDateOfOverlay would start: the next period's
        /// local start minus one tick, in UTC. For Daily, a local day start of 00:00 gives
        /// 23:59:59.9999999 of the same day; Weekly adds seven days to the week start.
        /// </summary>
        public static DateTime GetEndDateOfOverlay(DateTime forThis, OverlayEnum oe)
        {
            DateTime retVal;
            DateTime localTime = forThis.ToLocalTime();
            switch (oe)
            {
                case OverlayEnum.Annually:
                    DateTime threw = DateTimeHelpers.CreateForStartOfYear(localTime);
                    DateTime nextYear = threw.AddYears(1);
                    retVal = nextYear.AddTicks(-1);
                    break;
                case OverlayEnum.Daily:
                    DateTime thisDay = DateTimeHelpers.CreateForStartOfDay(localTime);
                    DateTime nextDay = thisDay.AddDays(1D);
                    retVal = nextDay.AddTicks(-1);
                    break;
                case OverlayEnum.Monthly:
                    DateTime thisMonth = DateTimeHelpers.CreateForStartOfMonth(localTime);
                    DateTime nextMonth = thisMonth.AddMonths(1);
                    retVal = nextMonth.AddTicks(-1);
                    break;
                case OverlayEnum.Weekly:
                    DateTime thisWeek = DateTimeHelpers.CreateForStartOfWeek(localTime);
                    retVal = thisWeek.AddDays(7D).AddTicks(-1);
                    break;
                default:
                    throw new PMCException("Unknown overlay enum: " + oe);
            }
            return retVal.ToUniversalTime();
        }

        /// <summary>
        /// Groups by SourceID keeping input order within each group; only IDs that occur get a key,
        /// and an empty array gives an empty dictionary.
        /// </summary>
        public static IDictionary<int, MedianMeasurement[]> Split(MedianMeasurement[] mms)
        {

            IDictionary<int, List<MedianMeasurement>> dmms = new Dictionary<int, List<MedianMeasurement>>();
            foreach (MedianMeasurement mm in mms)
            {
                if (!dmms.ContainsKey(mm.SourceID))
                {
                    dmms.Add(mm.SourceID, new List<MedianMeasurement>());
                }
                dmms[mm.SourceID].Add(mm);
            }

            IDictionary<int, MedianMeasurement[]> retVal = new Dictionary<int, MedianMeasurement[]>(dmms.Count);
            foreach (KeyValuePair<int, List<MedianMeasurement>> dmm in dmms)
            {
                retVal.Add(dmm.Key, dmm.Value.ToArray());
            }
            return retVal;
        }

    }
}
