/*
 * Reads two mean currents from a history compound, one for the phases together and one for the
 * neutral, and formats them back by element name. Unlike the current minimum and maximum, these
 * are plain doubles with no availability check. An element that is absent leaves its value at 0.
 * Swapped-register elements are corrected in place before reading.
 */
using Siemens.Automation.PMC.Business.Properties;
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public class MeasureHistoryMeanCurrent : IGetValueForCompoundElement
    {
        public double MeanValuesL1_3 { get; set; }
        public double MeanValueNe { get; set; }
        
        public static MeasureHistoryMeanCurrent FromCompound(ICompound meanCompound)
        {
            var measureHistoryMeanCurrent = new MeasureHistoryMeanCurrent();
            foreach (ICompoundElement compoundElement in meanCompound.GetActiveCompoundElements())
            {
                if (compoundElement.MeasurementFormatType == MeasurementFormatType.Integer32RegistersSwaped)
                    compoundElement.Content = MeasureHistoryValueFormatter.GetSwappedRegisters(compoundElement.Content);

                switch (compoundElement.Name)
                {
                    case "MeasuringHist/Current/MeanValuesL1_3":
                        measureHistoryMeanCurrent.MeanValuesL1_3 = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                    case "MeasuringHist/Current/MeanValueNe":
                        measureHistoryMeanCurrent.MeanValueNe = compoundElement.Value.ToFloatScaled(compoundElement.Scale);
                        break;
                }
            }

            return measureHistoryMeanCurrent;
        }
        /// <summary>
        /// Returns null for names outside this class, so MeasureHistoryParsedValues can move on to
        /// the next part.
        /// </summary>
        public string GetValueForCompoundElement(ICompoundElement ce)
        {
            string result = null;
            switch (ce.Name)
            {
                case "MeasuringHist/Current/MeanValuesL1_3":
                    result = MeasureHistoryValueFormatter.ToValue(MeanValuesL1_3, ce);
                    break;
                case "MeasuringHist/Current/MeanValueNe":
                    result = MeasureHistoryValueFormatter.ToValue(MeanValueNe, ce);
                    break;
            }
            return result;
        }
    }
}
