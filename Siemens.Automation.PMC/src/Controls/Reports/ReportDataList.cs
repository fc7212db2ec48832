using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Reports
{
    /// <summary>
    /// The properties of one device for the properties report, under the device's name.
    /// </summary>
    public class ReportDataList
    {
        public string Name { get; set; }

        public List<AllPropertiesReportData> Properties { get; set; }
    }
}
