/*
 * Uri data with no URI or query parameters. Only its Query link supplies the BaseUri that is used.
 */
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.UriProviding.Attributes;

namespace Siemens.Automation.PMC.UdcClient.Queries.UriData
{
    internal class JobsQueryData : IQueryUriData
    {
        public IQuery Query { get; set; }
    }
}
