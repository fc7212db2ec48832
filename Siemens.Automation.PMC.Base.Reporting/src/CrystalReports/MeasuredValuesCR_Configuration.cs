using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.Reporting.CrystalReports
{
    /// <summary>
    /// Class is used to define different setups  dor CrystalReports 
    /// used by the MeasuredValuesCR
    /// one simple default constructor
    /// </summary>
    class MeasuredValuesCR_Configuration
    {
        private string resourceName;

        public string ResourceName
        {
            get { return resourceName; }
        }

        private static readonly ILog logger = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        
        /// <summary>
        /// Only stores the resource name of the template and logs which one will be used.
        /// </summary>
        public MeasuredValuesCR_Configuration(string inResourceName)
        {
            resourceName = inResourceName;
            logger.Info("Will use template from " + resourceName);
        }
    }
}
