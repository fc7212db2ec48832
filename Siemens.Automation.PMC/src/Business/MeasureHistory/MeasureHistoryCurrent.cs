/*
 * Turns the current group of one measurement history entry into the minimum and maximum current,
 * each with the phase it occurred on, and turns those values back into display strings by element
 * name. FromCompound walks the compound's active elements once and reads each known name into its
 * property. GetValueForCompoundElement does the reverse lookup and returns null for names it does
 * not handle. That null lets MeasureHistoryParsedValues ask each part in turn until one answers.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public class MeasureHistoryCurrent : IGetValueForCompoundElement
    {
        public MeasureHistoryCurrentPhase PhaseMinValue { get; set; }
        /// <summary>
        /// Nullable so that a value the availability checker rejects stays null rather than reading
        /// as 0; MaxValue follows the same rule.
        /// </summary>
        public double? MinValue { get; set; }
        public MeasureHistoryCurrentPhase PhaseMaxValue { get; set; }
        public double? MaxValue { get; set; }

        public static MeasureHistoryCurrent FromCompound(ICompound currentCompound)
        {
            var measureHistoryCurrent = new MeasureHistoryCurrent();
            foreach (ICompoundElement compoundElement in currentCompound.GetActiveCompoundElements())
            {
                // Swapped-register elements get their content replaced before Value is read, so
                // every case below converts the corrected register order.
                if (compoundElement.MeasurementFormatType == MeasurementFormatType.Integer32RegistersSwaped)
                    compoundElement.Content = MeasureHistoryValueFormatter.GetSwappedRegisters(compoundElement.Content);

                switch (compoundElement.Name)
                {
                    case "MeasuringHist/Current/PhaseMinValue":
                        measureHistoryCurrent.PhaseMinValue = (MeasureHistoryCurrentPhase)compoundElement.Value.ToUShort();
                        break;
                    case "MeasuringHist/Current/MinValue":
                        // An unavailable minimum leaves MinValue null and skips the conversion;
                        // the MaxValue case applies the same test in its if form.
                        if (!MeasureHistoryValueAvailabilityChecker.IsMeasureAvialable(compoundElement)) break;
                        measureHistoryCurrent.MinValue = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                    case "MeasuringHist/Current/PhaseMaxValue":
                        measureHistoryCurrent.PhaseMaxValue = (MeasureHistoryCurrentPhase)compoundElement.Value.ToUShort();
                        break;
                    case "MeasuringHist/Current/MaxValue":
                        if (MeasureHistoryValueAvailabilityChecker.IsMeasureAvialable(compoundElement))
                            measureHistoryCurrent.MaxValue = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                }
            }
            return measureHistoryCurrent;
        }
        
        public string GetValueForCompoundElement(ICompoundElement ce)
        {
            string result = null;
            switch (ce.Name)
            {
                case "MeasuringHist/Current/PhaseMinValue":
                    // The phase enum is cast to double so that it goes through the same formatter
                    // as the measured values.
                    result = MeasureHistoryValueFormatter.ToValue((double)PhaseMinValue, ce);
                    break;
                case "MeasuringHist/Current/MinValue":
                    result = MeasureHistoryValueFormatter.ToValue(MinValue, ce);
                    break;
                case "MeasuringHist/Current/PhaseMaxValue":
                    result = MeasureHistoryValueFormatter.ToValue((double)PhaseMaxValue, ce);
                    break;
                case "MeasuringHist/Current/MaxValue":
                    result = MeasureHistoryValueFormatter.ToValue(MaxValue, ce);
                    break;
            }
            return result;
        }
    }
}
