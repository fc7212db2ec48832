using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    /// <summary>
    /// Converts between values and their transport form: Modbus registers (ushort[], the high
    /// byte first in each register, the high register first) and byte arrays ("crumbs", the
    /// high byte first). The _BytesSwaped / _RegistersSwapped forms carry the low register first.
    /// </summary>
    public static partial class TransportValueConverter
    {
        /// <summary>
        /// Overlays the bytes B0 (lowest) to B3 of a 16 or 32 bit value.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct Union
        {
            [FieldOffset(0)] public byte B0;
            [FieldOffset(1)] public byte B1;
            [FieldOffset(2)] public byte B2;
            [FieldOffset(3)] public byte B3;
            [FieldOffset(0)] public ushort UShort;
            [FieldOffset(0)] public uint UInt;
            [FieldOffset(0)] public int Int;
        }

        private static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region registers <-> bytes

        public static byte[] TransportValueToCrumbs(this ushort[] value)
        {
            var crumbs = new byte[value.Length * 2];
            for (int i = 0; i < value.Length; i++)
            {
                crumbs[2 * i] = (byte)(value[i] >> 8);
                crumbs[2 * i + 1] = (byte)value[i];
            }
            return crumbs;
        }

        /// <summary>
        /// An odd byte count is padded with a zero low byte in the last register.
        /// </summary>
        public static ushort[] CrumbsToTransportValue(this byte[] value)
        {
            var registers = new ushort[(value.Length + 1) / 2];
            for (int i = 0; i < value.Length; i++)
            {
                registers[i / 2] |= (ushort)(i % 2 == 0 ? value[i] << 8 : value[i]);
            }
            return registers;
        }

        private static ulong ToUnsigned(ushort[] value)
        {
            ulong result = 0;
            foreach (ushort register in value)
            {
                result = (result << 16) | register;
            }
            return result;
        }

        private static ushort[] FromUnsigned(ulong value, int registers)
        {
            var result = new ushort[registers];
            for (int i = registers - 1; i >= 0; i--)
            {
                result[i] = (ushort)value;
                value >>= 16;
            }
            return result;
        }

        private static ulong CrumbsToUnsigned(byte[] value)
        {
            ulong result = 0;
            foreach (byte crumb in value)
            {
                result = (result << 8) | crumb;
            }
            return result;
        }

        private static byte[] UnsignedToCrumbs(ulong value, int bytes)
        {
            var result = new byte[bytes];
            for (int i = bytes - 1; i >= 0; i--)
            {
                result[i] = (byte)value;
                value >>= 8;
            }
            return result;
        }

        private static ushort[] Swapped(ushort[] value)
        {
            return value.Reverse().ToArray();
        }

        #endregion

        #region integers

        public static short TransportValueToInt16(this ushort[] value)
        {
            return (short)value[0];
        }

        public static ushort TransportValueToUInt16(this ushort[] value)
        {
            return value[0];
        }

        /// <summary>
        /// One register gives its unsigned value, two registers a signed 32 bit value.
        /// </summary>
        public static int TransportValueToInt32(this ushort[] value)
        {
            return (int)(uint)ToUnsigned(value.Take(2).ToArray());
        }

        public static uint TransportValueToUInt32(this ushort[] value)
        {
            return (uint)ToUnsigned(value.Take(2).ToArray());
        }

        public static ulong TransportValueToUInt64(this ushort[] value)
        {
            return ToUnsigned(value.Take(4).ToArray());
        }

        public static short TransportValueToInt16_BytesSwaped(this ushort[] value)
        {
            return (short)(ushort)((value[0] << 8) | (value[0] >> 8));
        }

        public static int TransportValueToInt32_BytesSwaped(this ushort[] value)
        {
            return TransportValueToInt32(Swapped(value.Take(2).ToArray()));
        }

        public static int TransportValueToInt32_RegistersSwaped(this ushort[] value)
        {
            return TransportValueToInt32(Swapped(value.Take(2).ToArray()));
        }

        public static uint TransportValueToUInt32_BytesSwaped(this ushort[] value)
        {
            return TransportValueToUInt32(Swapped(value.Take(2).ToArray()));
        }

        public static uint TransportValueToUInt32_RegistersSwapped(this ushort[] value)
        {
            return TransportValueToUInt32(Swapped(value.Take(2).ToArray()));
        }

        public static long TransportValueToInt64_BytesSwaped(this ushort[] value)
        {
            return (long)ToUnsigned(Swapped(value.Take(4).ToArray()));
        }

        public static ushort[] Int16ToTransportValue(this short value)
        {
            return new[] { (ushort)value };
        }

        public static ushort[] Int16ToTransportValue_BytesSwaped(this short value)
        {
            return new[] { (ushort)(((ushort)value << 8) | ((ushort)value >> 8)) };
        }

        public static ushort[] UInt16ToTransportValue(this ushort value)
        {
            return new[] { value };
        }

        public static ushort[] Int32ToTransportValue(this int value)
        {
            return FromUnsigned((uint)value, 2);
        }

        public static ushort[] Int32ToTransportValue_BytesSwaped(this int value)
        {
            return Swapped(Int32ToTransportValue(value));
        }

        public static ushort[] UInt32ToTransportValue(this uint value)
        {
            return FromUnsigned(value, 2);
        }

        public static ushort[] Int64ToTransportValue(this long value)
        {
            return FromUnsigned((ulong)value, 4);
        }

        public static ushort[] UInt64ToTransportValue(this ulong value)
        {
            return FromUnsigned(value, 4);
        }

        #endregion

        #region floating point

        public static float TransportValueToFloat(this ushort[] value)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(TransportValueToUInt32(value)), 0);
        }

        /// <summary>
        /// The float rounded to the given number of decimals.
        /// </summary>
        public static float TransportValueToFloat(this ushort[] value, int precision)
        {
            return (float)Math.Round(TransportValueToFloat(value), precision);
        }

        public static ushort[] FloatToTransportValue(this float value)
        {
            return UInt32ToTransportValue(BitConverter.ToUInt32(BitConverter.GetBytes(value), 0));
        }

        public static double TransportValueToDouble(this ushort[] value)
        {
            return BitConverter.Int64BitsToDouble((long)ToUnsigned(value.Take(4).ToArray()));
        }

        public static ushort[] DoubleToTransportValue(this double value)
        {
            return FromUnsigned((ulong)BitConverter.DoubleToInt64Bits(value), 4);
        }

        #endregion

        #region crumbs

        public static byte CrumbsToByte(this byte[] value)
        {
            return value[0];
        }

        public static sbyte CrumbsToSByte(this byte[] value)
        {
            return (sbyte)value[0];
        }

        public static short CrumbsToInt16(this byte[] value)
        {
            return (short)CrumbsToUnsigned(value.Take(2).ToArray());
        }

        public static ushort CrumbsToUInt16(this byte[] value)
        {
            return (ushort)CrumbsToUnsigned(value.Take(2).ToArray());
        }

        public static ushort CrumbsToUShort(this byte[] value)
        {
            return CrumbsToUInt16(value);
        }

        public static int CrumbsToInt32(this byte[] value)
        {
            return (int)CrumbsToUnsigned(value.Take(4).ToArray());
        }

        public static uint CrumbsToUInt32(this byte[] value)
        {
            return (uint)CrumbsToUnsigned(value.Take(4).ToArray());
        }

        /// <summary>
        /// Four bytes whose two registers come low register first.
        /// </summary>
        public static int CrumbsToInt32Swapped(this byte[] value)
        {
            return TransportValueToInt32_RegistersSwaped(CrumbsToTransportValue(value.Take(4).ToArray()));
        }

        public static long CrumbsToLong(this byte[] value)
        {
            return BitConverter.ToInt64(value, 0);
        }

        public static ulong CrumbsToULong(this byte[] value)
        {
            return CrumbsToUnsigned(value.Take(8).ToArray());
        }

        public static float CrumbsToFloat(this byte[] value)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(CrumbsToUInt32(value)), 0);
        }

        public static byte[] ByteToCrumbs(this byte value)
        {
            return new[] { value };
        }

        public static byte[] SByteToCrumbs(this sbyte value)
        {
            return new[] { (byte)value };
        }

        public static byte[] Int16ToCrumbs(this short value)
        {
            return UnsignedToCrumbs((ushort)value, 2);
        }

        public static byte[] UInt16ToCrumbs(this ushort value)
        {
            return UnsignedToCrumbs(value, 2);
        }

        public static byte[] UShortToCrumbs(this ushort value)
        {
            return UInt16ToCrumbs(value);
        }

        public static byte[] Int32ToCrumbs(this int value)
        {
            return UnsignedToCrumbs((uint)value, 4);
        }

        public static byte[] IntToCrumbs(this int value)
        {
            return Int32ToCrumbs(value);
        }

        public static byte[] UInt32ToCrumbs(this uint value)
        {
            return UnsignedToCrumbs(value, 4);
        }

        /// <summary>
        /// The low byte first (the 3WA's breaker status reads a 32 bit value from bytes 0 to 3).
        /// </summary>
        public static byte[] Int64ToCrumbs(this long value)
        {
            return BitConverter.GetBytes(value);
        }

        public static byte[] LongToCrumbs(this long value)
        {
            return Int64ToCrumbs(value);
        }

        public static byte[] ULongToCrumbs(this ulong value)
        {
            return UnsignedToCrumbs(value, 8);
        }

        public static byte[] FloatToCrumbs(this float value)
        {
            return UInt32ToCrumbs(BitConverter.ToUInt32(BitConverter.GetBytes(value), 0));
        }

        #endregion

        #region text

        /// <summary>
        /// The text of the first maxLength bytes, read as UTF-8, up to the first NUL.
        /// </summary>
        public static string TransportValueToText(this ushort[] value, int maxLength)
        {
            return CrumbsToText(TransportValueToCrumbs(value).Take(maxLength).ToArray());
        }

        public static string TransportValueToTextASCII(this ushort[] value, int maxLength)
        {
            byte[] crumbs = TransportValueToCrumbs(value).Take(maxLength).ToArray();
            return Encoding.ASCII.GetString(crumbs).Split('\0')[0];
        }

        /// <summary>
        /// Text whose two bytes in each register come low byte first.
        /// </summary>
        public static string TransportValueToTextReverse(this ushort[] value, int registerCount)
        {
            var crumbs = new byte[registerCount * 2];
            for (int i = 0; i < registerCount && i < value.Length; i++)
            {
                crumbs[2 * i] = (byte)value[i];
                crumbs[2 * i + 1] = (byte)(value[i] >> 8);
            }
            return Encoding.ASCII.GetString(crumbs);
        }

        public static string CrumbsToText(this byte[] value)
        {
            return Encoding.UTF8.GetString(value).Split('\0')[0];
        }

        /// <summary>
        /// The text in maxLength bytes, padded with NUL (the text is cut when longer).
        /// </summary>
        public static ushort[] TextToTransportValue(string text, int maxLength)
        {
            var crumbs = new byte[maxLength];
            byte[] textBytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            Array.Copy(textBytes, crumbs, Math.Min(textBytes.Length, maxLength));
            return CrumbsToTransportValue(crumbs);
        }

        public static ushort[] TextASCIIToTransportValue(string text, int maxLength)
        {
            var crumbs = new byte[maxLength];
            byte[] textBytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
            Array.Copy(textBytes, crumbs, Math.Min(textBytes.Length, maxLength));
            return CrumbsToTransportValue(crumbs);
        }

        /// <summary>
        /// The opposite of TransportValueToTextReverse: the low byte of each register first.
        /// </summary>
        public static ushort[] TextToTransportValueRevesre(string text)
        {
            byte[] textBytes = Encoding.ASCII.GetBytes(text ?? string.Empty);
            var registers = new ushort[(textBytes.Length + 1) / 2];
            for (int i = 0; i < textBytes.Length; i++)
            {
                registers[i / 2] |= (ushort)(i % 2 == 0 ? textBytes[i] : textBytes[i] << 8);
            }
            return registers;
        }

        #endregion

        #region addresses

        /// <summary>
        /// Four bytes in two registers, the first octet in the high byte of the first register.
        /// </summary>
        public static IPAddress TransportValueToIPAddress(this ushort[] value)
        {
            return new IPAddress(TransportValueToCrumbs(value).Take(4).ToArray());
        }

        /// <summary>
        /// One octet in each of four registers.
        /// </summary>
        public static IPAddress TransportValueToIPAddressStraightFormat(this ushort[] value)
        {
            return new IPAddress(value.Take(4).Select(x => (byte)x).ToArray());
        }

        public static ushort[] IPAddressToTransportValue(string value)
        {
            return CrumbsToTransportValue(GetIPAddress(value).GetAddressBytes());
        }

        public static byte[] IPAddressToTransportValueReturnByte(this string value)
        {
            return GetIPAddress(value).GetAddressBytes();
        }

        public static ushort[] IPAddressStraightFormatToTransportValue(string value)
        {
            return GetIPAddress(value).GetAddressBytes().Select(x => (ushort)x).ToArray();
        }

        /// <summary>
        /// The address in the text; IPAddress.None when it is no address.
        /// </summary>
        public static IPAddress GetIPAddress(string value)
        {
            IPAddress address;
            return IPAddress.TryParse(value, out address) ? address : IPAddress.None;
        }

        /// <summary>
        /// Six bytes in three registers, shown as "00-1B-1B-12-34-56".
        /// </summary>
        public static string TransportValueToMACAddress(this ushort[] value)
        {
            return new PhysicalAddress(TransportValueToCrumbs(value).Take(6).ToArray()).ToMacText("-");
        }

        public static string TransportValueToMACAddressText(this ushort[] value)
        {
            return new PhysicalAddress(TransportValueToCrumbs(value).Take(6).ToArray()).ToMacText(":");
        }

        /// <summary>
        /// One byte in each of six registers.
        /// </summary>
        public static string TransportValueToMACAddressStraightFormat(this ushort[] value)
        {
            return new PhysicalAddress(value.Take(6).Select(x => (byte)x).ToArray()).ToMacText("-");
        }

        public static ushort[] MACAddressToTransportValue(string value)
        {
            return CrumbsToTransportValue(ParseMac(value));
        }

        public static ushort[] MACAddressStraightFormatToTransportValue(string value)
        {
            return ParseMac(value).Select(x => (ushort)x).ToArray();
        }

        private static string ToMacText(this PhysicalAddress address, string separator)
        {
            return string.Join(separator, address.GetAddressBytes().Select(x => x.ToString("X2")));
        }

        private static byte[] ParseMac(string value)
        {
            string hex = new string((value ?? string.Empty).Where(Uri.IsHexDigit).ToArray()).PadRight(12, '0');
            return Enumerable.Range(0, 6).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        #endregion

        #region date and time

        /// <summary>
        /// Seconds since 1.1.1970 (UTC) in two registers.
        /// </summary>
        public static DateTime TransportValueToDateTime(this ushort[] value)
        {
            return EpochToDatetime(TransportValueToUInt32(value));
        }

        public static ushort[] DateTimeToTransportValue(DateTime value)
        {
            return UInt32ToTransportValue((uint)(value.ToUniversalTime() - s_Epoch).TotalSeconds);
        }

        public static DateTime CrumbsToDateTime(this byte[] value)
        {
            return EpochToDatetime(CrumbsToUInt32(value));
        }

        public static byte[] DateTimeToCrumbs(this DateTime value)
        {
            return UInt32ToCrumbs((uint)(value.ToUniversalTime() - s_Epoch).TotalSeconds);
        }

        public static DateTime EpochToDatetime(long secondsSince1970)
        {
            return s_Epoch.AddSeconds(secondsSince1970);
        }

        public static long DateTimeToEpoch(this DateTime value)
        {
            return (long)(value.ToUniversalTime() - s_Epoch).TotalSeconds;
        }

        /// <summary>
        /// S7 DATE_AND_TIME: eight BCD bytes year (90..99 = 19xx), month, day, hour, minute,
        /// second, then three digits of milliseconds and the day of the week.
        /// </summary>
        public static DateTime CrumbsToS7TimeToDateTime(this byte[] value)
        {
            int year = FromBcd(value[0]);
            year += year >= 90 ? 1900 : 2000;
            int milliseconds = FromBcd(value[6]) * 10 + (value[7] >> 4);
            return new DateTime(year, FromBcd(value[1]), FromBcd(value[2]), FromBcd(value[3]), FromBcd(value[4]), FromBcd(value[5]), milliseconds);
        }

        public static byte[] DateTimeToS7TimeToCrumbs(DateTime value)
        {
            return new[]
            {
                ToBcd(value.Year % 100), ToBcd(value.Month), ToBcd(value.Day), ToBcd(value.Hour), ToBcd(value.Minute), ToBcd(value.Second),
                ToBcd(value.Millisecond / 10), (byte)(((value.Millisecond % 10) << 4) | ((int)value.DayOfWeek + 1))
            };
        }

        public static DateTime TransportValueToS7TimeToDateTime(this ushort[] value)
        {
            return CrumbsToS7TimeToDateTime(TransportValueToCrumbs(value));
        }

        public static ushort[] DateTimeToS7TimeToTransportValue(DateTime value)
        {
            return CrumbsToTransportValue(DateTimeToS7TimeToCrumbs(value));
        }

        private static int FromBcd(byte value)
        {
            return (value >> 4) * 10 + (value & 0x0F);
        }

        private static byte ToBcd(int value)
        {
            return (byte)(((value / 10) << 4) | (value % 10));
        }

        #endregion
    }
}
