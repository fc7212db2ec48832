// Stands in for PcapDotNet.Packets: ILayer and Layer, the parts a PacketBuilder writes.
namespace PcapDotNet.Packets
{
    public interface ILayer
    {
        int Length { get; }

        void Write(byte[] buffer, int offset, int payloadLength, ILayer previousLayer, ILayer nextLayer);
    }

    public abstract class Layer : ILayer
    {
        public abstract int Length { get; }

        public abstract void Write(byte[] buffer, int offset, int payloadLength, ILayer previousLayer, ILayer nextLayer);

        public virtual bool Equals(Layer other)
        {
            return ReferenceEquals(this, other);
        }
    }
}
