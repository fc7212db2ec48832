/*
 * Kind of measure history entry; Normal is the default value.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public enum MeasureHistoryType
    {
        Normal,

        PowerUp,

        NewPeriod,
    }
}
