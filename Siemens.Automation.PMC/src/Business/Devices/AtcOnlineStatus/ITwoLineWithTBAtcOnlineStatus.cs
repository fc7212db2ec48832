/*
 * Extends the two-line status with one more breaker status, TieBreaker1.
 */
namespace Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus
{
    public interface ITwoLineWithTBAtcOnlineStatus : ITwoLineAtcOnlineStatus
    {
        ILineBreakerOnlineStatus TieBreaker1 { get; }
    }
}
