namespace Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory
{
    /// <summary>
    /// Wrapper class for the measure history channel
    /// </summary>
    internal class MeasureHistoryChannel
    {
    }
}
