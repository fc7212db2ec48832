/*
 * Current phases L1, L2 and L3 plus Ne, numbered 0 to 3 in that order.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public enum MeasureHistoryCurrentPhase
    {
        L1,

        L2,

        L3,

        Ne,
    }
}
