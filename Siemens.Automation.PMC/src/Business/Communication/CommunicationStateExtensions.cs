/*
 * Treats Connected and Connecting alike, so callers count a channel that is still starting
 * communication as live.
 */
namespace Siemens.Automation.PMC.Business.Communication
{
    public static class CommunicationStateExtensions
    {
        public static bool IsConnected(this CommunicationState communicationState)
        {
            return (communicationState == CommunicationState.Connected || communicationState == CommunicationState.Connecting);
        }
    }
}
