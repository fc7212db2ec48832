namespace Siemens.Automation.PMC.Base.Reporting.Common
{
    /// <summary>
    /// Provides the Crystal Reports formatter used as the source
    /// of a print preview.
    /// </summary>
	public interface IRTPrintPreviewProvider
	{
        /// <summary>
        /// Returns the formatter itself, not an exported document.
        /// </summary>
        CrystalReports.Base_ReportFormatter_CR GetReportSource();
    }
}
