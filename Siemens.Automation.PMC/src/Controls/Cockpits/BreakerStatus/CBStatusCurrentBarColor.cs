/*
 * Colours a breaker current bar can take; White is 0, the default value.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public enum CBStatusCurrentBarColor
    {
        White = 0,
        Green,
        Yellow,
        Red
    }
}
