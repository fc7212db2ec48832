/*
 * Reads a company name for reports from a text file.
 */
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using Siemens.Automation.PMC.Base.Util;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{   
    internal static class ReportLoader
    {      
        /// <summary>
        /// Returns only the first line, cut to at most 10 characters, so "ABCDEFGHIJKL" becomes
        /// "ABCDEFGHIJ"; an empty file gives null.
        /// </summary>
        private static string readCompanyName(string companyNameFile)
        {
            using (StreamReader sr = new StreamReader(companyNameFile))
            {
                string companyName = sr.ReadLine();
                if (companyName != null && companyName.Length > 10)
                    companyName = companyName.Substring(0, 10);

                return companyName;
            } 
        }
    }
}
