using System;

namespace Siemens.Automation.PMC.Comm
{
    /// <summary>
    /// SEAbus Port interface
    /// </summary>
    public partial class SEAbusPort : Port
    {

        /// <summary>
        /// Converts DateTime to UInt Value that represents elapsed seconds since Unix time
        /// </summary>
        /// <param name="T">DateTime to be converted</param>
        /// <returns>typecasted uint</returns>
        private static UInt32 DateTimeToUInt(DateTime T)
        {
            DateTime UnixTime = new DateTime(1970, 1, 1);
            // The added local offset cancels the shift that ToUniversalTime applies to an
            // unspecified-kind value, so the epoch ends as midnight 1 January 1970 UTC.
            UnixTime = UnixTime.AddTicks(TimeZone.CurrentTimeZone.GetUtcOffset(UnixTime).Ticks);
            UnixTime = UnixTime.ToUniversalTime();

            // A T of unspecified kind is treated as local time here.
            TimeSpan OutOfTime = T.ToUniversalTime() - UnixTime;
            // The cast drops fractional seconds, so 10.9 s becomes 10.
            return (UInt32)(OutOfTime.TotalSeconds);
        }

        /// <summary>
        /// Converts elapsed seconds since Unix time to a DateTime object
        /// </summary>
        /// <param name="t">uint value to be converted</param>
        /// <returns>DateTime converted time</returns>
        private static DateTime UIntToDateTime(uint t)
        {
            DateTime UnixTime = new DateTime(1970, 1, 1);
            UnixTime = UnixTime.AddTicks(TimeZone.CurrentTimeZone.GetUtcOffset(UnixTime).Ticks);
            UnixTime = UnixTime.ToUniversalTime();

            DateTime OutOfTime = UnixTime.AddSeconds(t);
            // The result has local kind, matching the local times DateTimeToUInt accepts.
            OutOfTime = OutOfTime.ToLocalTime();

            return OutOfTime;
        }
    }
}
