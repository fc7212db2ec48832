using System;
using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;

namespace Siemens.Automation.PMC.Base.Reporting.ReportC
{
    /// <summary>
    /// This class provides all non-changing information
    /// like the reports title or the information displayed in the page header
    /// </summary>
    public class ReportCData : BaseReportData
    {
        private Curve2D myCurve;

        private double totalWork;
        
        private DateTime startDate;
        private DateTime endDate;
        
        /// <summary>
        /// The total work that was performed in this curve. Used to be shown in a text field at the top of the report.
        /// </summary>
        public double TotalWork
        {
            get
            {
                return totalWork;
            }
        }

        /// <summary>
        /// Exact start date of the time span the curve represents.
        /// </summary>
        public DateTime StartDate
        {
            get 
            { 
                return this.startDate; 
            }
        }

        /// <summary>
        /// EXact end date of the time span the curve represents.
        /// </summary>
        public DateTime EndDate
        {
            get 
            {
                return this.endDate; 
            }
        }

        public Curve2D Curve
        {
            get { return myCurve; }
        }

        /// <summary>
        /// Constructor with all parameters needed. When one is missing make shure to 
        /// set doPrintDate  and/or doPrintTotalWork to false.
        /// </summary>
        /// <param name="inTitle">Not used anywhere</param>
        /// <param name="inHeaderTitle">This title is shown in the header</param>
        /// <param name="inHeaderText">This text is shown in the header</param>
        /// <param name="inHeaderLogo">This logo is shown in the header</param>
        /// <param name="inFooterString1"> Not used </param>
        /// <param name="inFooterString2">This text appears in the footer on 
        /// the bottom right. It might be something like "powered by EVS" or 
        /// include a page counter.</param>
        /// <param name="inDoPrintPageNumbers">If true the page numbers will 
        /// be printed.</param>
        /// <param name="inDoPrintDate">If true the date field will be 
        /// shown.</param>
        /// <param name="inReportDate">This is the date that will be shown 
        /// in the header.</param>
        /// <param name="inDoPrintTable">When set to false, the table showing 
        /// the data is not displayed</param>
        /// <param name="inDoPrintTotalWork">When set to false, a field above 
        /// table showing total power consumption is not displayed</param>
        /// <param name="inReportFooter">This text is shown below the 
        /// table an can be something like "confidential".</param>
        /// <param name="inChartTitle">This title is shown above the 
        /// chart</param>
        /// <param name="inChartYDataTitle">This text is aligned to the 
        /// rotated by 90 degree and appears on the left side of the chart 
        /// (Y-Axis)</param>
        /// <param name="inChartXDataTitle">This title is shown below the 
        /// chart (X-Axis)</param>
        /// <param name="inTotalWorkLabel">This text is usually something 
        /// like "generated work [kWh]</param>
        /// <param name="inFormatNumber">Use a .net NumberFormat string to 
        /// define how numbers should be displayed inside the table </param>
        /// <param name="inFormatDate">Use a .net DateFormat string to define 
        /// how date values are displayed in the table</param>
        /// <param name="inCurve">This curve will be shown and the data 
        /// will be presented in the table.</param>
        /// <param name="inTotalWork">This total work is shown above the 
        /// table. It is intended for any calculation (energy consumption, 
        /// revenue, etc....).</param>
        /// <param name="inStartDate">The exact start date of the span the 
        /// curve represents.</param>
        /// <param name="inEndDate">The exact end date of the span the curve
        /// represents.</param>
        public ReportCData(string inTitle,
                          string inHeaderTitle,
                          string inHeaderText,
                          Image inHeaderLogo,
                          string inFooterString1,
                          string inFooterString2,
                          bool inDoPrintPageNumbers,
                          bool inDoPrintDate, DateTime inReportDate,
                          bool inDoPrintTable,
                          bool inDoPrintTotalWork,
                          string inReportFooter,
                          
                          string inChartTitle,
                          string inChartYDataTitle,
                          string inChartXDataTitle,
                          string inTotalWorkLabel, 
                          string inFormatNumber,
                          string inFormatDate,
                          Curve2D inCurve,
                          double inTotalWork,
                          DateTime inStartDate,
                          DateTime inEndDate, IList<string> columnHeaders) :
            
            base(inTitle, inHeaderTitle, inHeaderText, inHeaderLogo, inFooterString1, inFooterString2, 
                 inDoPrintPageNumbers, inDoPrintDate, inDoPrintTable, inDoPrintTotalWork, 
                 inReportDate, inReportFooter,
                 inChartTitle, inChartYDataTitle, inChartXDataTitle, inTotalWorkLabel, 
                 inFormatNumber, inFormatDate, columnHeaders) 
        {
            // Curve, dates and total work are stored as given, with no check that the start is
            // before the end or that the curve is not null.
            this.myCurve = inCurve;
            this.startDate = inStartDate;
            this.endDate = inEndDate;
            this.totalWork = inTotalWork;

        }        
    }
}
