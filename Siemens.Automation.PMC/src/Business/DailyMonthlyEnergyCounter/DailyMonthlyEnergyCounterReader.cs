/*
 * Imports daily and monthly energy counters from a CSV file into a DailyMonthlyEnergyCounters
 * collection. The one-argument constructor reads the sectioned format that
 * DailyMonthlyEnergyCounterExporter writes. It checks the common header's format version, then
 * walks the rows, switching section at each "#" marker row and adding numbered rows to the daily
 * or monthly list. The two-argument constructor reads a flat file of dated rows instead. It takes
 * up to the last 65 rows as daily counters and sums rows per calendar month to build the monthly
 * ones. Results and error flags are exposed as properties once construction finishes.
 */
using NodaTime.Text;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Automation.PMC.Properties;
using System.Resources;

namespace Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter
{
    public class DailyMonthlyEnergyCounterReader
    {
        #region properties
        public EnergyCounter.DailyMonthlyEnergyCounterFormatVersion FormatVersion { get; private set; }

        public DailyMonthlyEnergyCounterId DailyMonthlyEnergyCounterId { get; private set; }
        public DailyMonthlyEnergyCounters impDataCollection { get; private set; }
        public List<string[]> Data { get; private set; }
        /// <summary>
        /// Holds the last row read by either constructor, set as a side effect of their loops.
        /// </summary>
        public string[] rowData { get; private set; }
        public uint LastOid { get; private set; }
        /// <summary>
        /// Set when a section's column-name row does not match, which stops reading. Also set when
        /// a numbered row appears outside a known section, in which case reading continues.
        /// </summary>
        public bool DataCorrupted { get; private set; }
        public bool HeaderCorrupted { get; private set; }
        #endregion

        private enum DailyMonthlyEnergyCounterReaderDataType
        {
            Ignorable,
            Daily,
            Monthly,
        }

        /// <summary>
        /// Size of the window of trailing rows that the flat-file constructor reads as daily
        /// counters.
        /// </summary>
        private const int m_NbOfDailyCounters = 65;
        private const int m_NbOfMountlyCounters = 25;
        /// <summary>
        /// Timestamps containing marzUni are rewritten to use marzOri before parsing, so the month
        /// name can match the file culture's month names.
        /// </summary>
        private const string marzUni = "MĂ¤rz";
        private const string marzOri = "März";

