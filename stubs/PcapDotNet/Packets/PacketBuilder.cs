// Stands in for PcapDotNet.Packets: PacketBuilder, writes its layers one after the other into one frame.
using System;
using System.Linq;

namespace PcapDotNet.Packets
{
    public class PacketBuilder
    {
        private readonly ILayer[] m_Layers;

        public PacketBuilder(params ILayer[] layers)
        {
            m_Layers = layers;
        }

        public Packet Build(DateTime timestamp)
        {
            var buffer = new byte[m_Layers.Sum(x => x.Length)];
            var offset = 0;
            for (var i = 0; i < m_Layers.Length; i++)
            {
                var length = m_Layers[i].Length;
                m_Layers[i].Write(buffer, offset, buffer.Length - offset - length,
                    i > 0 ? m_Layers[i - 1] : null, i + 1 < m_Layers.Length ? m_Layers[i + 1] : null);
                offset += length;
            }
            return new Packet(buffer, timestamp, DataLinkKind.Ethernet);
        }
    }
}
