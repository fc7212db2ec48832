using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public static partial class TransportValueConverter
    {
        #region PAC timestamp, 3-byte timestamp, BCD date

        /// <summary>
        /// Seconds since 1.1.1970 (UTC) in the first two registers; a third register, when
        /// present, adds the milliseconds.
        /// </summary>
        public static DateTime TransportValueToPACTimestamp(this ushort[] value)
        {
            DateTime timestamp = EpochToDatetime(TransportValueToUInt32(value.Take(2).ToArray()));
            return value.Length > 2 ? timestamp.AddMilliseconds(value[2]) : timestamp;
        }

        public static DateTime TransportValueToPACTimestamp(this byte[] value)
        {
            return TransportValueToPACTimestamp(CrumbsToTransportValue(value));
        }

        /// <summary>
        /// The first three bytes of the registers (high byte first): year since 2000, month, day.
        /// </summary>
        public static DateTime TransportValueToDateTime3Bytes(this ushort[] value)
        {
            byte[] bytes = TransportValueToCrumbs(value);
            return new DateTime(2000 + bytes[0], bytes[1], bytes[2], 0, 0, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// Four BCD bytes: year since 2000, month, day, hour. The hour comes back beside the date;
        /// null when the bytes are no valid BCD date.
        /// </summary>
        public static Tuple<DateTime, ushort> ByteBCD4ToDateTime(this byte[] value)
        {
            if (value == null || value.Length < 4 || value.Take(4).Any(x => (x >> 4) > 9 || (x & 0x0F) > 9))
            {
                return null;
            }

            int[] numbers = value.Take(4).Select(x => (x >> 4) * 10 + (x & 0x0F)).ToArray();
            if (numbers[1] < 1 || numbers[1] > 12 || numbers[2] < 1 || numbers[2] > DateTime.DaysInMonth(2000 + numbers[0], numbers[1]))
            {
                return null;
            }

            return Tuple.Create(new DateTime(2000 + numbers[0], numbers[1], numbers[2]), (ushort)numbers[3]);
        }

        public static byte[] DateTimeTo4byteBCD(this DateTime value, int hour)
        {
            return new[] { value.Year % 100, value.Month, value.Day, hour }.Select(x => (byte)(((x / 10) << 4) | (x % 10))).ToArray();
        }

        #endregion

        #region Values with time stamp

        /// <summary>
        /// A float in two registers followed by its time stamp (seconds since 1.1.1970, UTC).
        /// </summary>
        public static float TransportValueToFloatTimestamp(this ushort[] value, out DateTime timestamp)
        {
            timestamp = TransportValueToDateTime(value.Skip(2).Take(2).ToArray());
            return TransportValueToFloat(value);
        }

        /// <summary>
        /// 3WL10 form: the float with its bytes swapped, then seconds since 31.12.1999 with their
        /// bytes swapped.
        /// </summary>
        public static float TransportValueToFloatSwappedBytesTimestamp(this ushort[] value, out DateTime timestamp)
        {
            timestamp = new DateTime(1999, 12, 31) + new TimeSpan(0, 0, (int)TransportValueToUInt32_BytesSwaped(value.Skip(2).ToArray()));
            return TransportValueToFloat(Swapped(value.Take(2).ToArray()));
        }

        /// <summary>
        /// 3WL message: the message number in the first register, then its S7 DATE_AND_TIME time
        /// stamp in four registers. Number 0 means no message.
        /// </summary>
        public static double TransportValueToMessageFormat_3WL(this ushort[] value, out DateTime timestamp, out DataTransfer dataTransfer)
        {
            if (value == null || value.Length < 5 || value[0] == 0)
            {
                timestamp = DateTime.MinValue;
                dataTransfer = DataTransfer.InvalidDataNoValue;
                return double.NaN;
            }

            timestamp = TransportValueToS7TimeToDateTime(value.Skip(1).Take(4).ToArray());
            dataTransfer = DataTransfer.ValidData;
            return value[0];
        }

        #endregion

        #region I&M values

        /// <summary>
        /// Inverse of IMData.ConvertImManufacturerId: the leading number, e.g. "42 (SIEMENS AG)" gives 42.
        /// </summary>
        public static byte[] ManufacturerIdToTransportValue(this string value)
        {
            string number = new string((value ?? string.Empty).Trim().TakeWhile(char.IsDigit).ToArray());
            return Int16ToCrumbs(number.Length == 0 ? (short)0 : short.Parse(number));
        }

        /// <summary>
        /// Inverse of IMData.ConvertImVersion: "1.2" gives the bytes 1 and 2.
        /// </summary>
        public static byte[] ImVersionToCrumbs(this string value)
        {
            string[] parts = (value ?? string.Empty).Trim().TrimStart('V', 'v').Split('.');
            byte major, minor;
            byte.TryParse(parts[0], out major);
            if (parts.Length < 2 || !byte.TryParse(parts[1], out minor))
            {
                minor = 0;
            }

            return new[] { major, minor };
        }

        #endregion
    }
}
