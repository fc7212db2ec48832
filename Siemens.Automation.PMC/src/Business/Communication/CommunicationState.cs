/*
 * Channel states returned by the ICommunicationChannel state queries and connect calls.
 */
namespace Siemens.Automation.PMC.Business.Communication
{
    public enum CommunicationState
    {
        Disconnected,
        Connected,
        Connecting,
        Working,
        Cancelled
    }
}
