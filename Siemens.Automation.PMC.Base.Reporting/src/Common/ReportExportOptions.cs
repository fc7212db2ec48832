/*
 * Holds how one rendered report leaves the program: whether it is printed and on which printer,
 * and whether and where a PDF file is written. Instances come only from the static factories,
 * which set the file name, printer name and print flag once; only the page range can change
 * afterwards. Callers read ShouldPrint, PrinterName and ShouldOutputToFile. Reading OutputStream
 * creates the file and falls back to a name with random digits when the first file cannot be
 * created.
 */
using log4net;
using System;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Util.IO;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;

namespace Siemens.Automation.PMC.Base.Reporting.Common
{

    public class ReportExportOptions
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public enum OptionsType
        {

            PrintOptions,
            ExportOptions
        }



        private string printerName = null;
        private string outputFilename = null;
        private bool doPrint;
        private int firstPage = 1;
        /// <summary>
        /// The page range is not checked, so nothing keeps FirstPage at or below LastPage or above
        /// zero.
        /// </summary>
        private int lastPage = 999;

        private string ENDING = ".pdf";



        /// <summary>
        /// Private so that every instance comes from one of the factories, which decide the print
        /// flag and fill both names.
        /// </summary>
        private ReportExportOptions(string fileName, string inPrinterName, bool inDoPrint)
        {
            doPrint = inDoPrint;
            this.outputFilename = fileName;
            this.printerName = inPrinterName;



        }

        public string PrinterName
        {
            get
            {
                return printerName;
            }
        }

        public bool ShouldPrint
        {
            get
            {
                return doPrint;
            }
        }

        /// <summary>
        /// Throws if the file name is null. CreatePrintOutputOptions passes an empty name, so it
        /// does not count as file output.
        /// </summary>
        public bool ShouldOutputToFile
        {
            get
            {
                return !(outputFilename.Length == 0);
            }
        }

        /// <summary>
        /// Each read creates a new file, and File.Create truncates an existing one; the caller owns
        /// the returned stream. If the first attempt throws, a warning is logged and a second,
        /// randomly suffixed name is tried; an exception from that second attempt propagates.
        /// </summary>
        public Stream OutputStream
        {
            get
            {
                string fn = GetName(false);
                try
                {
                    return CreateStream(fn);
                }
                catch (Exception)
                {
                    logger.Warn("Could not open file '" + fn + "'.");
                    return CreateStream(GetName(true));
                }
            }
        }

        /// <summary>
        /// Builds the file name used for the export, ending in .pdf.
        /// </summary>
        /// <param name="backup">if true, appends a random number to the filename.</param>
        /// <returns>Filename to use when exporting report.</returns>
        private string GetName(bool backup)
        {
            string fn = outputFilename;


            // With no name, for example from CreatePrintOutputOptions, the base becomes Temp_,
            // giving Temp_.pdf relative to the current directory.
            if (fn == null || fn.Length == 0)
            {
                fn = "Temp_";

            }
            string appendLast = "";
            if (backup)
            {
                Random rn = new Random();
                appendLast = "" + rn.Next();
            }




            // Only a trailing .pdf is stripped, so the extension is not doubled and any random
            // digits go before it: report.pdf as backup becomes report, then the digits, then
            // .pdf, while report.pdf.bak becomes report.pdf.bak.pdf.
            int ix = fn.LastIndexOf(ENDING);
            if (ix >= 0 && ix == fn.Length - ENDING.Length)
            {
                fn = fn.Substring(0, fn.Length - ENDING.Length);
            }
            fn += appendLast;
            fn += ENDING;


            return fn;
        }


        private Stream CreateStream(string filename)
        {
            return File.Create(filename);
        }

        /// <summary>        
        /// First page to print. Default: 1   
        /// </summary> 
        public int FirstPage
        {
            get
            {
                return this.firstPage;
            }
            set
            {
                this.firstPage = value;
            }
        }

        /// <summary>        
        /// Last page to print. Default: 999  
        /// </summary>
        public int LastPage
        {
            get
            {
                return this.lastPage;
            }
            set
            {
                this.lastPage = value;
            }
        }

        /// <summary>
        /// The empty file name makes ShouldOutputToFile false.
        /// </summary>
        public static ReportExportOptions CreatePrintOutputOptions(string printerName)
        {
            return new ReportExportOptions("", printerName, true);
        }


        public static ReportExportOptions CreatePDFOutputOptions(string outputFilename)
        {

            return new ReportExportOptions(outputFilename, "", false);
        }


        /// <summary>
        /// Placeholders in the output path are expanded with the trigger time. Printing is on only
        /// for tasks implementing IPrintableTask whose UsePrinter is set, and the printer is the
        /// default that a new PrintDocument reports.
        /// </summary>
        public static ReportExportOptions CreateOptions(DataProcessTask t, DateTime triggerTime)
        {
            string outputfilnename = FileName.CreateFromPlaceHoldersExpression(t.OutputFilePath, triggerTime);
            bool usePrinter = false;
            IPrintableTask ipt = t as IPrintableTask;
            if (ipt != null)
            {
                usePrinter = ipt.UsePrinter;
            }
            string printername = (new PrintDocument()).PrinterSettings.PrinterName;
            return new ReportExportOptions(outputfilnename, printername, usePrinter);
        }

        /// <summary>
        /// Unlike the overload above, DoPrint alone decides printing. The configured printer is
        /// used unless its name is null or empty, in which case the default printer is used.
        /// </summary>
        public static ReportExportOptions CreateOptions(PconfReportAConfig t, DateTime triggerTime)
        {
            string outputfilnename = FileName.CreateFromPlaceHoldersExpression(t.OutputFilePath, triggerTime);
           
            bool usePrinter = true;
            usePrinter = t.DoPrint;
            
            string printername = "";
            if (string.IsNullOrEmpty(t.PrinterName))
            {
                printername = (new PrintDocument()).PrinterSettings.PrinterName;
            }
            else {
                printername = t.PrinterName;
            }
            return new ReportExportOptions(outputfilnename, printername, usePrinter);
        }



        /// <summary>
        /// Describes only the file side; printer settings are left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder resultat = new StringBuilder();

            if (ShouldOutputToFile)
            {
                resultat.Append("Fileoutput: ");
                resultat.Append(outputFilename);
            }
            else
            {
                resultat.Append("No file output");
            }

            return resultat.ToString();
        }








    }














}
