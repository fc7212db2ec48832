/*
 * Runs a scheduled cost-allocation report. Execute builds report data for the first configured
 * cost center over the configured time frame. It formats that data with a formatter from
 * FormatterFactory and exports it with options built from the task configuration and due time. It
 * may then start an external program. Create converts the time frame to UTC and builds the legend
 * and data rows, while AddItems walks the cost-center result tree depth first to produce indented
 * rows. Any failure is logged, the report is disposed and the exception is rethrown.
 */
using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Base.Reporting.ReportCA
{
    using Datatypes = Siemens.Automation.PMC.Base.Datatypes;

    public class RTReportCATask : Runtime.Tasks.RuntimeTask
    {
        public RTReportCATask(DOM.Tasks.ReportCA.ReportCATask inConfig, Runtime.Tasks.DueTask dt, Base.Interfaces.IMeasuringPointRTDataSupplier inDataSupplier)
            : base(dt)
        {
            this.config = inConfig;
            this.dataSupplier = inDataSupplier;
        }

        public override void Execute()
        {
            logger.Info("Executing task: " + this.config.ToString());

            // Declared before the try so the catch block can dispose a report created before the
            // failure.
            Common.IReportFormatter printableCARep = null;

            try
            {
                // Create the data
                printableCARep = Common.FormatterFactory.CreateReportCAFormatter(Create());

                printableCARep.DoFormat();

                Reporting.Common.ReportExportOptions options
                    = Common.ReportExportOptions.CreateOptions(this.config, base.dueAt.ToLocalTime());

                logger.Info("Output options: " + options);

                printableCARep.Export(options);
                printableCARep.DisposeReport();
            }
            catch (Exception e)
            {
                logger.Error("Problem executing a report: " + e);
                logger.Debug(e);

                if (printableCARep != null)
                {
                    printableCARep.DisposeReport();
                }

                // The bare throw passes on the original exception with its stack trace.
                throw;
            }

            // Runs only after a successful export. The program receives the report file name
            // derived from OutputFilePath and dueAt.
            if (this.config.ExecPath != null && this.config.ExecPath.Length > 0)
            {
                Reporting.DataExportA.RTDataExportATask.StartProcessWithParameter(this.config.ExecPath,
                    Reporting.ReportA.RTReportATask.GetReportFileName(this.config.OutputFilePath, dueAt));
            }
            logger.Info("Executing task with name: " + this.config.ToString() + " successful.");
        }

        private ReportCAData Create()
        {
            // The frame is resolved against the local due time, then converted to UTC. The UTC
            // range is what the calculation and the report receive.
            Datatypes.Common.TimeRange tr = DOM.Tasks.TimeFrameInfo.GetTimespan(base.dueAt.ToLocalTime(), config.TimeFrame);

            Datatypes.Common.TimeRange range = new Datatypes.Common.TimeRange(tr.Start.ToUniversalTime(), tr.End.ToUniversalTime());

            List<ReportCADataRow> dataRows = new List<ReportCADataRow>();

            List<String> legend = new List<String>();
            // Five captions, in the order of the text fields AddItems passes to ReportCADataRow.
            legend.Add(
                Resources.DOMDictionary.GetDictionary().Words[Resources.DOMDictionaryEnum.costcenterMedium]);
            legend.Add(
                Resources.DOMDictionary.GetDictionary().Words[Resources.DOMDictionaryEnum.consumption]);
            legend.Add(
                Resources.DOMDictionary.GetDictionary().Words[Resources.DOMDictionaryEnum.totalConsumption]);
            legend.Add(
                Resources.DOMDictionary.GetDictionary().Words[Resources.DOMDictionaryEnum.cost]);
            legend.Add(
                Resources.DOMDictionary.GetDictionary().Words[Resources.DOMDictionaryEnum.totalCost]);

            // Only the first cost center in CCList is reported. With none, dataRows stays empty,
            // and any extra cost centers only cause a warning.
            if (this.config.CCList.Count > 0)
            {
                IEnumerator<DOM.CostCenters.Costcenter> it = config.CCList.GetEnumerator();
                it.MoveNext();
                dataRows = CreateForSingleCC(it.Current, range);
            }

            if (this.config.CCList.Count > 1)
            {
                logger.Warn("Multiple ccs per repors not supported at the moment.");
            }

            return new ReportCAData(config.Title,
                config.PrintablePageSettings.HeaderTitle,
                config.PrintablePageSettings.HeaderSmallText,
                config.PrintablePageSettings.HeaderLogo,
                config.PrintablePageSettings.FooterTextLeft,
                config.PrintablePageSettings.FooterTextRight,
                config.PrintablePageSettings.DoPrintPageNumbers,
                config.PrintablePageSettings.DoPrintDate,
                base.dueAt,
                "",
                "#,##0",
                "dd/MM/yy HH:mm:ss",
                range.Start,
                range.End,
                dataRows,
                legend);
        }

        private List<ReportCADataRow> CreateForSingleCC(DOM.CostCenters.Costcenter c, Datatypes.Common.TimeRange tr)
        {
            double tax = 0;
            // Tax comes from the project's root cost center and applies only when AddTax is set.
            if (c.Project.CostcenterRootElement.AddTax)
                tax = c.Project.CostcenterRootElement.Tax;

            return Format(ReportCACalcHelper.Calc(c, tr, dataSupplier), tax);
        }

        /// <summary>
        /// Values above 1000 get no decimals and all others get three, using the current culture's
        /// separators.
        /// </summary>
        private string FormatNumber(double value)
        {
            string ret;
            if (value > 1000)
            {
                ret = value.ToString("#,##0");
            }
            else
            {
                ret = value.ToString("#,##0.000");
            }
            return ret;
        }

        private void AddItems(int inLevel, CCCostcenterResult inCCRes, List<ReportCADataRow> inResult, double tax)
        {
            // Indents by two spaces per tree level; medium rows get two more spaces than their
            // cost center.
            string preString = "";
            for (int lcv = 0; lcv < inLevel; ++lcv)
            {
                preString += "  ";
            }

            inResult.Add(new ReportCADataRow(RowTypeEnum.CostCenter,
                preString + inCCRes.Name, "", "",
                inCCRes.GetCosts().ToString("c", cultureInfo),
                inCCRes.GetSumCosts().ToString("c", cultureInfo)
            ));

            // Only the top-level call gets a nonzero tax, because recursion passes 0, so the two
            // tax rows appear once, under the root. For summed costs of 200 and tax of 19, the
            // rows show 38 and 238 in currency format.
            if (tax != 0)
            {
                double taxVal = inCCRes.GetSumCosts() * (tax / 100);
                inResult.Add(new ReportCADataRow(RowTypeEnum.CostCenter,
                    preString + "Tax", "", "","", 
                    taxVal.ToString("c", cultureInfo)
                ));
                taxVal += inCCRes.GetSumCosts();
                inResult.Add(new ReportCADataRow(RowTypeEnum.CostCenter,
                    preString + "Total cost including tax", "", "","", 
                    taxVal.ToString("c", cultureInfo)
                ));
            }

            List<CCMediumResult> mediums = inCCRes.MediumResults;
            for (int lcv = 0; lcv < mediums.Count; ++lcv)
            {
                inResult.Add(new ReportCADataRow(RowTypeEnum.Medium,
                    preString + "  " + mediums[lcv].Medium.Name + " [" + mediums[lcv].Unit.Designation + "]", 
                    FormatNumber(mediums[lcv].GetConsumption()), 
                    FormatNumber(mediums[lcv].GetSumConsumption()),
                    mediums[lcv].GetCosts().ToString("c", cultureInfo),
                    mediums[lcv].GetSumCosts().ToString("c", cultureInfo)
                ));
            }

            // Child cost centers follow their parent's medium rows, which keeps the list in
            // depth-first order.
            for (int lcv = 0; lcv < inCCRes.CostcenterResults.Count; ++lcv)
            {
                this.AddItems(inLevel + 1, inCCRes.CostcenterResults[lcv], inResult, 0);
            }
        }

        private List<ReportCADataRow> Format(CCCostcenterResult calc, double tax)
        {
            List<ReportCADataRow> result = new List<ReportCADataRow>();

            AddItems(0, calc, result, tax);

            return result;
        }



        #region Fields

        private DOM.Tasks.ReportCA.ReportCATask config;
        private Base.Interfaces.IMeasuringPointRTDataSupplier dataSupplier;

        /// <summary>
        /// Captured from the thread that constructs the task; all currency strings use this
        /// culture.
        /// </summary>
        private System.Globalization.CultureInfo cultureInfo
            = System.Threading.Thread.CurrentThread.CurrentCulture;

        #endregion

    }
}
