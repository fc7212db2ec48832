// Stands in for PcapDotNet.Core.Extensions: the network interface and MAC address behind a live device.
using System.Linq;
using System.Net.NetworkInformation;
using PcapDotNet.Packets.Ethernet;

namespace PcapDotNet.Core.Extensions
{
    public static class LivePacketDeviceExtensions
    {
        public static NetworkInterface GetNetworkInterface(this LivePacketDevice livePacketDevice)
        {
            return NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(x => x.Id == livePacketDevice.InterfaceId);
        }

        public static MacAddress GetMacAddress(this LivePacketDevice livePacketDevice)
        {
            var networkInterface = livePacketDevice.GetNetworkInterface();
            var bytes = networkInterface == null ? new byte[0] : networkInterface.GetPhysicalAddress().GetAddressBytes();
            return MacAddress.Read(bytes.Concat(new byte[6]).Take(6).ToArray(), 0);
        }
    }
}
