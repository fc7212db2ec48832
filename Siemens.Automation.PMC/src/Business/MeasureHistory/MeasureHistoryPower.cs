/*
 * Collects the six power figures of one history entry from a compound: mean and maximum for
 * active, reactive and apparent power. It also formats them back by element name. Every value is
 * nullable, because FromCompound skips any element the availability checker rejects and leaves
 * that property null. GetValueForCompoundElement passes such a null on to the formatter. Names it
 * does not handle return null so MeasureHistoryParsedValues can try the next part.
 */
using Siemens.Automation.PMC.Business.Properties;
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public class MeasureHistoryPower : IGetValueForCompoundElement
    {
        public double? MeanActivePower { get; set; }
        public double? MaxActivePower { get; set; }
        public double? MeanReactivePower { get; set; }
        public double? MaxReactivePower { get; set; }
        public double? MeanAppPower { get; set; }
        public double? MaxAppPower { get; set; }

        public static MeasureHistoryPower FromCompound(ICompound powerCompound)
        {
            var powerObject = new MeasureHistoryPower();
            foreach (ICompoundElement compoundElement in powerCompound.GetActiveCompoundElements())
            {
                // Here availability is tested first, on the content as read, and applies to every
                // element; register swapping happens only for elements that pass. In the current
                // class the swap comes before the test.
                if (!MeasureHistoryValueAvailabilityChecker.IsMeasureAvialable(compoundElement))
                    continue;

                // Content is replaced before Value is read, so the scaled conversions below see
                // the registers in the corrected order.
                if (compoundElement.MeasurementFormatType == MeasurementFormatType.Integer32RegistersSwaped)
                    compoundElement.Content = MeasureHistoryValueFormatter.GetSwappedRegisters(compoundElement.Content);

                switch (compoundElement.Name)
                {
                    case "MeasuringHist/Power/MeanActivePower":
                        // Each value is converted with the element's own Scale, so different
                        // elements can carry different scaling.
                        powerObject.MeanActivePower = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                    case "MeasuringHist/Power/MaxActivePower":
                        powerObject.MaxActivePower = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                    case "MeasuringHist/Power/MeanReactivePower":
                        powerObject.MeanReactivePower = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                    case "MeasuringHist/Power/MaxReactivePower":
                        powerObject.MaxReactivePower = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                    case "MeasuringHist/Power/MeanAppPower":
                        powerObject.MeanAppPower = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                    case "MeasuringHist/Power/MaxAppPower":
                        powerObject.MaxAppPower = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                }
            }
            
            return powerObject;
        }

        public string GetValueForCompoundElement(ICompoundElement ce)
        {
            string result = null;
            switch (ce.Name)
            {
                case "MeasuringHist/Power/MeanActivePower":
                    // A null property reaches the formatter as null; how that is rendered is
                    // decided by MeasureHistoryValueFormatter.
                    result = MeasureHistoryValueFormatter.ToValue(MeanActivePower, ce);
                    break;
                case "MeasuringHist/Power/MaxActivePower":
                    result = MeasureHistoryValueFormatter.ToValue(MaxActivePower, ce);
                    break;
                case "MeasuringHist/Power/MeanReactivePower":
                    result = MeasureHistoryValueFormatter.ToValue(MeanReactivePower, ce);
                    break;
                case "MeasuringHist/Power/MaxReactivePower":
                    result = MeasureHistoryValueFormatter.ToValue(MaxReactivePower, ce);
                    break;
                case "MeasuringHist/Power/MeanAppPower":
                    result = MeasureHistoryValueFormatter.ToValue(MeanAppPower, ce);
                    break;
                case "MeasuringHist/Power/MaxAppPower":
                    result = MeasureHistoryValueFormatter.ToValue(MaxAppPower, ce);
                    break;
            }
            return result;
        }
    }
}
