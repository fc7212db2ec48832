using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Midnight at the start of the day.
        /// </summary>
        public static DateTime ToDayStart(this DateTime value)
        {
            return value.Date;
        }

        /// <summary>
        /// The last tick of the day.
        /// </summary>
        public static DateTime ToDayEnd(this DateTime value)
        {
            return value.Date.AddDays(1).AddTicks(-1);
        }

        public static bool IsSameMonth(this DateTime value, DateTime other)
        {
            return value.Year == other.Year && value.Month == other.Month;
        }

        /// <summary>
        /// Rounds to whole minutes, half a minute up.
        /// </summary>
        public static TimeSpan RoundToMinutes(this TimeSpan value)
        {
            return TimeSpan.FromMinutes(Math.Round(value.TotalMinutes, MidpointRounding.AwayFromZero));
        }
    }
}
