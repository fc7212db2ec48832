using System.Linq;
using System.Net;
using PcapDotNet.Core;
using Siemens.Automation.PMC.Protocols.Dcp;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009 loads 025 by reflection and resolves a PROFINET station name over the stand-in wire.</summary>
    public class Part025DcpResolveTests
    {
        [Fact]
        public void PcapDotNetLoadsDcpAndResolvesStationName()
        {
            EthernetWire.Devices = Part025DcpTests.Device;
            try
            {
                IPcapDotNet pcap = Siemens.Automation.PMC.Protocols.Dcp.PcapDotNet.Instance;
                Assert.Equal("Siemens.Automation.PMC.Protocols.Dcp.PcapDotNetImpl", pcap.GetType().FullName);
                pcap.Init();
                string dcpInterface = pcap.GetInterfacesInfo().First().Item2;

                Assert.Equal(IPAddress.Loopback, pcap.ResolveToIpAddress(dcpInterface, Part025DcpTests.Station));
                Assert.Equal(IPAddress.None, pcap.ResolveToIpAddress(dcpInterface, "nobody-answers"));
            }
            finally
            {
                EthernetWire.Devices = null;
            }
        }
    }
}
