/*
 * Turns grouped parameters into grouped table rows: each key of Parameters becomes a header row,
 * and its ParamValue list becomes value rows, tied together by a category index.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.PconfReportB;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
    internal class PconfReportFormatter_CR__ReportB : Base_ReportFormatter_CR
    {
        private PconfReportBData reportData;

        public PconfReportFormatter_CR__ReportB(MeasuredValuesCR_Configuration reportConfig, PconfReportBData reportData)
            : base(reportConfig, reportData)
        {
            this.reportData = reportData;
        }

        protected override void FormatReportData(ReportingDataSet reportingDataSet)
        {
            // The index starts at 0 and rises by one per group, so the header and value rows of
            // one group share the same number; the last two columns are left empty, and
            // ColumnHeaders needs at least three entries.
            int categoryIndex = 0;
            foreach (KeyValuePair<string, List<PconfReportA.PconfReportAData.ParamValue>> param in reportData.Parameters)
            {
                reportingDataSet.TableHeaderGrouped.AddTableHeaderGroupedRow(categoryIndex, param.Key, reportData.ColumnHeaders[0], reportData.ColumnHeaders[1], reportData.ColumnHeaders[2], "", "");
                foreach (PconfReportA.PconfReportAData.ParamValue val in param.Value)
                {
                    reportingDataSet.TableValuesGrouped.AddTableValuesGroupedRow(categoryIndex, val.Category, val.Name, val.Value, "", "");
                }
                categoryIndex++;
            }
        }
    }
}
