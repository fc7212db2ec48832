/*
 * Trace message severities, each with a LocalizedName attribute and a fixed value from 0 to 2.
 */
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    public enum TraceMessageType
    {
        [LocalizedName("Information")]
        Information = 0,
        [LocalizedName("Warning")]
        Warning = 1,
        [LocalizedName("Error")]
        Error = 2,
    }
}
