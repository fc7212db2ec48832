using System;

namespace Siemens.Automation.PMC.Utils
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Midnight at the start of the value's day.
        /// </summary>
        public static DateTime ToDayStart(this DateTime value)
        {
            return value.Date;
        }

        /// <summary>
        /// 23:59:59 of the value's day, as the calendar selects a whole day.
        /// </summary>
        public static DateTime ToDayEnd(this DateTime value)
        {
            return value.Date.AddDays(1).AddSeconds(-1);
        }

        public static bool IsSameMonth(this DateTime value, DateTime other)
        {
            return value.Year == other.Year && value.Month == other.Month;
        }

        /// <summary>
        /// The time span rounded to whole minutes, e.g. 14 min 31 s gives 15 min.
        /// </summary>
        public static TimeSpan RoundToMinutes(this TimeSpan value)
        {
            return TimeSpan.FromMinutes(Math.Round(value.TotalMinutes, MidpointRounding.AwayFromZero));
        }
    }
}
