/*
 * Builds a UDP client adapter for a given host IP address and timeout.
 */
using System.Net;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    public interface IUdpClientAdapterFactory
    {
        IUdpClientAdapter Create(IPAddress hostIpAddress, int timeout);
    }
}
