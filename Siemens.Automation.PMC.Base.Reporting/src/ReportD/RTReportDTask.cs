/*
 * Runtime task that produces a chart report of measuring point curves for a time frame derived
 * from its due time. Execute builds the report data through Create and hands it to a formatter
 * that formats and exports it. The formatter's report is disposed on both success and failure, and
 * errors are rethrown after disposal. Create resolves the time frame, loads the median
 * measurements for the configured points and wraps each series into a Curve labelled with the
 * point's name and unit.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Reporting.ReportA;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using System.Threading;
using Siemens.Automation.PMC.Base.Resources;

namespace Siemens.Automation.PMC.Base.Reporting.ReportD
{
    public class RTReportDTask: RuntimeTask
    {
        IMeasurementsArchive archive;
        ReportDTask config;
        IMeasuringPointRTDataSupplier RTDataSupplier;
        string footerMsg = "";

        public RTReportDTask(ReportDTask inConfig, DueTask dt, IMeasurementsArchive inArchive, IMeasuringPointRTDataSupplier RTDataSupplier): base(dt)
        {
            this.config = inConfig;
            this.archive = inArchive;
            this.RTDataSupplier = RTDataSupplier;
        }
        
        public override void Execute()
        {
            logger.Info("Executing task: " + config);
            IReportFormatter rFormatter = null;
            try
            {
                // The executing thread's culture is stored on the configuration before the report
                // data and formatter are created.
                config.ActualCultureInfo = Thread.CurrentThread.CurrentCulture;
                rFormatter = FormatterFactory.CreateReportDFormatter(Create());
                rFormatter.DoFormat();
                // The export options are built from the configuration and the due time in local
                // time.
                rFormatter.Export(ReportExportOptions.CreateOptions(config, dueAt.ToLocalTime()));
                rFormatter.DisposeReport();
            }
            catch (Exception e)
            {
                logger.Error("Problem executing a report: " + e);
                logger.Debug(e);
                if (rFormatter != null)
                {
                    rFormatter.DisposeReport();
                }
                // The bare throw keeps the original stack trace, and the external program below is
                // not started after a failure.
                throw;
            }
            // After a successful export, the optional program in ExecPath is started. It receives
            // the report file name built from OutputFilePath and dueAt.
            if (config.ExecPath !=null && config.ExecPath.Length > 0)
                RTDataExportATask.StartProcessWithParameter(config.ExecPath, RTReportATask.GetReportFileName(
                    config.OutputFilePath, dueAt));

            logger.Info("Executing task with name: " + config + " successful.");
        }

        ReportDData Create()
        {
            DateTime start;
            DateTime end;
            // The span is computed from the local due time, then converted to UTC for the archive
            // query and for the curves' bounds.
            TimeFrameInfo.GetTimespan(dueAt.ToLocalTime(), config.TimeFrame, out start, out end);

            DateTime utcStart = start.ToUniversalTime();
            DateTime utcEnd = end.ToUniversalTime();

            IDictionary<int, Siemens.Automation.PMC.Base.Datatypes.RuntimeData.MedianMeasurement[]> measurements =
                RTReportATask.GetAllMeasurements(utcStart, utcEnd, config, archive, RTDataSupplier);
            
            List<Curve> curves = new List<Curve>();
            IDictionary<int, MeasuringPointBase> dict = RTReportATask.CreateDictWithAllIDsAsKeys(config);
            
            foreach(KeyValuePair<int, Siemens.Automation.PMC.Base.Datatypes.RuntimeData.MedianMeasurement[]> kvp in measurements)
            {
                // Each measurement key must be an ID in the dictionary built from the same
                // configuration, otherwise the indexer throws.
                MeasuringPointBase mp = dict[kvp.Key];
                curves.Add(
                    new Curve(mp.Name + " [" + mp.Unit.Designation + "]", 
                    kvp.Value, 
                    mp.Unit.MeasurementsUnit,
                    mp.ID,
                    utcStart,
                    utcEnd));
            }

            RTReportATask.GetUnit(config.MPList);
            RTReportATask.GetUnitString(config.MPList);


            // The table header has three entries, in this order: chart start/end, measuring point,
            // and the y-data title. The last two are passed through GetCombinedUnitString with a
            // null unit.
            List<string> tableHeaderInfosStrings = new List<string>();
            
            tableHeaderInfosStrings.Add(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.CHART_START_END]);
            tableHeaderInfosStrings.Add(RTReportATask.GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.measuringPoint],null));
            tableHeaderInfosStrings.Add(RTReportATask.GetCombinedUnitString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.CHART_Y_DATA_TITLE],null));

            // The trailing literals are fixed number and date patterns, not configuration values;
            // footerMsg and the false flag are passed as they are.
            return new ReportDData(
                config.Title,
                config.PrintablePageSettings.HeaderTitle,
                config.PrintablePageSettings.HeaderSmallText,
                config.PrintablePageSettings.HeaderLogo,
                config.PrintablePageSettings.FooterTextLeft,
                config.PrintablePageSettings.FooterTextRight,
                config.PrintablePageSettings.DoPrintPageNumbers,
                config.PrintablePageSettings.DoPrintDate,
                this.dueAt,config.DoStatistics, false, footerMsg,
                config.ChartTitle, RTReportATask.GetTotalWorkString(config.ChartYDataTitle,null), config.ChartXDataTitle,
                "", "#,##0", "dd/MM/yy HH:mm:ss", config.ScalingX, curves,tableHeaderInfosStrings );
        }

    }
}
