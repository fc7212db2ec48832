using System;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Base.Util.Logging
{
    public class LoggingHelpers
    {
        // this class is only meant to contain static methods.
        // make constructor private to prohibit instantiation
        private LoggingHelpers() { }

        /// <summary>
        /// Gets the name of the logger.
        /// expa. MethodBase.GetCurrentMethod().DeclaringType = "Siemens.Automation.PMC.Omi.Ui.MainForm"
        ///       GetLoggerName() returns "Omi.Ui.MainForm"
        /// </summary>
        /// <param name="methodBase">The method base.</param>
        /// <returns>the logger name</returns>
        public static string GetLoggerName(MethodBase methodBase)
        {
            string name = methodBase.DeclaringType.FullName;
            // Only the exact prefix with its trailing dot is stripped. Other names are returned
            // unchanged, and a null DeclaringType throws.
            if (name.StartsWith("Siemens.Automation.PMC."))
            {
                name = name.Substring("Siemens.Automation.PMC.".Length);
            }
            return name;
        }
    }
}
