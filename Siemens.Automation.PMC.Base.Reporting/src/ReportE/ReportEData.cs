/*
 * Carries the data for one curve-diagram report: a main diagram, a list of sub diagrams and a
 * limit value, on top of the title, header, footer, chart and format fields that BaseReportData
 * handles. Of the three fields added here, only LimitValue can change after construction.
 */
using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Reporting.CrystalReports;

namespace Siemens.Automation.PMC.Base.Reporting.ReportE
{
    public class ReportEData : BaseReportData {
 

        private CurveDiagramData mainDiagram;

        /// <summary>
        /// Refers to the list passed to the constructor, so later changes the caller makes to that
        /// list show through SubDiagrams.
        /// </summary>
        private IList<CurveDiagramData> subDiagrams;




        private double limitValue;

        public CurveDiagramData MainDiagram
        {
            get { return mainDiagram; }
        }

        public IList<CurveDiagramData> SubDiagrams
        {
            get { return subDiagrams; }
        }



        public double LimitValue
        {
            get { return limitValue; }
            set { limitValue = value; }
        }



        /// <summary>
        /// The base constructor takes the table and total-work flags before the report date, an
        /// order that differs from this constructor's parameters. The diagram arguments are stored
        /// without null checks.
        /// </summary>
        public ReportEData(string inTitle,
                string inHeaderTitle,
                string inHeaderText,
                System.Drawing.Image inHeaderLogo,
                string inFooterString1,
                string inFooterString2,
                bool inDoPrintPageNumbers, bool inDoPrintDate, DateTime inReportDate,
                bool inDoPrintTable, bool inDoPrintTotalWork,
                string inReportFooter, string inChartTitle, string inChartYDataTitle, string inChartXDataTitle,
                string inTotalWorkLabel, string inFormatNumber, string inFormatDate,double inlimitValue,
                CurveDiagramData inMainDiagram,
                IList<CurveDiagramData> inSubDiagrams,
                IList<string> columnHeaders

    )
            : base(inTitle,
                inHeaderTitle, inHeaderText, inHeaderLogo,
                inFooterString1, inFooterString2,
                inDoPrintPageNumbers, inDoPrintDate, inDoPrintTable, inDoPrintTotalWork,
                inReportDate,
                inReportFooter, inChartTitle, inChartYDataTitle, inChartXDataTitle,
                inTotalWorkLabel, inFormatNumber, inFormatDate,columnHeaders)
        {
            mainDiagram = inMainDiagram;
            subDiagrams = inSubDiagrams;
          
            limitValue = inlimitValue;


        }


    }

}
