using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Reports
{
    /// <summary>
    /// One property of the properties report with its tree level and child properties.
    /// </summary>
    public class AllPropertiesReportData
    {
        public string Name { get; set; }

        public int Level { get; set; }

        public object Value { get; set; }

        public List<AllPropertiesReportData> Children { get; set; }
    }
}