        public  DailyMonthlyEnergyCounterReader(ICsvImporter csvImporter)
        {
            // The expected version is the enum member named by the resource text, matched
            // case-insensitively; Enum.Parse throws if the text names no member.
            FormatVersion = (EnergyCounter.DailyMonthlyEnergyCounterFormatVersion)Enum.Parse(typeof(EnergyCounter.DailyMonthlyEnergyCounterFormatVersion),
                                                                                              Siemens.Automation.PMC.Properties.Resource.DailyMonthlyEnergyCounters, true);

            string s1 = csvImporter.CommonHeader.Version.ToString();
            // A version mismatch ends construction at once: HeaderCorrupted is set and
            // impDataCollection and Data stay null.
            if (csvImporter.CommonHeader.Version.ToString() != FormatVersion.ToString())
            {
                HeaderCorrupted = true;
                return;
            }

            CultureInfo FileCultureInfo = new CultureInfo(csvImporter.CommonHeader.Culture.ToString());

            ResourceManager rm = new ResourceManager("Siemens.Automation.PMC.Properties.Resource", typeof(Resource).Assembly);
            // The variable names are crossed with the resource keys: dailyDataType holds the
            // monthly label and monthlyDataType the daily one. The comparison below crosses them
            // again, so a marker carrying the daily label selects Daily.
            string dailyDataType = rm.GetString("DailyMonthlyEnergyCounter_MonthlyData", FileCultureInfo);
            string monthlyDataType = rm.GetString("DailyMonthlyEnergyCounter_DailyData", FileCultureInfo);


            DailyMonthlyEnergyCounters impCollection = new DailyMonthlyEnergyCounters();
            impCollection.DailyEnergyCounters.Clear();
            impCollection.MonthlyEnergyCounters.Clear();
            

            var type = DailyMonthlyEnergyCounterReaderDataType.Ignorable;
            int handelRecord = 0;
            float handelRecordAsFloatingPoint = 0;
            // Row 0 is skipped. Type starts as Ignorable, so numbered rows before the first
            // recognized marker are flagged as corrupt.
            for (int currentRow = 1; currentRow < csvImporter.RowCount; ++currentRow)
            {
                rowData = csvImporter.GetRow(currentRow);

                if (rowData[0] == "#")
                {
                    type = (rowData[1] == monthlyDataType) ? DailyMonthlyEnergyCounterReaderDataType.Daily :
                           ((rowData[1] == dailyDataType) ? DailyMonthlyEnergyCounterReaderDataType.Monthly : DailyMonthlyEnergyCounterReaderDataType.Ignorable);
                    // An unrecognized marker, such as the device row the exporter writes, sets the
                    // type to Ignorable. Numbered rows after it count as corrupt until the next
                    // section marker.
                    if (type == DailyMonthlyEnergyCounterReaderDataType.Ignorable)
                    {
                        continue;
                    }

                    var headerData = ReadDailyMonthlyEnergyCounterColumns.GetColumnNames(FileCultureInfo).ToList();
                    // The row right after a section marker must equal the column names in the file
                    // culture; the pre-increment consumes that row so it is not read as data.
                    var firstData = csvImporter.GetRow(++currentRow).ToList();
                    if (!headerData.SequenceEqual(firstData))
                    {
                        DataCorrupted = true;
                        break;
                    }
                    continue;
                }
                // Only rows whose first cell parses as an integer are data; the number itself is
                // not stored.
                if (int.TryParse(rowData[0], System.Globalization.NumberStyles.Any, FileCultureInfo, out handelRecord))
                {

                    EnergyCounter energyCounter = new EnergyCounter();
                    // DateTime.Parse throws on an unreadable timestamp, whereas a tariff cell that
                    // fails to parse just leaves that tariff at 0.
                    energyCounter.Timestamp = DateTime.Parse(rowData[1], FileCultureInfo);
                    if (float.TryParse(rowData[2],NumberStyles.Any, FileCultureInfo.NumberFormat, out handelRecordAsFloatingPoint))
                    {
                        energyCounter.WorkPortionTariff1 = handelRecordAsFloatingPoint;
                    }
                    if (float.TryParse(rowData[3], NumberStyles.Any, FileCultureInfo.NumberFormat, out handelRecordAsFloatingPoint))
                    {
                        energyCounter.WorkPortionTariff2 = handelRecordAsFloatingPoint;
                    }

                    switch (type)
                    {

                        case DailyMonthlyEnergyCounterReaderDataType.Daily:
                            impCollection.DailyEnergyCounters.Add(energyCounter);
                            break;

                        case DailyMonthlyEnergyCounterReaderDataType.Monthly:
                            impCollection.MonthlyEnergyCounters.Add(energyCounter);
                            break;

                        case DailyMonthlyEnergyCounterReaderDataType.Ignorable:
                            DataCorrupted = true;
                            break;

                        default:
                            break;
                    }
                }

            }
            this.impDataCollection = impCollection;
            // Data is filled from the importer's rows starting at index 2, independently of the
            // counters parsed above.
            this.Data = csvImporter.GetRows(2, csvImporter.RowCount - 1);
            this.LastOid = GetLastOid();
        }

       
 
        private uint GetLastOid()
        {
            return 0;
        }

