/*
 * Bundles what the commands share: the HTTP client, the target device id used to build URIs, a URI
 * provider, and a JSON-to-DTO converter for error bodies.
 */
using Siemens.Automation.PMC.UdcClient.Clients;
using Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse;
using Siemens.Automation.PMC.UdcClient.UriProviding;
using System;

namespace Siemens.Automation.PMC.UdcClient.Contexts
{
    public interface IContext
    {
        IClient Client { get; }
        Guid UdcId { get; set; }

        IUriProvider UriProvider { get; }
        IJsonToDto JsonConverter { get; }
    }
}
