/*
 * Turns the data returned by the inherited Create() into a report through a formatter from
 * FormatterFactory. Execute formats, exports and disposes the report, and disposes it as well if a
 * step fails. GetReportSource formats only and keeps the formatter for printing.
 */
using System;
using Siemens.Automation.PMC.Base.Reporting.ReportA;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.CrystalReports;
using Siemens.Automation.PMC.Base.Reporting.ReportB;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;
using Siemens.Automation.PMC.Base.Reporting.PconfReportB;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Reporting.PconfReportC
{
	/// <summary>
	/// This class represents PCONF real-time variables report.
	/// </summary>

	public class PconfRTReportC : PconfRTReportB
	{

		/// <summary>
		/// Both configurations go to the base class unchanged.
		/// </summary>
		public PconfRTReportC(PconfReportAConfig config, IDeviceConfig devConfig) : base(config, devConfig)
		{
		}

		/// <summary>
		/// Executes the report tasks
		/// </summary>
		public override void Execute()
		{
		    logger.Info("Executing task: " + config.ToString());

            // Declared outside the try so the catch block can reach it.
            IReportFormatter formatter = null;
            try
            {
                formatter = FormatterFactory.CreatePconfReportCFormatter(Create());
                formatter.DoFormat();
                // The export options take the current time, read when export starts.
                formatter.Export(ReportExportOptions.CreateOptions(config, DateTime.Now));
                formatter.DisposeReport();
            }
            catch (Exception e)
            {
                logger.Error("Problem executing a report: " + e);
                logger.Debug(e);
                // The formatter is still null if Create or the factory threw.
                if (null != formatter) { formatter.DisposeReport(); }
                // Rethrow keeps the original stack trace.
                throw;
            }
		}

        /// <summary>
        /// Returns report source that can be used for printing.
        /// </summary>
        public override Base_ReportFormatter_CR GetReportSource()
        {
            // Kept in ReportFormatter and not disposed here.
            ReportFormatter = FormatterFactory.CreatePconfReportCFormatter(Create());
            ReportFormatter.DoFormat();
            // The as cast gives null when the formatter is not a Base_ReportFormatter_CR.
            return ReportFormatter as Base_ReportFormatter_CR;
        }

	}

}
