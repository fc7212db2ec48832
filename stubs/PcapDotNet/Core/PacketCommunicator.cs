// Stands in for PcapDotNet.Core's PacketCommunicator: sent frames go onto the in-process EthernetWire,
// received frames are those the wire's devices answer, passed through an "ether dst <mac>" filter.
using System;
using System.Collections.Concurrent;
using PcapDotNet.Packets;
using PcapDotNet.Packets.Ethernet;

namespace PcapDotNet.Core
{
    public class PacketCommunicator : IDisposable
    {
        private const string DestinationFilter = "ether dst ";

        private readonly int m_ReadTimeout;
        private readonly BlockingCollection<Packet> m_Received = new BlockingCollection<Packet>();
        private string m_Destination;

        internal PacketCommunicator(int readTimeout)
        {
            m_ReadTimeout = readTimeout;
        }

        public void SendPacket(Packet packet)
        {
            var devices = EthernetWire.Devices;
            if (devices == null) return;
            foreach (var answer in devices(packet))
            {
                m_Received.Add(answer);
            }
        }

        public void SetFilter(string filterValue)
        {
            m_Destination = filterValue.StartsWith(DestinationFilter, StringComparison.OrdinalIgnoreCase)
                ? new MacAddress(filterValue.Substring(DestinationFilter.Length).Trim()).ToString()
                : null;
        }

        public PacketCommunicatorReceiveResult ReceivePacket(out Packet packet)
        {
            while (m_Received.TryTake(out packet, m_ReadTimeout))
            {
                if (m_Destination == null || MacAddress.Read(packet.Buffer, 0).ToString() == m_Destination)
                    return PacketCommunicatorReceiveResult.Ok;
            }
            packet = null;
            return PacketCommunicatorReceiveResult.Timeout;
        }

        public void Dispose()
        {
            m_Received.Dispose();
        }
    }

    public enum PacketCommunicatorReceiveResult
    {
        Ok,
        Timeout
    }

    /// <summary>
    /// Not part of PcapDotNet: the in-process network. A test or run sets Devices to answer each sent
    /// frame with the frames the devices on the wire send back (none when nobody answers).
    /// </summary>
    public static class EthernetWire
    {
        public static Func<Packet, Packet[]> Devices;
    }
}
