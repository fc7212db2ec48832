/*
 * Fills a per-instance ReportingDataSet with header, chart header and option rows, lets a subclass
 * add its own rows through FormatReportData, then binds that data set to a Crystal Reports
 * document loaded from the configured resource and prints it or exports it as PDF. Calls must run
 * in this order: DoFormat, then Export or ExportReportingDataSet, then DisposeReport. The
 * reportFormatted flag enforces that DoFormat comes first. ImportReportingDataSet can take the
 * place of DoFormat by reading back a data set saved earlier as XML. Subclasses can use
 * GetReducedMeasurements to thin long measurement series before charting them.
 */
using System;
using CrystalDecisions.Shared;
using System.IO;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
    using Datatypes = Siemens.Automation.PMC.Base.Datatypes;

	public abstract class Base_ReportFormatter_CR: Common.IReportFormatter
	{
		internal Base_ReportFormatter_CR(MeasuredValuesCR_Configuration reportConfig, Common.BaseReportData reportBaseData)
		{
			this.reportBaseData = reportBaseData;
			this.reportConfig = reportConfig;
		}

		public CrystalDecisions.CrystalReports.Engine.ReportDocument ReportSource
		{
			get
			{
				return report;
			}
		}

		/// <summary>
		/// Formats both dates with the report's FormatDate pattern and joins them as "from - to".
		/// The times are used as passed, with no time-zone conversion.
		/// </summary>
		public string Interval(DateTime inFrom, DateTime inTo)
		{
			return inFrom.ToString(reportBaseData.FormatDate) +
				" - " +
				inTo.ToString(reportBaseData.FormatDate);
		}

		public void StoreChartHeader(int inChartID, 
			string inChartTitle, 
			string inChartYDataTitle, 
			string inChartXDataTitle,
			string inInterval)
		{
			// Every StoreChartHeader overload ends here and appends one row to the ChartHeader
			// table of the shared data set.
			this.reportingDataSet.ChartHeader.AddChartHeaderRow(inChartID,
				inChartTitle, inChartYDataTitle, inChartXDataTitle, inInterval);
		}

		public void StoreChartHeader(int inChartID,
			string inChartTitle,
			string inChartYDataTitle,
			string inChartXDataTitle,
			DateTime inFrom,
			DateTime inTo)
		{
			this.StoreChartHeader(inChartID, inChartTitle, inChartYDataTitle, inChartXDataTitle, 
				this.Interval(inFrom, inTo));
		}

		public void StoreChartHeader(string inInterval)
		{
			// Uses chart id 0 and the chart and axis titles from the base report data.
			this.StoreChartHeader(0, 
                this.reportBaseData.ChartTitle, 
                this.reportBaseData.ChartYDataTitle, 
                this.reportBaseData.ChartXDataTitle,
				inInterval);
		}

		public void StoreChartHeader(DateTime inFrom, DateTime inTo)
		{
			StoreChartHeader(Interval(inFrom, inTo));
		}

		/// <summary>
		/// Values above 1000 get no decimals and all others get three, including large negative
		/// values. In an en-US culture, 1234.5 gives 1,235 and 12.5 gives 12.500.
		/// </summary>
		protected string FormatNumber(double value)
		{
			if (value > 1000)
			{
				return value.ToString("#,##0");
			}
			else
			{
				return value.ToString("#,##0.000");
			}
		}

		protected string FormatNumberWithUnit(double value, string unitString)
		{
            string result;
			// Only an empty string drops the bracketed suffix, so 5 with unit kWh gives "5.000
			// [kWh]".
			if (unitString != "")
				result = FormatNumber(value) + " [" + unitString + "]";
			else
				result = FormatNumber(value);

            return result;
		}

		public void StoreReportOptions(double inTotalWork, int inChartCounts, int inRange)
		{
			// When total work is not printed, its label and value are stored as empty strings, so
			// the row keeps all six columns.
			bool printTW = this.reportBaseData.PrintTotalWork;

			this.reportingDataSet.ReportOptions.AddReportOptionsRow
				(this.reportBaseData.PrintTable, 
				   printTW,
				   printTW ? this.reportBaseData.TotalWorkLabel : "",
				   printTW ? FormatNumber(inTotalWork) : ""
				, inChartCounts, inRange);
		}

		public void StoreReportOptions(double inTotalWork)
		{
			this.StoreReportOptions(inTotalWork, 1, 0);
		}

		/// <summary>
		/// The scan starts with the lowest element at index 0 and the highest at index 1. It
		/// replaces either one only on a strictly lower or higher value, so the first of several
		/// equal values wins. The pair is returned in index order, which keeps the thinned series
		/// in time order. Arrays of two or fewer elements come back unchanged.
		/// </summary>
		private Datatypes.RuntimeData.Measurement[] GetMinMaxMeasurements(Datatypes.RuntimeData.Measurement[] measurements)
		{
            if (measurements.Length <= 2)
                return measurements;

            int indexMin = 0;
            int indexMax = 1;
            for (int i = 0; i < measurements.Length; i++)
            {
                if (measurements[i].Value < measurements[indexMin].Value)
                    indexMin = i;
                if (measurements[i].Value > measurements[indexMax].Value)
                    indexMax = i;
            }

            Datatypes.RuntimeData.Measurement[] minMaxMeasurements = new Datatypes.RuntimeData.Measurement[2];

            if (indexMin < indexMax)
            {
                minMaxMeasurements[0] = measurements[indexMin];
                minMaxMeasurements[1] = measurements[indexMax];
            }
            else
            {
                minMaxMeasurements[0] = measurements[indexMax];
                minMaxMeasurements[1] = measurements[indexMin];
            }

            return minMaxMeasurements;
		}

        /// <summary>
        /// Keeps the first and last measurements, and from each window of chunk elements between
        /// them keeps the two picked by GetMinMaxMeasurements. For 4500 measurements, chunk is 6
        /// and windows start at 1, 7, and so on up to 4495. This gives about 750 pairs plus both
        /// ends.
        /// </summary>
        protected Datatypes.RuntimeData.Measurement[] GetReducedMeasurements(Datatypes.RuntimeData.Measurement[] measurements)
        {
            if (measurements.Length <= 1500)
                return measurements;

            System.Collections.Generic.List<Datatypes.RuntimeData.Measurement> res
                = new System.Collections.Generic.List<Datatypes.RuntimeData.Measurement>();

            // Because chunk is twice an integer ratio, it is 2 for up to 2999 elements, which is
            // below 3, so such input is returned unchanged. Thinning starts at 3000 elements.
            int chunk = ((measurements.Length / 1500) * 2);
            if (chunk < 3)
                return measurements;

            Datatypes.RuntimeData.Measurement[] source = new Datatypes.RuntimeData.Measurement[chunk];

            int start = 0;
            if (measurements.Length > 1)
                res.Add(measurements[0]);
            for (start = 1; start < measurements.Length - 2; start += chunk)
            {
                // The last window stops before the final element, which is added after the loop.
                // Only this branch allocates a shorter array; earlier windows reuse the same
                // buffer.
                if (measurements.Length - 1 - start <= chunk)
                {
                    source = new Datatypes.RuntimeData.Measurement[measurements.Length - 1 - start];
                    System.Array.Copy(measurements, start, source, 0, measurements.Length - 1 - start);
                }
                else
                {
                    System.Array.Copy(measurements, start, source, 0, chunk);
                }
                Datatypes.RuntimeData.Measurement[] minMax = GetMinMaxMeasurements(source);
                res.Add(minMax[0]);
                if (minMax.Length > 1)
                    res.Add(minMax[1]);
            }
            if (measurements.Length > 2)
                res.Add(measurements[measurements.Length - 1]);

            return res.ToArray();
        }

		public void DisposeReport()
		{
            // The flag is cleared before the null check, so the formatter counts as unformatted
            // even when no report exists. Setting report to null makes a second call return early.
            reportFormatted = false;

            if (report == null)
                return;

			report.Dispose();
			this.report = null;
		}

		public void DoFormat()
		{
			try
			{
                reportingDataSet.ReportHeader.AddReportHeaderRow(reportBaseData.CompanyName, //CompanyName
                                                                 reportBaseData.CompanyLogo, //CompanyLogo
                                                                 reportBaseData.ReportName, //ReportName
                                                                 reportBaseData.FooterString1, //FooterString1
                                                                 reportBaseData.FooterString2, //FooterString2
                                                                 reportBaseData.PrintPageNumbers, //PrintPageNumbers
                                                                 reportBaseData.PrintDate, //PrintDate
                                                                 reportBaseData.DateOfReport.ToLocalTime().ToString(reportBaseData.FormatDate), //DateOfReport
                                                                 reportBaseData.ReportFooter //ReportFooter
                                                                 ); 

                FormatReportData(reportingDataSet);
                // The template must be loaded before the data set is bound. The flag is set only
                // after every step succeeds, so any failure leaves Export refusing to run.
                report.Load(this.reportConfig.ResourceName);
                report.SetDataSource(this.reportingDataSet);
                reportFormatted = true;
			}
            catch (Exception ec)
			{
				// The caught exception's full text, including its stack trace, goes into the new
				// message rather than into InnerException.
				throw new Exception("Error executing Base_ReportFormatter_CR.DoFormat (" + ec + ").");
			}
		}

		public void Export(Common.ReportExportOptions options)
		{
            if(!reportFormatted)
                throw new Exception("Report is still not formatted. You must call DoFormat first.");

			try
			{
                // Printing does not replace the PDF export; the PDF is written as well unless
                // the options print and name no file.
                if (options.ShouldPrint)
                    DoPrint(options);

                if (!options.ShouldPrint || options.ShouldOutputToFile)
                    DoExportPDF(options);
			}
			catch (Exception ec)
			{
                throw new Exception("Error executing Base_ReportFormatter_CR.Export (" + ec + ").");
			}
		}

        void DoExportPDF(Common.ReportExportOptions options)
        {
            Stream rptStream = report.ExportToStream(ExportFormatType.PortableDocFormat);

            BinaryReader br = new BinaryReader(rptStream);
            BinaryWriter bw = new BinaryWriter(options.OutputStream);

            bw.Write(br.ReadBytes((int)rptStream.Length));

            bw.Flush();
            // Closing the BinaryWriter also closes options.OutputStream, so the caller cannot
            // write to that stream afterwards.
            bw.Close();
            br.Close();
        }

        void DoPrint(Common.ReportExportOptions options)
        {
            report.PrintOptions.PrinterName = options.PrinterName;
            // Prints one collated copy of pages FirstPage through LastPage on the named printer.
            report.PrintToPrinter(1, true, options.FirstPage, options.LastPage);
        }

		public void ExportReportingDataSet(string fullFileName)
        {
            if(!reportFormatted)
                throw new Exception("Report is still not formatted. You must call DoFormat first.");

			// WriteSchema stores the table schema with the rows, so ImportReportingDataSet can
			// read the file back into the same shape.
			this.reportingDataSet.WriteXml(fullFileName, System.Data.XmlWriteMode.WriteSchema);
		}

		public void ImportReportingDataSet(string fullFileName)
		{
            try
            {
                this.reportingDataSet.ReadXml(fullFileName);
                // Sets the flag without loading the report template, so ExportReportingDataSet and
                // Export pass their checks.
                reportFormatted = true;
            }
            catch (Exception ec)
            {
                throw ec;
            }
		}

		#region Private fields

		protected Common.BaseReportData reportBaseData;

		/// <summary>
		/// Shared by DoFormat, the subclass's FormatReportData, and the XML import and export.
		/// </summary>
		protected ReportingDataSet reportingDataSet = new ReportingDataSet();

		private CrystalDecisions.CrystalReports.Engine.ReportDocument report
            = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

		protected abstract void FormatReportData(ReportingDataSet reportingDataSet);

        private Siemens.Automation.PMC.Base.Reporting.CrystalReports.MeasuredValuesCR_Configuration reportConfig;

        private bool reportFormatted = false;

		#endregion
	}
}
