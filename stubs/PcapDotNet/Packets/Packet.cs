// Stands in for PcapDotNet.Packets: Packet, one captured or built frame.
using System;

namespace PcapDotNet.Packets
{
    public sealed class Packet
    {
        public Packet(byte[] data, DateTime timestamp, DataLinkKind dataLink)
        {
            Buffer = data;
        }

        public byte[] Buffer { get; private set; }
    }

    public enum DataLinkKind
    {
        Ethernet
    }
}
