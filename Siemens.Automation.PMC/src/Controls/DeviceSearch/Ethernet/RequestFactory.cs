/*
 * Wraps a message in a new Request with retry count 0, using Discover as pathway unless another is
 * given.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;

    internal class RequestFactory
    {
        public static Request Create(IpLessMessage message, long validUntilMillisecs, RequestPathway pathway = RequestPathway.Discover)
        {
            return new Request(message, pathway, validUntilMillisecs);
        }
    }
}
