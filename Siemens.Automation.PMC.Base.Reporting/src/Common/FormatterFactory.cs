using System;
using System.IO;
using System.Configuration;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{
	/// <summary>
	/// Factory to create appropriate report preview objects and formatter objects.
	/// </summary>
	public class FormatterFactory
	{
		/// <summary>
		/// This factory class is not instanciable.
		/// </summary>
		private FormatterFactory() 
		{
		}

		/// <summary>
		/// Reads in @see{Reporting.TemplatesDir} property from SPCPrefernces.
		/// If the setting cannot be read, "Templates" is used.
		/// </summary>
		private static string pathToTemplates;

		/// <summary>
		/// Runs once before any Create method, so every formatter built afterwards shares the
		/// template folder resolved here.
		/// </summary>
		static FormatterFactory()
		{
			pathToTemplates = "";

			try
			{
				// Reads the settings section of the named service executable; any failure on the
				// way, including a missing section or key that makes Settings[...] yield null and
				// Value throw, lands in the catch below.
				AppSettingsSection spcSection = SPCPreferences.Instance.GetAppSettingsSection("Siemens.Automation.PMC.EDI.Service.exe");
				pathToTemplates = spcSection.Settings["Reporting.TemplatesDir"].Value;
			}
			catch(Exception)
			{
				// Fallback is a relative path, so templates are then looked up in "Templates"
				// under the process's current directory.
				pathToTemplates = "Templates";
			}

		}

		/// <summary>
		/// Creates a formatter to take the given ReportA data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreateReportAFormatter(ReportA.ReportAData data)
		{
			// Path.Combine puts the template file name under the configured folder, e.g.
			// "Templates" and "ReportA.rpt" give "Templates\ReportA.rpt"; an absolute file name
			// would replace the folder entirely.
			return new   Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValues_ReportFormatter_CR__ReportA(
				new  Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportA.rpt")),data);
		}
		/// <summary>
		/// Creates a formatter to take the given ReportB data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreateReportBFormatter(ReportB.ReportBData data)
		{
			return new   Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValues_ReportFormatter_CR__ReportB(
				new   Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportB.rpt")),data);
		}
		/// <summary>
		/// Creates a formatter to take the given ReportC data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreateReportCFormatter(ReportC.ReportCData data)
		{
			return new   Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValues_ReportFormatter_CR__ReportC(
				new   Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportC.rpt")),data);
		}
		/// <summary>
		/// Creates a formatter to take the given ReportD data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreateReportDFormatter(ReportD.ReportDData data)
		{
			return new  Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValues_ReportFormatter_CR__ReportD(
				new  Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportD.rpt")),data);
		}
		/// <summary>
		/// Creates a formatter to take the given ReportE data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreateReportEFormatter(ReportE.ReportEData data)
		{
			return new  Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValues_ReportFormatter_CR__ReportE(
				new  Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportE.rpt")),data);
		}
		/// <summary>
		/// Creates a formatter to take the given ReportCA data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreateReportCAFormatter(ReportCA.ReportCAData data)
		{
			return new  Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValues_ReportFormatter_CR__ReportCA(
				new  Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportCA.rpt")),data);
		}

		/// <summary>
		/// Creates a formatter to take the given PconfReportA data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreatePconfReportAFormatter(PconfReportA.PconfReportAData data)
		{
			// Pconf formatters reuse the MeasuredValuesCR_Configuration type; only the template
			// file name differs from the measured-value reports.
			return new Siemens.Automation.PMC.Base.Reporting.CrystalReports.PconfReportFormatter_CR__ReportA(
				new Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportPconfA.rpt")),data);
		}

		/// <summary>
		/// Creates a formatter to take the given PconfReportB data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreatePconfReportBFormatter(PconfReportB.PconfReportBData data)
		{
			return new Siemens.Automation.PMC.Base.Reporting.CrystalReports.PconfReportFormatter_CR__ReportB(
				new Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportPconfB.rpt")),data);
		}

		/// <summary>
		/// Creates a formatter to take the given PconfReportC data object and create a (Crystal) report.
		/// </summary>
		/// <param name="data">Contains the needed data to create a report.</param>
		/// <returns></returns>
		public static IReportFormatter CreatePconfReportCFormatter(PconfReportB.PconfReportBData data)
		{
			// Builds the same ReportB formatter type from ReportB data as
			// CreatePconfReportBFormatter; only the template path "ReportPconfC.rpt" differs, so
			// the layout comes from that file alone.
			return new Siemens.Automation.PMC.Base.Reporting.CrystalReports.PconfReportFormatter_CR__ReportB(
				new Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration(
				Path.Combine(pathToTemplates, "ReportPconfC.rpt")),data);
		}
	}
}
