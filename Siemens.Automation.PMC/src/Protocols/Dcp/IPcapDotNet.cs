using System;
using System.Collections.Generic;
using System.Net;

namespace Siemens.Automation.PMC.Protocols.Dcp
{
    /// <summary>
    /// Raw Ethernet access, given by Siemens.Automation.PMC.Dcp.dll when it can be loaded.
    /// </summary>
    public interface IPcapDotNet
    {
        void Init();

        IEnumerable<IPcapDotNetLivePacketDevice> GetInterfaces();

        IEnumerable<Tuple<string, string>> GetInterfacesInfo();

        IPAddress ResolveToIpAddress(string dcpInterface, string dnsName);
    }
}
