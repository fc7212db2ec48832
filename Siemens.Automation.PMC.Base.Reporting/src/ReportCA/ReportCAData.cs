/*
 * Holds the data for a consumption and cost report: either a table of preformatted rows or a list
 * of text lines, together with the period they cover. ReportCAData passes its header, footer and
 * date settings to BaseReportData. It always switches off the table and total-work flags and
 * leaves the chart titles and total-work label empty. Each constructor fills just one of
 * ReportRows or ReportText and leaves the other null, so a reader has to check which one is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Base.Reporting.Common;

namespace Siemens.Automation.PMC.Base.Reporting.ReportCA
{
    /// <summary>
    /// One line of the consumption and cost table. All values are passed in as finished strings, so
    /// any formatting has to be done by the caller.
    /// </summary>
    public class ReportCADataRow
    {
        /// <summary>
        /// Readers never see the enum value itself, only its 0 or 1 form through RowType.
        /// </summary>
        private RowTypeEnum rowType;
        private string name;
        private string consumption;
        private string totalConsumption;
        private string cost;
        private string totalCost;
        
        /// <summary>
        /// The report only tells normal rows apart from all others: a Medium row gives 0 and every
        /// other row type (cost center) gives 1.
        /// </summary>
        public int RowType
        {
            get {

                // we have only normal and group rows supported
                switch (rowType)
                {
                    // For example, a Medium row yields 0, and any other RowTypeEnum value yields
                    // 1.
                    case RowTypeEnum.Medium: return 0;
                    default: return 1;
                }
            }
        }

        public string Name
        {
            get { return name; }
        }

        public string Consumption
        {
            get { return consumption; }
        }

        public string TotalConsumtion
        {
            get { return totalConsumption; }
        }

        public string Cost
        {
            get { return cost; }
        }

        public string TotalCost
        {
            get { return totalCost; }
        }

        /// <summary>
        /// No argument is checked, so null or empty strings pass straight through to the getters
        /// unchanged.
        /// </summary>
        public ReportCADataRow(RowTypeEnum inRowType, string inName, string inConsumption, string inTotalConsumption, string inCost, string inTotalCost)
        {
            rowType = inRowType;
            name = inName;
            consumption = inConsumption;
            totalConsumption = inTotalConsumption;
            cost = inCost;
            totalCost = inTotalCost;
        }
    }

    /// <summary>
    /// This class provides all non-changing information
    /// like the reports title or the information displayed in the page header
    /// </summary>
    public class ReportCAData : BaseReportData
    {
        /// <summary>
        /// Set only by the constructor that takes rows; it stays null when the text constructor is
        /// used.
        /// </summary>
        private List<ReportCADataRow> reportRows;

        /// <summary>
        /// Set only by the constructor that takes text lines; it stays null when the row
        /// constructor is used.
        /// </summary>
        private List<string> reportText;

        public List<ReportCADataRow> ReportRows
        {
            get { return reportRows; }
        }

        public List<string> ReportText
        {
            get { return reportText; }
        }

        /// <summary>
        /// Start and End are stored exactly as given: neither constructor checks that Start comes
        /// before End or converts between local and universal time.
        /// </summary>
        private DateTime start;

        private DateTime end;

        public DateTime Start
        {
            get { return start; }
        }

        public DateTime End
        {
            get { return end; }
        }

        /// <summary>
        /// Text variant. inHeaderText fills the base companyName parameter, so its value is read
        /// back through CompanyName.
        /// </summary>
        public ReportCAData(string inTitle,
                          string inHeaderTitle,
                          string inHeaderText,
                          Image inHeaderLogo,
                          string inFooterString1,
                          string inFooterString2,
                          bool inDoPrintPageNumbers,
                          bool inDoPrintDate, DateTime inReportDate,
                          string inReportFooter,
                          string inFormatNumber,
                          string inFormatDate,
                          DateTime inStart,
                          DateTime inEnd,
                          List<string> inReportText, IList<string> columnHeaders) :
            base(inTitle, inHeaderTitle, inHeaderText, inHeaderLogo, inFooterString1, inFooterString2,
                 inDoPrintPageNumbers, inDoPrintDate, false, false,
                 inReportDate, inReportFooter,
                 "", "", "", "", inFormatNumber, inFormatDate, columnHeaders)
        {
            this.start = inStart;
            this.end = inEnd;
            this.reportText = inReportText;
        }

        /// <summary>
        /// Table variant. It passes the same base arguments as the text variant but keeps the rows
        /// instead of text lines.
        /// </summary>
        public ReportCAData(string inTitle,
                          string inHeaderTitle,
                          string inHeaderText,
                          Image inHeaderLogo,
                          string inFooterString1,
                          string inFooterString2,
                          bool inDoPrintPageNumbers,
                          bool inDoPrintDate, DateTime inReportDate,
                          string inReportFooter,
                          string inFormatNumber,
                          string inFormatDate,
                          DateTime inStart,
                          DateTime inEnd,
                          List<ReportCADataRow> inReportRows, IList<string> inColumnHeaders) :
            base(inTitle, inHeaderTitle, inHeaderText, inHeaderLogo, inFooterString1, inFooterString2, 
                 inDoPrintPageNumbers, inDoPrintDate, false,  false,
                 inReportDate, inReportFooter,
                 "", "", "", "", inFormatNumber, inFormatDate, inColumnHeaders)
        {
            this.start = inStart;
            this.end = inEnd;
            // The list is kept by reference, so changes the caller makes to it later also show up
            // in ReportRows.
            this.reportRows = inReportRows;
            // The base constructor already stored these headers, so assigning them here again
            // changes nothing.
            this.columnHeaders = inColumnHeaders;
        }
    }
}
