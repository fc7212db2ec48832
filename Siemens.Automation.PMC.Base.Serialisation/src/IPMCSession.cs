/*
 * Ties one content object to a numbered session with a requester, a target and a state; requester
 * and target change only through SetRequester and SetTarget.
 */
namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for interprocess communication sessions
    /// </summary>
    public interface IPMCSession
    {
        int SessionId { get; }
        IPMCIdentification Requester { get; }
        IPMCIdentification Target { get; }
        IPMCContent Content { get; }
        PMCEnumerations.PMCSessionState SessionState { get; set; }

        void SetRequester(IPMCIdentification requester);
        void SetTarget(IPMCIdentification target);
    }

}
