using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.Shared;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;
using Siemens.Automation.PMC.Base.Reporting.PconfReportB;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{
	/// <summary>
	/// The details of how to generate a report depend heavily on the
	/// type/content of an report (e.g. PrimaryMeasuredValue, SPC-Analyses).
	/// This interface describes minimum methods and variables needed
	/// to in order to access these createdocument and access it.
	/// </summary>
	public interface IReportFormatter
	{
        /// <summary>
        /// Builds the report from the data given to the formatter.
        /// </summary>
        void DoFormat();
        void Export(ReportExportOptions options);
        /// <summary>
        /// Frees the report the formatter holds; call it once exporting and previewing are done.
        /// </summary>
        void DisposeReport();
    }
}
