/*
 * Turns the parameters of a PconfReportAData into rows of a Crystal Reports data set. It writes
 * one header row from the first three column headers, then groups the parameters by category and
 * writes one value row per parameter. The two trailing columns of every row are left empty.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Util.Logging;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;
namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
    class PconfReportFormatter_CR__ReportA : Base_ReportFormatter_CR
    {
        #region Member Declarations
        /// <summary>
        /// Kept with its concrete type so FormatReportData can read ColumnHeaders and Parameters;
        /// the base class receives the same object.
        /// </summary>
        private PconfReportAData reportData;
        #endregion

        #region Construction
        public PconfReportFormatter_CR__ReportA(MeasuredValuesCR_Configuration reportConfig, PconfReportAData reportData)
            : base(reportConfig, reportData)
        {
            this.reportData = reportData;
        }
        #endregion

        #region Protected Member Functions
        /// <summary>
        /// ColumnHeaders must hold at least three entries, or indexing it throws before any row is
        /// added.
        /// </summary>
        protected override void FormatReportData(ReportingDataSet reportingDataSet)
        {
            // add table header rows
            reportingDataSet.TableHeader.AddTableHeaderRow(
              reportData.ColumnHeaders[0],
                reportData.ColumnHeaders[1],
                reportData.ColumnHeaders[2],
                "",
                ""
                );

            // group the parameters by category,
            // then we add a row for each parameter
            Dictionary<string, List<PconfReportAData.ParamValue>> categorizedTable = new Dictionary<string, List<PconfReportAData.ParamValue>>();

            // Grouping keeps parameters of one category together and in their input order, e.g.
            // A(X), B(Y), C(X) yields the list X:[A, C], so A and C become adjacent rows.
            foreach (PconfReportAData.ParamValue pValue in reportData.Parameters)
            {
                // A null Category makes the Dictionary lookup throw ArgumentNullException.
                if (categorizedTable.ContainsKey(pValue.Category) == false)
                {
                    //Create group
                    categorizedTable.Add(pValue.Category, new List<PconfReportAData.ParamValue>());
                }
                categorizedTable[pValue.Category].Add(pValue);
            }

            foreach (KeyValuePair<string, List<PconfReportAData.ParamValue>> category in categorizedTable)
            {
                foreach (PconfReportAData.ParamValue pValue in category.Value)
                {
                    // Columns are category, parameter name and value, padded with two empty
                    // strings to match the five-column header.
                    reportingDataSet.TableValues.AddTableValuesRow(
                        category.Key,
                        pValue.Name,
                        pValue.Value,
                        "",
                        ""
                        );
                }
            }
        }
        #endregion
    }
}
