/*
 * Chooses what a breaker status bar shows: current alone, current plus a time bar, or current plus
 * time to trip.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public enum CBStatusCurrentBar
    {
        ShowJustCurrentBar = 0,
        ShowCurrentAndTimeBar,
        ShowCurrentAndTimeToTrip
    }
}
