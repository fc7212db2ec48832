/*
 * Voltage phase pairs V12, V23 and V31, numbered 0 to 2.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    public enum MeasureHistoryVoltagePhase
        {
            V12,
            V23,
            V31
        }
}
