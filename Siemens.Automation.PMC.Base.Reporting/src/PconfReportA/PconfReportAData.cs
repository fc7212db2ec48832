/*
 * Report data for a device's parameter list: the base report settings plus a device name and a
 * flat list of ParamValue entries, each holding a category, a name and a value text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;

namespace Siemens.Automation.PMC.Base.Reporting.PconfReportA
{
    public class PconfReportAData : Base.Reporting.Common.BaseReportData
    {
        public string DeviceName;
        public IList<ParamValue> Parameters;

        public PconfReportAData(string reportName, string inHeaderTitle, string companyName, Image companyLogo, string footerString1, string footerString2, bool inPrintPageNumbers, bool inPrintDate, DateTime inDateOfReport, IList<string> columnHeaders, string deviceName, IList<ParamValue> parameters)
            : base(reportName, inHeaderTitle, companyName, companyLogo, footerString1, footerString2, inPrintPageNumbers, inPrintDate, inDateOfReport, columnHeaders)
        {
            DeviceName = deviceName;
            Parameters = parameters;
        }

        /// <summary>
        /// The constructor replaces any null category, name or value with an empty string, so
        /// readers such as the grouped table rows in the PconfReportB formatter start out with
        /// non-null texts.
        /// </summary>
        public class ParamValue
        {
            public string Category;
            public string Name;
            public string Value;

            public ParamValue(string category, string name, string value)
            {
                if (category == null) Category = "";
                else Category = category;
                if (name == null) Name = "";
                else Name = name;
                if (value == null) Value = "";
                else Value = value;
            }
        }
    }
}
