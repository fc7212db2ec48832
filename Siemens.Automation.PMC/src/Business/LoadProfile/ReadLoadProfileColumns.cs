/*
 * Lists the column keys used as CSV headers for load profiles. The keys double as resource names
 * for localized header text. The parameterless overload gives the 11 energy columns. The versioned
 * overload gives the power columns: 21 for Version_1_0 and 33 for Version_1_2, where the formatted
 * timestamp, power factors and single flags are added. LoadProfileExporter.GetData must produce
 * its cells in this order. Culture name parsing for the id line is also provided.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using log4net;

namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public static class ReadLoadProfileColumns
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public methods

        public static IEnumerable<string> GetColumnNames()
        {
            yield return "TimestampActPeriod";
            yield return "FormattedTimestampActPeriod";
            yield return "ObjectID";
            yield return "ENERGY_KWH_IMPORT";
            yield return "ENERGY_KWH_EXPORT";
            yield return "ENERGY_KWH_IMPORT_T1";
            yield return "ENERGY_KWH_IMPORT_T2";
            yield return "ENERGY_KWH_EXPORT_T1";
            yield return "ENERGY_KWH_EXPORT_T2";
            yield return "ProfilePeriodLength";
            yield return "InformationFlag";
        }

        public static IEnumerable<string> GetColumnNames(LoadProfileFormatVersion format)
        {
            yield return "TimestampActPeriod";
            // The formatted timestamp column exists only from Version_1_2 on.
            if (format >= LoadProfileFormatVersion.Version_1_2)
            {
                yield return "FormattedTimestampActPeriod";
            }
            yield return "ObjectID";
            yield return "AVG_WH_IMPORT";
            yield return "AVG_WH_EXPORT";
            yield return "AVG_VARH_IMPORT";
            yield return "AVG_VARH_EXPORT";
            yield return "AVG_VA";
            yield return "CUM_WH_IMPORT";
            yield return "CUM_WH_EXPORT";
            yield return "CUM_VARH_IMPORT";
            yield return "CUM_VARH_EXPORT";
            yield return "CUM_VA";
            yield return "MAX_RMS_WH_POWER";
            yield return "MIN_RMS_WH_POWER";
            yield return "MAX_RMS_VARH_POWER";
            yield return "MIN_RMS_VARH_POWER";
            yield return "MAX_RMS_VA_POWER";
            yield return "MIN_RMS_VA_POWER";
            // Version_1_0 has neither power factor columns nor single flag columns.
            if (format > LoadProfileFormatVersion.Version_1_0)
            {
                yield return "POWER_FACTOR_IMPORT";
                yield return "POWER_FACTOR_EXPORT";
            }
            yield return "ProfilePeriodLength";
            yield return "ProfileSubintervalLength";
            yield return "InformationFlag";
            if (format > LoadProfileFormatVersion.Version_1_0)
            {
                yield return "FLAG_DATE_TIME_SYNC";
                yield return "FLAG_TOO_MUCH_POWER";
                yield return "FLAG_AUXPOWER_FAIL";
                yield return "FLAG_WRONG_SUBPERIOD";
                yield return "FLAG_PERIOD_TOO_SHORT";
                yield return "FLAG_QN_MEASURED";
                yield return "FLAG_Q1_MEASURED";
                yield return "FLAG_QTOT_MEASURED";
                yield return "FLAG_QMIXED_MEASURED";
            }
        }

        public static bool TryParseCulture(string value, out CultureInfo parsedValue)
        {
            // Any exception, including one from a null or unknown name, is turned into a false
            // result with a null culture.
            try
            {
                parsedValue = new CultureInfo(value);
                return true;
            }
            catch (Exception)
            {
                parsedValue = null;
                return false;
            }
        }

        #endregion
    }
}
