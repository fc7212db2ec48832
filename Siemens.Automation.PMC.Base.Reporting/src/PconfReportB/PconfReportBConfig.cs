#region Using

#endregion

namespace Siemens.Automation.PMC.Base.Reporting.PconfReportB
{
    /// <summary>
    /// Holds no settings; construction has no effect.
    /// </summary>
    public class PconfReportBConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PconfReportBConfig"/> class.
        /// </summary>
        public PconfReportBConfig()
        {
        }
    }
}
