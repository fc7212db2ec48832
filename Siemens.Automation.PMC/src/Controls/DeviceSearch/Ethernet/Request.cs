/*
 * Holds one outgoing message together with its pathway, its deadline on the polling clock and a
 * retry count; PollingCycle and RequestTable read these to decide tracking, expiry and
 * cancellation.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    public class Request
    {
        public Request(IpLessMessage ipLessMessage, RequestPathway requestPathway, long validUntilMillisecs)
        {
            this.IpLessMessage = ipLessMessage;
            this.RequestPathway = requestPathway;
            this.ValidUntilMillisecs = validUntilMillisecs;
            this.RetryNumber = 0;
        }

        /// <summary>
        /// Useful for response validation.
        /// </summary>
        public RequestPathway RequestPathway { get; set; }

        public IpLessMessage IpLessMessage { get; private set; }

        /// <summary>
        /// RequestTable.Refresh removes the request once the clock timestamp is strictly greater
        /// than this value.
        /// </summary>
        public long ValidUntilMillisecs { get; private set; }

        /// <summary>
        /// Starts at 0; PollingCycle pauses before sending only when it is above 1.
        /// </summary>
        public int RetryNumber { get; set; }

        /// <summary>
        /// Messages of none of these four kinds are sent without entering the request table, so
        /// they are never matched to a reply or timed out.
        /// </summary>
        public bool IsResponseNeeded
        {
            get
            {
                return IpLessMessage.IsQueryRequest() || IpLessMessage.IsDiscoverRequest() || IpLessMessage.IsConfigureRequest()
                       || IpLessMessage.IsIdentifyRequest();
            }
        }
    }
}
