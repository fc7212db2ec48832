using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Siemens.Automation.PMC.Utils.Logging {
	/// <exclude />
	public class LoggingHelpers {
		/// <summary>
		/// Only static members are used, so construction is blocked.
		/// </summary>
		private LoggingHelpers() {

		}
		/// <summary>
		/// Gets the name of the logger.
		/// </summary>
		/// <returns>Name of the logger.</returns>
		public static string GetLoggerName(MethodBase methodBase) {
			// Strips the namespace prefix only when it is at the very start; other type names come
			// back whole.
			string result = methodBase.DeclaringType.FullName;

			if (result.StartsWith("Siemens.Automation.PMC.")) {
				result = result.Substring("Siemens.Automation.PMC.".Length);
			}
			return result;
		}

	}
}
