// Stands in for PcapDotNet.Packets.Ethernet: MacAddress, written and shown as "01:0E:CF:00:00:00".
using System;
using System.Linq;

namespace PcapDotNet.Packets.Ethernet
{
    public struct MacAddress
    {
        private readonly ulong m_Value;

        private MacAddress(ulong value)
        {
            m_Value = value;
        }

        public MacAddress(string address)
            : this(address.Split(':').Aggregate(0UL, (c, x) => (c << 8) | Convert.ToByte(x, 16)))
        {
        }

        internal static MacAddress Read(byte[] buffer, int offset)
        {
            return new MacAddress(buffer.Skip(offset).Take(6).Aggregate(0UL, (c, x) => (c << 8) | x));
        }

        internal byte[] GetBytes()
        {
            var value = m_Value;
            return Enumerable.Range(0, 6).Select(i => (byte)(value >> ((5 - i) * 8))).ToArray();
        }

        public override string ToString()
        {
            return string.Join(":", GetBytes().Select(x => x.ToString("X2")));
        }
    }
}