        /// <summary>to import an energy counter data csv file with different structure and different format version.</summary>
        /// <param name="energyCsvImporter">object to read from imported file</param>
        /// <param name="energyFileCultureInfo"> Culture of imported file</param>
        public DailyMonthlyEnergyCounterReader(ICsvImporter energyCsvImporter, CultureInfo energyFileCultureInfo)
        {
            // Unlike the first constructor, this one sets no version or corruption flags and
            // leaves Data and LastOid unset. Column 0 holds the date, and column 1 must parse as
            // an integer for a row to count.
            DailyMonthlyEnergyCounters impCollection = new DailyMonthlyEnergyCounters();
            impCollection.DailyEnergyCounters.Clear();
            impCollection.MonthlyEnergyCounters.Clear();

            
            
            int handelRecord = 0;
            float handelRecordAsFloatingPoint = 0;
            
            DateTime currMonth = DateTime.Today;
            DateTime actDate = DateTime.Today;
            float tariff1 = 0;
            float tariff2 = 0;
            float actTariff1 = 0;
            float actTariff2 = 0;
            
            // Starts 65 rows before the end, or at 0 for shorter files. For example, a 100-row
            // file is read from index 35 to 99, and a 40-row file from index 0.
            for (int currentRow = energyCsvImporter.RowCount<m_NbOfDailyCounters?0:energyCsvImporter.RowCount - m_NbOfDailyCounters;
                     currentRow < energyCsvImporter.RowCount;
                     ++currentRow)
            {
                rowData = energyCsvImporter.GetRow(currentRow);
                // Rows with an empty date cell are skipped in both passes.
                if (rowData[0] == "") continue;
                if (int.TryParse(rowData[1], System.Globalization.NumberStyles.Any, energyFileCultureInfo, out handelRecord))
                {

                    EnergyCounter energyCounter = new EnergyCounter();
                    energyCounter.Timestamp = DateTime.Parse(rowData[0].Replace(marzUni,marzOri), energyFileCultureInfo);
                    if (float.TryParse(rowData[2], NumberStyles.Any, energyFileCultureInfo.NumberFormat, out handelRecordAsFloatingPoint))
                    {
                        energyCounter.WorkPortionTariff1 = handelRecordAsFloatingPoint;
                    }
                    if (float.TryParse(rowData[3], NumberStyles.Any, energyFileCultureInfo.NumberFormat, out handelRecordAsFloatingPoint))
                    {
                        energyCounter.WorkPortionTariff2 = handelRecordAsFloatingPoint;
                    }
                    impCollection.DailyEnergyCounters.Add(energyCounter);
                }
            }

            // The second pass sums consecutive rows of the same calendar month into one monthly
            // counter, timestamped with the group's first date.
            for (int currentRow = 1; currentRow < energyCsvImporter.RowCount; ++currentRow)
            {
                rowData = energyCsvImporter.GetRow(currentRow);
                if (rowData[0] == "") continue;
                if (int.TryParse(rowData[1], System.Globalization.NumberStyles.Any, energyFileCultureInfo, out handelRecord))
                {
                    actDate = DateTime.Parse(rowData[0].Replace(marzUni, marzOri), energyFileCultureInfo);
                    // DateTime.Today marks currMonth as not yet set; while currMonth still equals
                    // Today, each row's date replaces it.
                    if (currMonth == DateTime.Today)
                    {
                        currMonth = actDate;
                    }
                    // A tariff that fails to parse becomes 0 and adds nothing to the sum.
                    float.TryParse(rowData[2], NumberStyles.Any, energyFileCultureInfo.NumberFormat, out tariff1);
                    float.TryParse(rowData[3], NumberStyles.Any, energyFileCultureInfo.NumberFormat, out tariff2);

                    if (actDate.Month == currMonth.Month && actDate.Year == currMonth.Year)
                    {
                        actTariff1 += tariff1;
                        actTariff2 += tariff2;
                    }
                    else
                    {
                        // A row in a new month closes the previous group and starts the next one
                        // with this row's values. For example, rows 3 Jan (1), 4 Jan (2) and 1 Feb
                        // (5) emit {3 Jan, 3} when 1 Feb arrives and leave 5 pending.
                        EnergyCounter energyCounter = new EnergyCounter();
                        energyCounter.Timestamp = currMonth;
                        energyCounter.WorkPortionTariff1 = actTariff1;
                        energyCounter.WorkPortionTariff2 = actTariff2;
                        impCollection.MonthlyEnergyCounters.Add(energyCounter);
                        currMonth = actDate;
                        actTariff1 = tariff1;
                        actTariff2 = tariff2;
                    }
                }
            }

            // The pending group is added, timestamped with the last row's date, only when that
            // date's day differs from the group's first day. In the example above, 1 Feb against 1
            // Feb fails this test, so the pending 5 is not added.
            if (actDate.Day != currMonth.Day)
            {
                EnergyCounter energyCounter = new EnergyCounter();
                energyCounter.Timestamp = actDate;
                energyCounter.WorkPortionTariff1 = actTariff1;
                energyCounter.WorkPortionTariff2 = actTariff2;
                impCollection.MonthlyEnergyCounters.Add(energyCounter);
            }
            
            this.impDataCollection = impCollection;

        }
    }
}
