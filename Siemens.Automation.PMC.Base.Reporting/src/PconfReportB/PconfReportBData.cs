/*
 * Carries the data for one report of type B. The shared report metadata (titles, logo, footers,
 * page options, date and column headers) goes to BaseReportData, while the device name and its
 * parameter values are kept in public fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;

namespace Siemens.Automation.PMC.Base.Reporting.PconfReportB
{
	public class PconfReportBData : BaseReportData
	{
		public string DeviceName;
		/// <summary>
		/// The caller's dictionary is stored as the same reference, not copied, so later changes to
		/// it show up here.
		/// </summary>
		public IDictionary<string, List<PconfReportAData.ParamValue>> Parameters;
		
		/// <summary>
		/// All arguments except the last two go unchanged to the base constructor, which runs
		/// before these fields are assigned.
		/// </summary>
		public PconfReportBData(string reportName, string inHeaderTitle, string companyName, Image companyLogo,
		                        string footerString1, string footerString2, bool inPrintPageNumbers,
		                        bool inPrintDate, DateTime inDateOfReport, IList<string> columnHeaders,
		                        string deviceName, IDictionary<string, List<PconfReportAData.ParamValue>> parameters) : 
		                        		base(reportName, inHeaderTitle, companyName, companyLogo, footerString1, 
		                        		     footerString2, inPrintPageNumbers, inPrintDate, inDateOfReport, columnHeaders)
		{
			this.DeviceName = deviceName;
			this.Parameters = parameters;
		}
	}
}
