using System;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public static partial class TransportValueConverter
    {
        #region values with timestamp, BCD dates

        /// <summary>
        /// A float in two registers followed by its timestamp, seconds since 1.1.1970 (UTC) in two registers.
        /// </summary>
        public static float TransportValueToFloatTimestamp(this ushort[] value, out DateTime timestamp)
        {
            timestamp = TransportValueToDateTime(value.Skip(2).Take(2).ToArray());
            return TransportValueToFloat(value.Take(2).ToArray());
        }

        /// <summary>
        /// 3WL10: a float with swapped bytes in two registers, then seconds since 1.1.2000 with swapped registers
        /// (as the 3WL10 unsigned value with timestamp).
        /// </summary>
        public static float TransportValueToFloatSwappedBytesTimestamp(this ushort[] value, out DateTime timestamp)
        {
            timestamp = new DateTime(2000, 1, 1) + new TimeSpan(0, 0, (int)TransportValueToUInt32_RegistersSwapped(value.Skip(2).Take(2).ToArray()));
            return BitConverter.ToSingle(BitConverter.GetBytes(TransportValueToUInt32_BytesSwaped(value.Take(2).ToArray())), 0);
        }

        /// <summary>
        /// Four BCD bytes year (20yy), month, day, hour: the date and the hour apart. A byte that is no BCD
        /// number or a date that does not exist gives null.
        /// </summary>
        public static Tuple<DateTime, ushort> ByteBCD4ToDateTime(this byte[] value)
        {
            if (value == null || value.Length < 4 || value.Take(4).Any(x => (x >> 4) > 9 || (x & 0x0F) > 9))
            {
                return null;
            }
            int year = 2000 + FromBcd(value[0]), month = FromBcd(value[1]), day = FromBcd(value[2]);
            if (month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
            {
                return null;
            }
            return Tuple.Create(new DateTime(year, month, day), (ushort)FromBcd(value[3]));
        }

        public static byte[] DateTimeTo4byteBCD(this DateTime value, int hour)
        {
            return new[] { ToBcd(value.Year % 100), ToBcd(value.Month), ToBcd(value.Day), ToBcd(hour) };
        }

        #endregion
    }
}
