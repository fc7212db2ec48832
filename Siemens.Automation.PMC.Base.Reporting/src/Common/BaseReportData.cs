using System;
using System.Collections.Generic;
// for image support(company logo)
using System.Drawing;
using System.IO;
using System.Collections;
using System.Drawing.Imaging;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{
    /// <summary>
    /// This class provides all data necessary for the BaseCurveReport.
    /// </summary>
    public class BaseReportData
    {
        private string totalWorkLabel;
        private string formatDate;
        private bool printTable;
        private bool printTotalWork;
        private string chartTitle;
        private string chartXDataTitle;
        private string chartYDataTitle;
        private string reportFooter;
        private bool printPageNumbers;
        private bool printDate;
        private DateTime dateOfReport;
        protected IList<string> columnHeaders;
        private string companyName;
        private string reportName;
        private string headerTitle;
        private Image companyLogo;
        private string footerString1;
        private string footerString2;

        /// <summary>
        /// Contains all values that might be needed by a Curve Report (ReportC or NarrowReportC
        /// Several are only used by Narrow Reports, these can then be empty.
        /// </summary>
        /// <param name="reportName">This name will be shown in print preview</param>
        /// <param name="inHeaderTitle">This title will be shown in the report header</param>
        /// <param name="inHeaderText">This text will be shown in the report header</param>
        /// <param name="companyLogo">This logo will be shown in the upper right 
        /// corner, set null if there is no logo</param>
        /// <param name="inFooterString1">In the middle of the footer</param>
        /// <param name="inFooterString2">on the very right, usually use as 
        /// page counter display</param>
        /// <param name="inPrintPageNumbers">set to true if page numbers shall 
        /// be printed.</param>
        /// <param name="inPrintDate">set to true if the date of the report 
        /// shall be printed</param>
        /// <param name="inPrintTable">When set to false, the table showing 
        /// the data is not displayed</param>
        /// <param name="inPrintTotalWork">When set to false, a field above 
        /// table showing total power consumption is not displayed</param>
        /// <param name="inDateOfReport">This should be usually something 
        /// like DateTime.Now</param>
        /// <param name="inReportFooter">This text will be shown below the 
        /// table an can be something like "confidential".</param>
        /// <param name="inChartTitle">This text will be shown above the 
        /// chart</param>
        /// <param name="inChartYDataTitle">This text will be shown on the 
        /// left side of the chart (Y-Axis)</param>
        /// <param name="inChartXDataTitle">This text will be shown below the 
        /// chart (X-Axis)</param>
        /// <param name="inTotalWorkLabel">This text is usually something 
        /// like "generated work [kWh]</param>
        /// <param name="inFormatNumber">Use a .net NumberFormat string to define 
        /// how numbers should be displayed inside the table </param>
        /// <param name="inFormatDate">Use a .net DateFormat string to 
        /// define how date values are displayed in the table</param>
        public BaseReportData(string reportName,
                              string inHeaderTitle,
                              string companyName,
                              Image companyLogo,
                              string footerString1,
                              string footerString2, 
                              bool inPrintPageNumbers,
                              bool inPrintDate, DateTime inDateOfReport, IList<string> columnHeaders)
        {
            this.companyLogo = companyLogo;
            this.reportName = reportName;
            this.headerTitle = inHeaderTitle;
            this.companyName = companyName;
            this.footerString1 = footerString1;
            this.footerString2 = footerString2;
            this.printPageNumbers = inPrintPageNumbers;
            this.printDate = inPrintDate;
            this.dateOfReport = inDateOfReport;
            // The short constructor sets the report footer to an empty string and not null.
            this.reportFooter = "";
            this.columnHeaders = columnHeaders;
        }

        public BaseReportData(string reportName,
                              string inHeaderTitle,
                              string companyName,
                              Image companyLogo,
                              string footerString1,
                              string footerString2,
                              bool inPrintPageNumbers,
                              bool inPrintDate,
                              bool inPrintTable,
                              bool inPrintTotalWork, DateTime inDateOfReport,
                              string inReportFooter,
                              string inChartTitle,
                              string inChartYDataTitle,
                              string inChartXDataTitle,
                              string inTotalWorkLabel, 
                              string inFormatNumber,
                              string inFormatDate,
                              IList<string> columnHeaders) 
        {
            this.companyLogo = companyLogo;
            this.reportName = reportName;
            this.headerTitle = inHeaderTitle;
            this.companyName = companyName;
            this.footerString1 = footerString1;
            this.footerString2 = footerString2;
            this.printPageNumbers = inPrintPageNumbers;
            this.printDate = inPrintDate;
            this.dateOfReport = inDateOfReport;
            this.reportFooter = inReportFooter;
            this.chartTitle = inChartTitle;
            this.chartYDataTitle = inChartYDataTitle;
            this.chartXDataTitle = inChartXDataTitle;
            this.printTotalWork = inPrintTotalWork;
            this.printTable = inPrintTable;
            this.totalWorkLabel = inTotalWorkLabel;
            // inFormatNumber is accepted but not stored in any field.
            this.formatDate = inFormatDate;
            this.columnHeaders = columnHeaders;
        }

        public string TotalWorkLabel
        {
            get
            {
                return totalWorkLabel;
            }
        }
        public string FormatDate
        {
            get
            {
                return formatDate;
            }
        }

        public bool PrintTable
        {
            get
            {
                return printTable;
            }
        }

      
        public bool PrintTotalWork
        {
            get
            {
                return printTotalWork;
            }
        }

        public string ChartTitle
        {
            get
            {
                return chartTitle;
            }
        }

        public string ChartXDataTitle
        {
            get
            {
                return chartXDataTitle;
            }
        }

        public string ChartYDataTitle
        {
            get
            {
                return chartYDataTitle;
            }
        }

        public string ReportFooter
        {
            get
            {
                return reportFooter;
            }
        }

        public bool PrintPageNumbers
        {
            get
            {
                return printPageNumbers;
            }
        }

        public bool PrintDate
        {
            get { return printDate; }
            set { printDate = value; }
        }

        public DateTime DateOfReport
        {
            get { return dateOfReport; }
            set { dateOfReport = value; }
        }

        public IList<string> ColumnHeaders
        {
            get { return columnHeaders; }
        }

        public string CompanyName
        {
            get { return companyName; }
        }

        public string ReportName
        {
            get { return reportName; }
        }

        public string HeaderTitle
        {
            get { return headerTitle; }
        }

        /// <summary>
        /// Returns a new BMP-encoded copy cropped from the top-left corner to a 2:1 width-to-height
        /// ratio, or null when there is no logo. It is built again on every read.
        /// </summary>
        public byte[] CompanyLogo
        {
            get 
            { 
                if (this.companyLogo == null)
                {
                    return null;
                }

                int width = this.companyLogo.Width;
                int height = this.companyLogo.Height;

                int newWidth;
                int newHeight;
                // A 300x200 logo gives 300x150 and a 400x100 logo gives 200x100. The crop always
                // fits inside the source image.
                if (2 * height > width) 
                {
                    newWidth = width;
                    newHeight = newWidth / 2;
                }
                else
                {
                    newHeight = height;
                    newWidth = 2 * newHeight;
                }
                Rectangle rect = new Rectangle(0, 0, newWidth, newHeight);
                using (Bitmap src = new Bitmap(companyLogo))
                using (Bitmap target = src.Clone(rect, src.PixelFormat))
                using (MemoryStream str = new MemoryStream())
                {
                    target.Save(str, ImageFormat.Bmp);
                    return str.ToArray();
                }
            }
        }

        public string FooterString1
        {
            get { return footerString1; }
        }

        public string FooterString2
        {
            get { return footerString2; }
        }
    }
}
