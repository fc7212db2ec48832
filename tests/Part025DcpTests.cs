using System;
using System.Linq;
using System.Net;
using System.Text;
using PcapDotNet.Packets;
using PcapDotNet.Packets.Ethernet;
using Siemens.Automation.PMC.Protocols.Dcp;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part025DcpTests
    {
        internal const string Station = "pac4200-feeder-1";

        // A PROFINET device on the stand-in wire: answers a DCP Identify that asks for its station name.
        internal static Packet[] Device(Packet request)
        {
            var b = request.Buffer;
            var asked = Encoding.ASCII.GetString(b, 30, b[28] << 8 | b[29]);
            if (!b.Skip(12).Take(6).SequenceEqual(new byte[] { 0x88, 0x92, 0xFE, 0xFE, 0x05, 0x00 }) || asked != Station)
                return new Packet[0];
            var answer = b.Skip(6).Take(6).Concat(new byte[] { 0x02, 0, 0, 0, 0, 0x01, 0x88, 0x92, 0xFE, 0xFF, 0x05, 0x01 })
                .Concat(b.Skip(18).Take(4)).Concat(new byte[] { 0, 0, 0, (byte)(18 + 4 + 2 + Station.Length) })
                .Concat(new byte[] { 0x01, 0x02, 0x00, 0x0E, 0x00, 0x01 }).Concat(IPAddress.Loopback.GetAddressBytes())
                .Concat(new byte[] { 255, 0, 0, 0, 0, 0, 0, 0 })
                .Concat(new byte[] { 0x02, 0x02, 0x00, (byte)(2 + Station.Length), 0x00, 0x00 }).Concat(Encoding.ASCII.GetBytes(Station));
            return new[] { new Packet(answer.ToArray(), DateTime.Now, DataLinkKind.Ethernet) };
        }

        [Fact]
        public void IdentifyRequestAsksForLowerCaseNameAndAnswerGivesIp()
        {
            var dcp = new DcpLayer();
            dcp.AddBlockNameOfStation("PAC4200-Feeder-1");
            var request = new PacketBuilder(new EthernetLayer(), dcp).Build(DateTime.Now);

            var answer = DcpLayer.FromPacketBuffer(Device(request).Single().Buffer);
            Assert.Equal(IPAddress.Loopback, answer.Block.OfType<DcpLayerBlockDeviceIPIP>().Single().IpAddress);
        }
    }
}
