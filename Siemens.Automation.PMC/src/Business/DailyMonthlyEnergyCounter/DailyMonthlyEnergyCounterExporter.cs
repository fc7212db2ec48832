/*
 * Writes daily and monthly energy counters into one CSV file through CsvExporter. Export can start
 * with a device row. It then writes each non-null counter list as a section: a marker row with "#"
 * in the first cell and the localized section label in the second, a row of column names, then one
 * numbered row per counter. Every row has four cells. DailyMonthlyEnergyCounterReader relies on
 * this shape when it finds sections by the "#" marker and checks the column-name row.
 */
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    public static class DailyMonthlyEnergyCounterExporter
    {
        public static void Export(DailyMonthlyEnergyCounters dailyMonthlyEnergyCounters, DailyMonthlyEnergyCounterExportType exportType, CultureInfo culture, string fileName, string separator = null,uint fromOid = 0, Devices.Device mDevice = null)
        {

            // Any type other than None creates a new file and writes the device row; None passes
            // false to CsvExporter and skips that row.
            var isNewFile = exportType != DailyMonthlyEnergyCounterExportType.None;
            var csvExporter = new CsvExporter(Siemens.Automation.PMC.Properties.Resource.DailyMonthlyEnergyCounters, culture, separator, isNewFile);


         
            if (exportType != DailyMonthlyEnergyCounterExportType.None)
            {
                    // mDevice must not be null here, because its name fills the device header row.
                    var id = new DailyMonthlyEnergyCounterId(Devices.IMData.NullData);
                    var header = new List<string> { "#", mDevice.Name, "", "" };
                    csvExporter.AddRow(header);
            }

            int count = 0;
            if (dailyMonthlyEnergyCounters.DailyEnergyCounters != null)
            {
                csvExporter.AddRow(GetSepRowData(Siemens.Automation.PMC.Properties.Resource.DailyMonthlyEnergyCounter_DailyData, culture));
                // Column names here use CultureInfo.CurrentCulture, not the culture argument that
                // formats the cell values.
                csvExporter.AddRow(ReadDailyMonthlyEnergyCounterColumns.GetColumnNames(CultureInfo.CurrentCulture));
                foreach (var energyCounter in dailyMonthlyEnergyCounters.DailyEnergyCounters)
                {
                    ++count;
                    csvExporter.AddRow(GetData(energyCounter, culture,count,true));
                }
            }
            // Numbering restarts for the monthly section. For example, 65 daily rows are numbered
            // 1 to 65 and the monthly rows start again at 1.
            count = 0;
            if (dailyMonthlyEnergyCounters.MonthlyEnergyCounters != null)
            {
                csvExporter.AddRow(GetSepRowData(Siemens.Automation.PMC.Properties.Resource.DailyMonthlyEnergyCounter_MonthlyData, culture));
                csvExporter.AddRow(ReadDailyMonthlyEnergyCounterColumns.GetColumnNames(CultureInfo.CurrentCulture));
                foreach (var energyCounter in dailyMonthlyEnergyCounters.MonthlyEnergyCounters)
                {
                    ++count;
                    csvExporter.AddRow(GetData(energyCounter, culture,count,false));
                }
            }

            // Only Append adds to an existing file; every other type, including None, passes
            // false.
            csvExporter.Export(fileName, exportType == DailyMonthlyEnergyCounterExportType.Append);
        }

        #region Private Methods
        
        /// <summary>
        /// Pads the marker row to four cells to match the data rows; ToString(culture) on a string
        /// returns the same text.
        /// </summary>
        static IEnumerable<string> GetSepRowData(string dataType, CultureInfo culture)
        {
            yield return "#";
            yield return dataType.ToString(culture);
            yield return "";
            yield return "";
        }

        static IEnumerable<string> GetData(EnergyCounter energyCounter, CultureInfo culture,int actNumber,bool isDaily)
        {
            yield return actNumber.ToString(culture);
            var t = energyCounter.Timestamp;
            // The format "d" gives the culture's short date for daily rows, and "y" gives its
            // year-month pattern for monthly rows.
            yield return t.ToString(isDaily ? "d" : "y", culture);
            yield return energyCounter.WorkPortionTariff1.ToString(culture);
            yield return energyCounter.WorkPortionTariff2.ToString(culture);
        }



        #endregion
    }
}
