using System;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public static partial class TransportValueConverter
    {
        #region SnG timestamp

        /// <summary>
        /// Four registers: seconds since 1970 in the first two, nanoseconds in the next two.
        /// </summary>
        public static SnGTimestamp TransportValueToSnGTimestamp(this ushort[] value)
        {
            return new SnGTimestamp(TransportValueToUInt32(value.Take(2).ToArray()), TransportValueToUInt32(value.Skip(2).Take(2).ToArray()));
        }

        public static ushort[] SnGTimestampToTransportValue(this SnGTimestamp value)
        {
            return UInt32ToTransportValue(value.Seconds).Concat(UInt32ToTransportValue(value.Nanoseconds)).ToArray();
        }

        /// <summary>
        /// A float in two registers followed by the SnG timestamp of its measurement.
        /// </summary>
        public static float TransportValueToFloatSnGTimestamp(this ushort[] value, out DateTime timestamp)
        {
            timestamp = TransportValueToSnGTimestamp(value.Skip(2).ToArray()).ToDateTime();
            return TransportValueToFloat(value);
        }

        #endregion
    }
}
