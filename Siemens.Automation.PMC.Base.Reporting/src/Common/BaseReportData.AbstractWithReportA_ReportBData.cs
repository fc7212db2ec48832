/*
 * Holds the settings shared by the reports shown here: header and report titles, company name and
 * logo, two footer strings, page-number and date flags, the report date and the column header
 * texts. ReportA_ReportBData adds a measuring-point name, limits, a start/end window and the
 * curves. Both constructors only copy their arguments into public fields, and the derived
 * constructor chains to the base one, so every field is set at construction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{
    public abstract class BaseReportData
    {
        public string HeaderTitle;
        public string ReportName;
        public string CompanyName;
        /// <summary>
        /// The field initializers on this and the following fields are always overwritten, since
        /// the only constructor assigns every field from its arguments.
        /// </summary>
        public Image CompanyLogo = null;
        public string FooterString1;
        public string FooterString2;
        public bool PrintPageNumbers = false;
        public bool PrintDate = false;
        public DateTime DateOfReport = DateTime.Now;
        /// <summary>
        /// The ReportB measured-values formatter reads entries 0 to 4 as table headers, so it needs
        /// at least five.
        /// </summary>
        public IList<string> ColumnHeaders;

      
        public BaseReportData(string reportName, string inHeaderTitle, string companyName, Image companyLogo, string footerString1, string footerString2, bool inPrintPageNumbers, bool inPrintDate, DateTime inDateOfReport, IList<string> columnHeaders)
        {
            HeaderTitle = inHeaderTitle;
            CompanyName = companyName;
            CompanyLogo = companyLogo;
            FooterString1 = footerString1;
            FooterString2 = footerString2;
            PrintPageNumbers = inPrintPageNumbers;
            PrintDate = inPrintDate;
            DateOfReport = inDateOfReport;
            ReportName = reportName;  
            ColumnHeaders = columnHeaders;
        }  
    }

    public abstract class ReportA_ReportBData : BaseReportData
    {
        public List<CurveWithStats> Curves;
        public string MpName;
        public IList<MpLimitData> Limits;

        /// <summary>
        /// The formatters convert Start and End with ToLocalTime for the chart header.
        /// </summary>
        public DateTime Start;
        public DateTime End;

        public ReportA_ReportBData(string reportName, string headerTitle, string companyName, Image companyLogo, string footerString1, string footerString2, bool printPageNumbers, bool printDate, DateTime dateOfReport, IList<string> columnHeaders, string mpName, IList<MpLimitData> limits, DateTime start, DateTime end, List<CurveWithStats> curves)
            :base(reportName, headerTitle, companyName, companyLogo, footerString1, footerString2, printPageNumbers, printDate, dateOfReport, columnHeaders)
        {
            MpName = mpName;
            Limits = limits;
            Start = start;
            End = end;
            Curves = curves;        
        } 
    }
}
