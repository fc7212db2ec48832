/*
 * Supplies URIs: the items root, a command URI for each device, and a URI built from query data.
 */
using Siemens.Automation.PMC.UdcClient.Queries.UriData;
using System;

namespace Siemens.Automation.PMC.UdcClient.UriProviding
{
    public interface IUriProvider
    {
        Uri ItemsUri { get; }

        Uri GetCommandsUri(Guid deviceId, string commadName);
        Uri GetUri<TUriData>(TUriData uriData)
            where TUriData : IQueryUriData;
    }
}
