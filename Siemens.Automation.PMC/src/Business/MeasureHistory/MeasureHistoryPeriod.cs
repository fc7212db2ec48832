/*
 * Reads the period header of one history entry from a compound: validity marker, type, length and
 * timestamp. It also formats these fields, plus ID, back into strings by element name.
 * FromCompound matches on element names and ignores all others. GetValueForCompoundElement returns
 * null for unknown names so MeasureHistoryParsedValues can ask the next part.
 */
using System;
using System.Globalization;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public class MeasureHistoryPeriod : IGetValueForCompoundElement
    {
        /// <summary>
        /// FromCompound does not fill this, so it keeps its default of 0 unless a caller sets it.
        /// </summary>
        public int ID { get; set; }
        public int ValidityMarker { get; set; }
        public int Length { get; set; }
        public DateTime Timestamp { get; set; }
        public MeasureHistoryType Type { get; set; }
        
        public static MeasureHistoryPeriod FromCompound(ICompound periodCompound)
        {
            var periodHistory = new MeasureHistoryPeriod();
            foreach(ICompoundElement compoundElement in periodCompound.GetActiveCompoundElements())
            {
                switch (compoundElement.Name)
                {
                    case "MeasuringHist/Period/ValidityMarker":
                        periodHistory.ValidityMarker = compoundElement.Value.ToInt();
                        break;
                    case "MeasuringHist/Period/Type":
                        // The raw value is read as ushort and cast to the enum, so a code with no
                        // named member is kept as its number.
                        periodHistory.Type = (MeasureHistoryType)compoundElement.Value.ToUShort();
                        break;
                    case "MeasuringHist/Period/Length":
                        periodHistory.Length = compoundElement.Value.ToInt();
                        break;
                    case "MeasuringHist/Period/TS":
                        periodHistory.Timestamp = compoundElement.Value.ToDateTime();
                        break;
                    default:
                        break;
                }
            }
            return periodHistory;
        }

        public string GetValueForCompoundElement(ICompoundElement ce)
        {
            string result = null;
            switch (ce.Name)
            {
                case "MeasuringHist/Period/ID":
                    // ID is printed directly rather than through the formatter used for the
                    // numeric fields.
                    result = ID.ToString();
                    break;
                case "MeasuringHist/Period/ValidityMarker":
                    result = MeasureHistoryValueFormatter.ToValue(
                        (double)ValidityMarker, ce);
                    break;
                case "MeasuringHist/Period/Type":
                    result = MeasureHistoryValueFormatter.ToValue((double)Type, ce);
                    break;
                case "MeasuringHist/Period/Length":
                    result = MeasureHistoryValueFormatter.ToValue((double)Length, ce);
                    break;
                case "MeasuringHist/Period/TS":
                    // The timestamp is rendered with the thread's current culture.
                    result = Timestamp.ToString(CultureInfo.CurrentCulture);
                    break;
            }
            return result;
        }
    }
}
