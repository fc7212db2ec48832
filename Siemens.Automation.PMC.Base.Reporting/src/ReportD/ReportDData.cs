using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.DOM.Tasks.ReportD;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;
using Siemens.Automation.PMC.Base.Reporting.Common;

using Siemens.Automation.PMC.Base.Util.Logging;
namespace Siemens.Automation.PMC.Base.Reporting.ReportD
{
    /// <summary>
    /// Class for holding the data needed for the report.
    /// For reporting we also need less information,
    /// we need the type of ReportDTask and not the type of Curves.
    /// 
    /// If data is transferred from the RTReportDTask to an other format simply pass an
    /// object of this Type
    /// </summary>
    public class ReportDData : BaseReportData
    {
        /// <summary>
        /// Input for a ReportD chart report: general layout data goes to the base class, this class
        /// keeps only the x axis scaling and the curves.
        /// </summary>
        private IList<Curve> curves = null;

        private ScalingXAxis scalingXAxis; //Scalingtype

        public ScalingXAxis Scaling
        {
            get 
            {
                return scalingXAxis;
            }
        }

        // describes the data that should be plotted
        // for each curve there will be an object in this collection
        public IList<Curve> Curves
        {
            get
            {
                return this.curves;
            }
        }

        /// <summary>
        /// Arguments are passed on to the base constructor in a different order than declared here;
        /// keep both lists in step when adding parameters.
        /// </summary>
        public ReportDData(
            // General Report Data:
            string inTitle, //Title of Report
            string inHeaderTitle, //The Report Header

            string inHeaderText,   // Text displayed in the report header

            Image  inHeaderLogo,    //Logo displayed in the report header
            
            string inFooterString1, //Of two Texts displayed in the report Footer

            string inFooterString2,

            bool inDoPrintPageNumbers,   // print page numbers

            bool inDoPrintDate,  // print report date

            DateTime inReportDate,

            bool inDoPrintTable,  // print a table with the values behind the graph

            bool inDoPrintTotalWork,                 // print total work

            string inReportFooter,

            // Specific data for inType = ReportType.ReportD:
            string inChartTitle,   // e.g. "Report: Machine n: Working hours / Axis 1 Absoluteposition Feedback / Cannel Spindle actual value"

            string inChartYDataTitle,

            string inChartXDataTitle,

            string inTotalWorkLabel,

            string inFormatNumber,

            string inFormatDate,

            ScalingXAxis inScaling,    // Scaling = Month / Week / Year / Day / Hour

            IList<Curve> inCurves, IList<string> columnHeaders
            
        )
            : base(inTitle, inHeaderTitle, inHeaderText, inHeaderLogo, inFooterString1, inFooterString2, inDoPrintPageNumbers, inDoPrintDate, inDoPrintTable, inDoPrintTotalWork, inReportDate, inReportFooter, inChartTitle, inChartYDataTitle, inChartXDataTitle, inTotalWorkLabel, inFormatNumber, inFormatDate, columnHeaders)
        {
            this.scalingXAxis = inScaling;
            // The curve list is kept as passed in, so later changes by the caller are seen by the
            // report.
            this.curves = inCurves;
        }
    }
}
