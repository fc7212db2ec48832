using System;
using System.Net;

namespace Siemens.Automation.PMC.Business.Properties.TypeConverters
{
    public static partial class TransportValueConverter
    {
        #region crumbs forms of register conversions

        public static byte[] Int16ToCrumbs(this int value)
        {
            return Int16ToCrumbs((short)value);
        }

        public static string TransportValueToMACAddress(this byte[] value)
        {
            return CrumbsToTransportValue(value).TransportValueToMACAddress();
        }

        public static byte[] MACAddressToTransportValueReturnsByte(this string value)
        {
            return MACAddressToTransportValue(value).TransportValueToCrumbs();
        }

        public static IPAddress TransportValueToIPAddress(this byte[] value)
        {
            return CrumbsToTransportValue(value).TransportValueToIPAddress();
        }

        /// <summary>
        /// Seconds since 1.1.1970 (UTC) in two registers.
        /// </summary>
        public static DateTime EpochToDatetime(ushort[] value)
        {
            return EpochToDatetime(TransportValueToUInt32(value));
        }

        /// <summary>
        /// Seconds since 1.1.1970 (UTC), the low register first.
        /// </summary>
        public static DateTime CrumbsToUnsgined32RegistersSwappedTimeStamp(byte[] value)
        {
            return EpochToDatetime(CrumbsToTransportValue(value).TransportValueToUInt32_RegistersSwapped());
        }

        /// <summary>
        /// Seconds since 1.1.1970 (UTC) in four bytes.
        /// </summary>
        public static DateTime CrumbsToDateTimeUtc(byte[] value)
        {
            return EpochToDatetime(CrumbsToUInt32(value));
        }

        #endregion
    }
}
