/*
 * Turns the rows of an imported CSV table into measure history items. The constructor does all the
 * work. It first checks the header version and the column count, then sets the file culture, then
 * passes each data row to TryParseValues. TryParseValues calls the group parsers in column order:
 * period (1–4), current (5–8), voltage (9–12), power (13–18) and mean current (19–20). Each parser
 * returns false at the first cell that does not parse. That false stops the row loop and leaves
 * ParsedValues null. The culture field must be set before any row is parsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Properties;
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    /// <summary>
    /// Parses an exported measure history CSV. Row 0 is the device line, row 1 the column names,
    /// and data starts at row 2. On any failure ParsedValues stays null and one of the corrupted
    /// flags is set.
    /// </summary>
    public class MeasureHistoryReader
    {
        /// <summary>
        /// This holds the expected format, not the version read from the file. The check below
        /// compares the two by their ToString text, so the header's version must print exactly as
        /// this enum member's name.
        /// </summary>
        public MeasureHistoryParsedValues.MeasureHistoryFormatVersion FormatVersion { get; private set; }
        public IEnumerable<MeasureHistoryParsedValues> ParsedValues { get; private set; }
        public List<string[]> Data { get; private set; }
        /// <summary>
        /// On success both flags stay false and ParsedValues is a list. HeaderCorrupted means no
        /// data row was read. DataCorrupted means a data row failed after the header checks passed.
        /// </summary>
        public bool DataCorrupted { get; private set; }
        public bool HeaderCorrupted { get; private set; }

        /// <summary>
        /// This stays null until both header checks pass. The number, marker and timestamp parsers
        /// read it, so they run only from the row loop below.
        /// </summary>
        private CultureInfo m_FileCultureInfo;

        public MeasureHistoryReader( ICsvImporter csvImporter)
        {
            FormatVersion = MeasureHistoryParsedValues.MeasureHistoryFormatVersion.MeasureHistories_V3_10;

            // Any header version other than the only known format marks the whole file as
            // corrupted.
            if (csvImporter.CommonHeader.Version.ToString() != FormatVersion.ToString())
            {
                HeaderCorrupted = true;
                return;
            }

            string[] columns = csvImporter.GetRow(1);
            var requiredColumns = ReadMeasureHistoryColumns.GetColumnNames().ToList();
            // Only the column count is checked, not the names. The parsers below address cells by
            // fixed index, 0 to 20, in the order of GetColumnNames.
            if (columns.Length != requiredColumns.Count)
            {
                HeaderCorrupted = true;
                return;
            }

            // Numbers and the "not available" marker are read in the culture named in the file
            // header, not in the UI culture.
            m_FileCultureInfo = new CultureInfo(csvImporter.CommonHeader.Culture.ToString());
            // The 25 is only an initial capacity. Files with more rows simply grow the list.
            var parsedValues = new List<MeasureHistoryParsedValues>(25);
            // Starting at 2 skips the device row and the column row. A file with no data rows
            // gives an empty but non-null list, which the importer treats as valid.
            for (int j = 2; j < csvImporter.RowCount; j++)
            {
                string[] rowData = csvImporter.GetRow(j);
                MeasureHistoryParsedValues historyItem;
                if (!TryParseValues(rowData, out historyItem))
                {
                    // One bad row rejects the whole file. No partial result is kept.
                    DataCorrupted = true;
                    ParsedValues = null;
                    return;
                }
                parsedValues.Add(historyItem);
            }
            // This is assigned only after every row has parsed, so callers never see a partly
            // filled list.
            ParsedValues = parsedValues;
        }

        private bool TryParseValues(string[] rowData, out MeasureHistoryParsedValues historyItem)
        {
            // On every false return the caller gets null here, so a failed row leaves no
            // half-built item behind.
            historyItem = null;
            int itemNumber;

            // This uses int.TryParse with its default style and current culture, unlike the number
            // cells. A text such as "7" gives 7, while "7.0" fails.
            if (!int.TryParse(rowData[0], out itemNumber))
                return false;

            MeasureHistoryPeriod period;
            if (!TryParsePeriod(rowData, out period))
                return false;
            // The item number in column 0 also becomes the period ID shown in the grid.
            period.ID = itemNumber;

            MeasureHistoryCurrent current;
            if (!TryParseCurrent(rowData, out current))
                return false;

            MeasureHistoryVoltage voltage;
            if (!TryParseVoltage(rowData, out voltage))
                return false;

            MeasureHistoryPower power;
            if (!TryParsePower(rowData, out power))
                return false;

            MeasureHistoryMeanCurrent meanCurrent;
            if (!TryParseMeanCurrent(rowData, out meanCurrent))
                return false;

            // The item is built only after all five groups have parsed. Each group object comes
            // from its own parser with the same row.
            historyItem = new MeasureHistoryParsedValues
            {
                ItemNumber = itemNumber,
                Period = period,
                Current = current,
                Voltage = voltage,
                Power = power,
                MeanCurrent = meanCurrent
            };
            return true;
        }

        /// <summary>
        /// Mean currents must be real numbers. The "not available" marker is accepted only for the
        /// current, voltage and power cells.
        /// </summary>
        private bool TryParseMeanCurrent(string[] rowData, out MeasureHistoryMeanCurrent meanCurrent)
        {
            meanCurrent = null;

            float meanValuesL1_3;
            // NumberStyles.Any accepts signs, group separators, exponents and currency symbols in
            // the file culture. With a German file culture, for example, "1,5" gives 1.5.
            if (!float.TryParse(rowData[19], NumberStyles.Any, m_FileCultureInfo.NumberFormat,out meanValuesL1_3))
                return false;
            float meanValuesNe;
            // Column 19 holds the mean over L1 to L3 and column 20 holds the value for Ne.
            if (!float.TryParse(rowData[20], NumberStyles.Any, m_FileCultureInfo.NumberFormat, out meanValuesNe))
                return false;

            meanCurrent = new MeasureHistoryMeanCurrent()
            {
                MeanValuesL1_3 = meanValuesL1_3,
                MeanValueNe = meanValuesNe
            };
            return true;
        }

        private bool TryParsePower(string[] rowData, out MeasureHistoryPower power)
        {
            power = null;

            double? meanActivePower;
            // Columns 13 to 18 come in mean/max pairs for active, reactive and apparent power. Any
            // of them may be null when the cell holds the not-available marker.
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[13], out meanActivePower))
                return false;
            double? maxActivePower;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[14], out maxActivePower))
                return false;
            double? meanReactivePower;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[15], out meanReactivePower))
                return false;
            double? maxReactivePower;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[16], out maxReactivePower))
                return false;
            double? meanAppPower;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[17], out meanAppPower))
                return false;
            double? maxAppPower;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[18], out maxAppPower))
                return false;

            power = new MeasureHistoryPower()
            {
                MeanActivePower = meanActivePower,
                MaxActivePower = maxActivePower,
                MeanReactivePower = meanReactivePower,
                MaxReactivePower = maxReactivePower,
                MeanAppPower = meanAppPower,
                MaxAppPower = maxAppPower
            };
            return true;
        }

        private bool TryParseVoltage(string[] rowData, out MeasureHistoryVoltage voltage)
        {
            voltage = null;
            MeasureHistoryVoltagePhase phaseMinValue;
            // Enum.TryParse here is case-sensitive and culture-independent. It also accepts
            // numeric text, so a number such as "5" succeeds even if no member has that value.
            if (!Enum.TryParse(rowData[9], out phaseMinValue))
                return false;

            // The voltage layout is phase of the minimum, the minimum, phase of the maximum and
            // the maximum, in columns 9 to 12. Current uses the same layout in columns 5 to 8.
            double? minValue;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[10], out minValue))
                return false;

            MeasureHistoryVoltagePhase phaseMaxValue;
            if (!Enum.TryParse(rowData[11], out phaseMaxValue))
                return false;

            double? maxValue;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[12], out maxValue))
                return false;

            voltage = new MeasureHistoryVoltage()
            {
                PhaseMinValue = phaseMinValue,
                MinValue = minValue,
                PhaseMaxValue = phaseMaxValue,
                MaxValue = maxValue
            };
            return true;
        }

        private bool TryParseCurrent(string[] rowData, out MeasureHistoryCurrent current)
        {
            current = null;
            MeasureHistoryCurrentPhase phaseMinValue;
            // Current phases are parsed as MeasureHistoryCurrentPhase, a different enum from the
            // voltage phases. A phase name valid for voltage is therefore not necessarily valid
            // here.
            if (!Enum.TryParse(rowData[5], out phaseMinValue))
                return false;

            double? minValue;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[6], out minValue))
                return false;

            MeasureHistoryCurrentPhase phaseMaxValue;
            if (!Enum.TryParse(rowData[7], out phaseMaxValue))
                return false;

            double? maxValue;
            if (!TryGetValueForPossiblyNotAvailableValues(rowData[8], out maxValue))
                return false;

            current = new MeasureHistoryCurrent
            {
                PhaseMinValue = phaseMinValue,
                MinValue = minValue,
                PhaseMaxValue = phaseMaxValue,
                MaxValue = maxValue
            };
            return true;
        }

        private bool TryParsePeriod(string[] rowData, out MeasureHistoryPeriod period)
        {
            period = null;
            int validityMarker;
            // The validity marker and the length are read as plain integers, with the same default
            // style as the item number.
            if (!int.TryParse(rowData[1], out validityMarker))
                return false;

            MeasureHistoryType type;
            if (!Enum.TryParse(rowData[2], out type))
                return false;

            int length;
            if (!int.TryParse(rowData[3], out length))
                return false;

            DateTime timestamp;
            // The timestamp is parsed in the culture named in the file header, like the numbers.
            if (!DateTime.TryParse(rowData[4], m_FileCultureInfo, DateTimeStyles.None, out timestamp))
                return false;

            // ID is not set here. TryParseValues assigns it from column 0 after this returns.
            period = new MeasureHistoryPeriod()
            {
                ValidityMarker = validityMarker,
                Type = type,
                Length = length,
                Timestamp = timestamp,
            };
            return true;
        }

        /// <summary>
        /// Succeeds either for a number, giving a value, or for the localized "NotAvailable" text,
        /// giving null. Any other text fails.
        /// </summary>
        private bool TryGetValueForPossiblyNotAvailableValues(string cellData, out double? value)
        {
            value = null;
            double doubleValue;
            // A successful parse returns at once with the value set, so a number never reaches the
            // marker comparison below.
            if (double.TryParse(cellData,
                NumberStyles.Any, m_FileCultureInfo.NumberFormat, out doubleValue))
            {
                value = doubleValue;
                return true;
            }

            // The comparison is exact and case-sensitive, against the marker looked up in the file
            // culture. A marker written in another language's text therefore fails, even though
            // value is null either way.
            return cellData == Resource.ResourceManager.GetString("NotAvailable", m_FileCultureInfo);
        }
    }
}
