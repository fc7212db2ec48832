using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Device timestamp of 8 bytes: seconds since 1.1.1970 (UTC), then nanoseconds within that
    /// second, each an unsigned 32 bit number.
    /// </summary>
    public struct SnGTimestamp : IEquatable<SnGTimestamp>
    {
        private static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static readonly SnGTimestamp Empty = new SnGTimestamp(0, 0);

        public uint Seconds { get; private set; }

        public uint Nanoseconds { get; private set; }

        public SnGTimestamp(uint seconds, uint nanoseconds) : this()
        {
            Seconds = seconds;
            Nanoseconds = nanoseconds;
        }

        public SnGTimestamp(byte[] content, int offset, Endianess endianess) : this()
        {
            Seconds = ToUInt32(content, offset, endianess);
            Nanoseconds = ToUInt32(content, offset + 4, endianess);
        }

        public SnGTimestamp(DateTime dateTime) : this()
        {
            TimeSpan sinceEpoch = dateTime.ToUniversalTime() - s_Epoch;
            Seconds = (uint)Math.Floor(sinceEpoch.TotalSeconds);
            Nanoseconds = (uint)((sinceEpoch.Ticks % TimeSpan.TicksPerSecond) * 100);
        }

        public int GetSize()
        {
            return 8;
        }

        public DateTime ToDateTime()
        {
            return s_Epoch.AddSeconds(Seconds).AddTicks(Nanoseconds / 100);
        }

        public IEnumerable<byte> GetBinary(Endianess endianess)
        {
            return GetBytes(Seconds, endianess).Concat(GetBytes(Nanoseconds, endianess));
        }

        private static uint ToUInt32(byte[] content, int offset, Endianess endianess)
        {
            byte[] bytes = content.Skip(offset).Take(4).ToArray();
            if ((endianess == Endianess.BigEndian) == BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return BitConverter.ToUInt32(bytes, 0);
        }

        private static byte[] GetBytes(uint value, Endianess endianess)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            if ((endianess == Endianess.BigEndian) == BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        public bool Equals(SnGTimestamp other)
        {
            return Seconds == other.Seconds && Nanoseconds == other.Nanoseconds;
        }

        public override bool Equals(object obj)
        {
            return obj is SnGTimestamp && Equals((SnGTimestamp)obj);
        }

        public override int GetHashCode()
        {
            return (int)(Seconds ^ (Nanoseconds << 7));
        }

        public static bool operator ==(SnGTimestamp left, SnGTimestamp right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SnGTimestamp left, SnGTimestamp right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return ToDateTime().ToString("yyyy-MM-dd HH:mm:ss.fff");
        }
    }
}
