/*
 * Supplies the localized column-name row used by both the exporter and the reader. Also provides a
 * culture parser that reports failure instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    public static class ReadDailyMonthlyEnergyCounterColumns
    {
       
        /// <summary>
        /// Resourcemanager needs to be invoked outside to prevent culture issues
        /// </summary>

        private static ResourceManager resourceManager = new ResourceManager("Siemens.Automation.PMC.Properties.Resource", typeof(Resource).Assembly);

        /// <summary>
        /// Yields four names in a fixed order matching the data cells, with "(Wh)" appended to the
        /// two tariff names. The reader compares this sequence with a file row cell by cell, so any
        /// change in text or order stops previously written files from matching.
        /// </summary>
        public static IEnumerable<string> GetColumnNames(CultureInfo culture)
        {
            yield return resourceManager.GetString("DailyMonthlyEnergyCounter_ColumnData_Number", culture);
            yield return resourceManager.GetString("DailyMonthlyEnergyCounter_ColumnData_Timestamp", culture);
            yield return resourceManager.GetString("DailyMonthlyEnergyCounter_ColumnData_ET1", culture) + "(Wh)";
            yield return resourceManager.GetString("DailyMonthlyEnergyCounter_ColumnData_ET2", culture) + "(Wh)";

        }

        /// <summary>
        /// Any exception from the CultureInfo constructor, for example for null or an unknown name,
        /// gives false with a null result.
        /// </summary>
        public static bool TryParseCulture(string value, out CultureInfo parsedValue)
        {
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
    }
}
