/*
 * Builds a PollingCycle, which starts its polling task at once; Create is virtual so subclasses
 * can return another IPollingCycle.
 */
using System.Net;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    public class PollingCycleFactory
    {
        public virtual IPollingCycle Create(IUdpClientAdapterFactory udpClientAdapterFactory, IPAddress hostIpAddress, int timeout)
        {
            return new PollingCycle(udpClientAdapterFactory, hostIpAddress, timeout);
        }
    }
}
