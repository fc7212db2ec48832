// Stands in for PcapDotNet.Packets.Ethernet: EthernetLayer, the 14-byte Ethernet II header. Destination and
// EtherType come from the next layer when it is an IEthernetNextLayer.
using System.Linq;

namespace PcapDotNet.Packets.Ethernet
{
    public interface IEthernetNextLayer : ILayer
    {
        EthernetType PreviousLayerEtherType { get; }

        MacAddress? PreviousLayerDefaultDestination { get; }
    }

    public enum EthernetType : ushort
    {
    }

    public sealed class EthernetLayer : Layer
    {
        public MacAddress Source { get; set; }

        public override int Length
        {
            get { return 14; }
        }

        public override void Write(byte[] buffer, int offset, int payloadLength, ILayer previousLayer, ILayer nextLayer)
        {
            var next = nextLayer as IEthernetNextLayer;
            var destination = next == null ? null : next.PreviousLayerDefaultDestination;
            buffer.Write(ref offset, destination.HasValue ? destination.Value.GetBytes() : new byte[6]);
            buffer.Write(ref offset, Source.GetBytes());
            buffer.Write(ref offset, next == null ? (ushort)0 : (ushort)next.PreviousLayerEtherType, Endianity.Big);
        }
    }
}
