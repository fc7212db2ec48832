using System;
using System.Drawing;

namespace Siemens.Automation.PMC.Base.Reporting.PconfReportA
{
    /// <summary>
    /// Settings for one report, with each property that has a default starting from it. Strings
    /// default to empty apart from HeaderTitle, which stays null until it is set. DoPrintDate and
    /// DoPrintPageNumbers default to true.
    /// </summary>
    public class PconfReportAConfig
    {
        /// <param name="title">This is shown on the top and not bold.</param>
        /// <param name="headerTitle">This is shown in bold under the title. </param>
        /// <param name="deviceName">This text is shown on the lower left 
        /// of each page below the header table on the bottom.</param>
        /// <param name="doPrintDate">Set to true if you want the current date 
        /// (DateTime.Now) to appear on each page.</param>
        /// <param name="doPrintPageNumbers">Set to true if you want the page 
        /// numbers to appear on each page.</param>
        /// <param name="headerSmallText">This is the second of the three 
        /// lines in a small font.</param>
        /// <param name="headerLogo">This logo appears in the right most 
        /// column of header.</param>
        /// <param name="footerTextLeft">This is shown? on the bottom 
        /// of each page //in the left corner.</param>
        /// <param name="footerTextRight">This is shown in the right 
        /// corner of the footer of each page.</param>
        /// <param name="printerName"> if doPrint == true the report 
        /// will be printed by the named printer.</param>
        public PconfReportAConfig(string deviceName)
        {
            this.deviceName = deviceName;
        }

        /// <summary>
        /// Using this constructor switches printing on and names the printer to use.
        /// </summary>
        public PconfReportAConfig(string deviceName, string printerName)
        {
            this.deviceName = deviceName;
            this.doPrint = true;
            this.printerName = printerName;
        }

        /// <summary>
        /// Sets the print flag and the output path explicitly. The parameter outputFileName is read
        /// back through the OutputFilePath property.
        /// </summary>
        public PconfReportAConfig(string deviceName, bool doPrint, string outputFileName, string printerName)
        {
            this.deviceName = deviceName;
            this.doPrint = doPrint;
            this.outputFileName = outputFileName;
            this.printerName = printerName;
        }

        string title = "";

        /// <summary>
        /// This string appears in the header table on top in a normal font size.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        string headerTitle;

        /// <summary>
        /// This string appears in the header table on top in a bigger font size.
        /// </summary>
        public string HeaderTitle
        {
            get { return headerTitle; }
            set { headerTitle = value; }
        }

        string deviceName = "";

        /// <summary>
        /// This text is shown on the lower left of each page
        /// below the header table on the bottom.
        /// </summary>
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        bool doPrintDate = true;

        /// <summary>
        /// Set to true if you want the current date (DateTime.Now) 
        /// to appear on each page.
        /// </summary>
        public bool DoPrintDate
        {
            get { return doPrintDate; }
            set { doPrintDate = value; }
        }

        bool doPrintPageNumbers = true;

        /// <summary>
        /// Set to true if you want the page numbers to appear 
        /// on each page.
        /// </summary>
        public bool DoPrintPageNumbers
        {
            get { return doPrintPageNumbers; }
            set { doPrintPageNumbers = value; }
        }

        /// <summary>
        /// Stays false unless a constructor or the setter turns it on.
        /// </summary>
        bool doPrint;

        public bool DoPrint
        {
            get { return doPrint; }
            set { doPrint = value; }
        }

        string outputFileName = "";

        public string OutputFilePath
        {
            get { return outputFileName; }
            set { outputFileName = value; }
        }

        string headerSmallText = "";

        /// <summary>
        /// This is the second of the three lines in the header.
        /// </summary>
        public string HeaderSmallText
        {
            get { return headerSmallText; }
            set { headerSmallText = value; }
        }


        Image headerLogo;

        /// <summary>
        /// This logo appears in the right most column of the header.
        /// </summary>
        public Image HeaderLogo
        {
            get { return headerLogo; }
            set { headerLogo = value; }
        }

        string footerTextLeft = "";

        /// <summary>
        /// This is shown on the bottom of each page in the left corner.
        /// </summary>
        public string FooterTextLeft
        {
            get { return footerTextLeft; }
            set { footerTextLeft = value; }
        }

        string footerTextRight = "";

        /// <summary>
        /// This is shown in the right corner of the footer of each page.
        /// </summary>
        public string FooterTextRight
        {
            get { return footerTextRight; }
            set { footerTextRight = value; }
        }

        string printerName = "";

        /// <summary>
        /// if doPrint == true the report will be printed
        /// by the named printer.
        /// </summary>
        public string PrinterName
        {
            get { return printerName; }
            set { printerName = value; }
        }
    }
}
