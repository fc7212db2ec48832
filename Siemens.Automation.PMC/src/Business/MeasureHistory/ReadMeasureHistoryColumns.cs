/*
 * Supplies the fixed list of column names for measurement history data, plus a culture parser that
 * reports failure instead of throwing. The columns run in order: item number, then the period,
 * current, voltage, power and mean current element names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Business.CsvExportImport;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvImport;
using Siemens.Automation.PMC.Properties;
using Resource = Siemens.Automation.PMC.Properties.Resource;
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public static class ReadMeasureHistoryColumns
    {
        public static IEnumerable<string> GetColumnNames()
        {
            // The item number column comes first, ahead of every element-name column.
            yield return "ItemNumber";
            yield return "MeasuringHist/Period/ID";
            yield return "MeasuringHist/Period/Type";
            yield return "MeasuringHist/Period/Length";
            yield return "MeasuringHist/Period/TS";

            yield return "MeasuringHist/Current/PhaseMinValue";
            yield return "MeasuringHist/Current/MinValue";
            yield return "MeasuringHist/Current/PhaseMaxValue";
            yield return "MeasuringHist/Current/MaxValue";

            // The voltage group mirrors the current group: phase of the minimum, minimum, phase of
            // the maximum, maximum.
            yield return "MeasuringHist/Voltage/PhaseMinValue";
            yield return "MeasuringHist/Voltage/MinValue";
            yield return "MeasuringHist/Voltage/PhaseMaxValue";
            yield return "MeasuringHist/Voltage/MaxValue";

            yield return "MeasuringHist/Power/MeanActivePower";
            yield return "MeasuringHist/Power/MaxActivePower";
            yield return "MeasuringHist/Power/MeanReactivePower";
            yield return "MeasuringHist/Power/MaxReactivePower";
            yield return "MeasuringHist/Power/MeanAppPower";
            yield return "MeasuringHist/Power/MaxAppPower";

            yield return "MeasuringHist/Current/MeanValuesL1_3";
            yield return "MeasuringHist/Current/MeanValuesNe";
        }

        public static bool TryParseCulture(string value, out CultureInfo parsedValue)
        {
            try
            {
                // Any exception from the CultureInfo constructor, such as for a null or unknown
                // name, is caught and reported as false with a null result;
                // MeasureHistoryId.Create relies on this to fall back to the invariant culture.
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
