// Stands in for PcapDotNet.Packets: ByteArrayExtensions (writing values into a frame) and Endianity.
using System.Collections.Generic;

namespace PcapDotNet.Packets
{
    public enum Endianity
    {
        Small,
        Big
    }

    public static class ByteArrayExtensions
    {
        public static void Write(this byte[] buffer, ref int offset, byte value)
        {
            buffer[offset++] = value;
        }

        public static void Write(this byte[] buffer, ref int offset, ushort value, Endianity endianity)
        {
            WriteBytes(buffer, ref offset, value, 2, endianity);
        }

        public static void Write(this byte[] buffer, ref int offset, uint value, Endianity endianity)
        {
            WriteBytes(buffer, ref offset, value, 4, endianity);
        }

        public static void Write(this byte[] buffer, ref int offset, IEnumerable<byte> value)
        {
            foreach (var b in value)
            {
                buffer[offset++] = b;
            }
        }

        private static void WriteBytes(byte[] buffer, ref int offset, ulong value, int count, Endianity endianity)
        {
            for (var i = 0; i < count; i++)
            {
                var shift = endianity == Endianity.Big ? (count - 1 - i) * 8 : i * 8;
                buffer[offset++] = (byte)(value >> shift);
            }
        }
    }
}
