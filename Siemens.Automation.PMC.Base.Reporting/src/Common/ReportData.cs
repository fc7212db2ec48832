/*
 * Defines a repeat-rate enumeration and a base data holder whose constructor fixes all report
 * settings: titles, header and footer text, logo, print switches, chart axis titles, format
 * strings and column headers. Only the two footer strings can be changed after construction, while
 * the column header list is kept by reference and so still reflects later changes made to it by
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{
	/// <summary>
	/// Holds the repeat rate values.
	/// e.g.  monthly, weekly, daily, anually, full
	/// </summary>
	public enum _RepeatRate
	{
		/// <summary>
		/// The explicit values fix the integer behind each name, so any value stored or cast as an
		/// integer keeps its meaning only while these numbers stay unchanged.
		/// </summary>
		monthly = 0,
		weekly = 1,
		daily = 2,
		anually = 3,
		full = 4
	};

    /// <summary>
    /// Holds all the data and information
    /// needed by 'IReportFormatter' to 
    /// generate the desired report.
    /// </summary>
    public class BaseReportData
    {
        private object reportSource;
        private string title;
        private bool doPrintPageNumbers;
        private bool doPrintDate;
        private bool doPrintTable;
        private bool doPrintTotalWork;
        private string headerTitle;
        private string headerText;
        private Image headerLogo;
        private string footerString1;
        private string footerString2;
        private DateTime reportDate;
        private string reportFooter;

        private string chartTitle;
        private string chartYDataTitle;
        private string chartXDataTitle;
        private string formatNumber;
        private string formatDate;
        private string totalWorkLabel;

        private IList<string> columnHeaders;
        /// <summary>
        /// Returns the same list object passed to the constructor, so edits made through it or by
        /// the caller are shared, and a null list passed in comes back as null.
        /// </summary>
        public IList<string> ColumnHeaders { get { return columnHeaders; } }

        public object ReportSource { get { return reportSource; } }
        public string Title { get { return title; } }
        public string HeaderTitle { get { return headerTitle; } }
        public string HeaderText { get { return headerText; } }
        public Image HeaderLogo { get { return headerLogo; } }
        /// <summary>
        /// The two footer strings are the only writable properties, so a formatter or caller can
        /// adjust footer lines after the data object has been built.
        /// </summary>
        public string FooterString1 { get { return footerString1; } set { footerString1 = value; } }
        public string FooterString2 { get { return footerString2; } set { footerString2 = value; } }
        public bool DoPrintPageNumbers { get { return doPrintPageNumbers; } }
        public bool DoPrintDate { get { return doPrintDate; } }
        public string ReportFooter { get { return reportFooter; } }
        public DateTime ReportDate { get { return reportDate; } }
        public bool DoPrintTable { get { return doPrintTable; } }
        public bool DoPrintTotalWork { get { return doPrintTotalWork; } }

        public string ChartTitle { get { return chartTitle; } }
        public string ChartXDataTitle { get { return chartXDataTitle; } }
        public string ChartYDataTitle { get { return chartYDataTitle; } }

        public string FormatNumber { get { return formatNumber; } }
        public string FormatDate { get { return formatDate; } }
        public string TotalWorkLabel { get { return totalWorkLabel; } }

        /// <summary>
        /// Every argument is positional and many share the type string or bool, so swapping two of
        /// them still compiles; note that the Y chart title comes before the X chart title, and the
        /// table and total-work switches follow the date switch.
        /// </summary>
        public BaseReportData(string inTitle, string inHeaderTitle, string inHeaderText, Image inHeaderLogo,
            string inFooterString1, string inFooterString2,
            bool inDoPrintPageNumbers, bool inDoPrintDate, bool inDoPrintTable, bool inDoPrintTotalWork,
            DateTime inReportDate, string inReportFooter, string inChartTitle,
            string inChartYDataTitle, string inChartXDataTitle, string inTotalWorkLabel,
            string inFormatNumber, string inFormatDate, IList<string> columnHeaders)
        {
            title = inTitle;
            headerLogo = inHeaderLogo;
            headerTitle = inHeaderTitle;
            headerText = inHeaderText;
            this.footerString1 = inFooterString1;
            this.footerString2 = inFooterString2;
            doPrintPageNumbers = inDoPrintPageNumbers;
            doPrintTable = inDoPrintTable;
            doPrintTotalWork = inDoPrintTotalWork;
            doPrintDate = inDoPrintDate;
            reportDate = inReportDate;
            reportFooter = inReportFooter;

            chartTitle = inChartTitle;
            chartXDataTitle = inChartXDataTitle;
            chartYDataTitle = inChartYDataTitle;

            // Format strings and labels are stored as given without any check, so an invalid
            // format only shows up when the report uses it.
            formatDate = inFormatDate;
            formatNumber = inFormatNumber;
            totalWorkLabel = inTotalWorkLabel;

            this.columnHeaders = columnHeaders;
        }



    }
}
