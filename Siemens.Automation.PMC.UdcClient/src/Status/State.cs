/*
 * Lifecycle of a command or query run: not started, running, and three outcomes: success, a
 * server-reported problem, or an exception.
 */
namespace Siemens.Automation.PMC.UdcClient.Status
{
    public enum State
    {
        NotStarted,
        Started,
        FinishedSuccessfully,
        Problem,
        Exception
    }
}
