/*
 * Part of a static partial class that holds one shared, string-keyed table of ConversionInfo
 * entries.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public static partial class InternalToExternalConversionInfos
    {
        /// <summary>
        /// Public, static and writable, so all callers share this table and any of them may replace
        /// it.
        /// </summary>
        public static Dictionary<string, InternalToExternalConversionInfos.ConversionInfo> DataPointConversionInfos;
    }
}
