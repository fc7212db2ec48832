/*
 * Builds the parsed values of one history entry by handing each of its five compounds to the
 * matching FromCompound method. A null entry, or one missing any compound, yields null. ItemNumber
 * and RootElement are not copied.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public class MeasureHistoryEntryConverter
    {
        public MeasureHistoryParsedValues ToParsedValue(MeasureHistoryEntry entry)
        {
            if (entry == null || !entry.IsValid())
            {
                return null;
            }

            return new MeasureHistoryParsedValues
            {
                Period = MeasureHistoryPeriod.FromCompound(entry.PeriodCompound),
                Current = MeasureHistoryCurrent.FromCompound(entry.CurrentCompound),
                Voltage = MeasureHistoryVoltage.FromCompound(entry.VoltageCompound),
                Power = MeasureHistoryPower.FromCompound(entry.PowerCompound),
                MeanCurrent = MeasureHistoryMeanCurrent.FromCompound(entry.MeanCurrentCompound)
            };
        }
    }
}
