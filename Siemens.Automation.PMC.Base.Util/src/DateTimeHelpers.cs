using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Util
{
    /// <summary>
    /// this class contains helper methods that operate on DateTime, Ticks and TimeSpan.
    /// The methods here try to react to exceptional data resolutions (<see cref="Data.Framework.iData.Resolution.Once"/>, 
    /// <see cref="Data.Framework.iData.Resolution.Annually"/> and <see cref="Data.Framework.iData.Resolution.Monthly"/>) 
    /// as good as possible, but no guarantees about detailed correctness of the methods are given.
    /// </summary>
    public class DateTimeHelpers
    {
        /// <summary>
        /// Only static members; the private constructor blocks instances.
        /// </summary>
        private DateTimeHelpers(){}

        /// <summary>
        /// Drops seconds and everything below them, so the result always falls on a whole UTC
        /// minute.
        /// </summary>
        public static DateTime CreateUTCNowWith0Seconds()
        {
            DateTime utcNow = DateTime.UtcNow;
            return new DateTime(utcNow.Year, utcNow.Month, utcNow.Day, utcNow.Hour, utcNow.Minute, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// Each CreateForStartOf method keeps the Kind of dt and does no time-zone conversion.
        /// </summary>
        public static DateTime CreateForStartOfYear(DateTime dt)
        {
            return new DateTime(dt.Year,1,1,0,0,0,dt.Kind);
        }

        public static DateTime CreateForStartOfDay(DateTime dt)
        {
            return new DateTime(dt.Year,dt.Month,dt.Day,0,0,0,dt.Kind);
        }

        public static DateTime CreateForStartOfMonth(DateTime dt)
        {
            return new DateTime(dt.Year,dt.Month,1,0,0,0,dt.Kind);
        }

        /// <summary>
        /// Calculate a <see cref="DateTime"/> representing the first day (Monday) of the week in which <code>dt</code> resides.
        /// Time is set to 00:00:00 on the resulting <see cref="DateTime"/>.
        /// </summary>
        /// <param name="dt">A <see cref="DateTime"/>.</param>
        /// <returns>A <see cref="DateTime"/> representing the beginning of the week (starting at 00:00:00).</returns>
        public static DateTime CreateForStartOfWeek(DateTime dt)
        {
            // Weeks start on Monday. DayOfWeek numbers Sunday as 0, so Sunday goes back 6 days.
            // Any other day goes back DayOfWeek - 1 days, e.g. Wednesday (3) goes back 2.
            DateTime start = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, dt.Kind);
            if (start.DayOfWeek == DayOfWeek.Sunday)
            {
                return start.AddDays(-6);
            }
            else
            {
                return start.AddDays(-(int)start.DayOfWeek + 1);
            }
        }

        /// <summary>
        /// Lists every point t1 + k*r with k &gt;= 0 that is &gt;= t2 and &lt;= tend. A point equal
        /// to t2 is included. The list is empty when the first such point is past tend.
        /// </summary>
        public static IList<long> FindAllPointsInTime(long t1, long t2, long tend, long r)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");
            if (r <= 0)
                throw new ArgumentException("repeat must be > 0.");

            // calc number of repeats to be skipped
            int nd = 0;
            if (t1 < t2)
            {
                // Counts the steps of r needed to reach t2 from t1, rounded up. Example: t1=0,
                // t2=25, r=10 gives nd=3, so with tend=50 the points are 30, 40, 50. With t2=20,
                // nd=2 and 20 itself is kept.
                nd = (int)Math.Ceiling((double)(t2 - t1) / (double)r);
                // note: can't be equal because otherwise t2 would be chosen later
            }

            // calc points
            IList<long> res = new List<long>();
            long tp = t1 + nd * r;
            while (tp <= tend)
            {
                res.Add(tp);
                tp += r;
            }
            return res;
        }

        /// <summary>
        /// Returns the first point t1 + k*r that is strictly after t2 and &lt;= tend, or -1 if
        /// there is none. When t1 &gt; t2, nd stays 0 and t1 itself is the candidate.
        /// </summary>
        public static long FindNextPointInTime(long t1, long t2, long tend, long r)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");
            if (r <= 0)
                throw new ArgumentException("repeat must be > 0.");

            // calc number of repeats to be skipped
            int nd = 0;
            if (t1 < t2)
            {
                nd = (int)Math.Ceiling((double)(t2 - t1) / (double)r);
                // note: can't be equal because otherwise t2 would be chosen later
            }

            // include t1=t2 which could otherwise not be included
            if (t1 == t2)
            {
                nd = 1;
            }

            // Example: t1=0, t2=20, r=10 gives nd=2 and tp=20. That equals t2, so it moves on to
            // 30. With t2=25, nd=3 gives 30 directly.
            long tp = t1 + nd * r;
            // exclude value equal to t2 (the previous binding result)
            if (tp == t2)
                tp += r;     

            if (tp <= tend)
                return tp;
            else
                return -1;
        }

        #region FindAllPointsInTimeXXX
        /// <summary>
        /// Unlike FindNextPointInTimeOnce, a t1 equal to t2 is included here.
        /// </summary>
        public static IList<DateTime> FindAllPointsInTimeOnce(DateTime t1, DateTime t2, DateTime tend)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");

            IList<DateTime> res = new List<DateTime>(1);

            // if current t1 is between last point (t2) and now (tend) it's <= tend and >= t2
            // ergo it's the point to take
            if (!(t1 < t2) && t1 <= tend)
                res.Add(t1);

            return res;
        }

        public static IList<DateTime> FindAllPointsInTimeAnnually(DateTime t1, DateTime t2, DateTime tend)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");

            IList<DateTime> res = new List<DateTime>();

            // AddYears and AddMonths clamp to the last valid day and keep stepping from the
            // clamped value. Example: Jan 31 steps to Feb 28 and then to Mar 28. A Feb 29 start
            // becomes Feb 28 for good after one year.
            DateTime tp = t1;
            // Uses < t2, so a point equal to t2 is returned. The FindNext variants use <= and skip
            // it.
            while (tp < t2)
                tp = tp.AddYears(1);
            while (tp <= tend)
            {
                res.Add(tp);
                tp = tp.AddYears(1);
            }

            return res;
        }

        public static IList<DateTime> FindAllPointsInTimeMonthly(DateTime t1, DateTime t2, DateTime tend)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");

            IList<DateTime> res = new List<DateTime>();

            DateTime tp = t1;
            while (tp < t2)
                tp = tp.AddMonths(1);
            while (tp <= tend)
            {
                res.Add(tp);
                tp = tp.AddMonths(1);
            }

            return res;
        }

        public static IList<DateTime> FindAllPointsInTimeMinutely(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindAllPointsInTime(t1, t2, tend, 1 * TimeSpan.TicksPerMinute);
        }

        public static IList<DateTime> FindAllPointsInTimeInNumberOfMinutes(DateTime t1, DateTime t2, DateTime tend, int numberOfMinutes)
        {
            return FindAllPointsInTime(t1, t2, tend, 1 * TimeSpan.TicksPerMinute * numberOfMinutes);
        }

        public static IList<DateTime> FindAllPointsInTimeDaily(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindAllPointsInTime(t1, t2, tend, 1 * TimeSpan.TicksPerDay);
        }

        public static IList<DateTime> FindAllPointsInTimeWeekly(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindAllPointsInTime(t1, t2, tend, 7 * TimeSpan.TicksPerDay);
        }

        public static IList<DateTime> FindAllPointsInTimeHourly(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindAllPointsInTime(t1, t2, tend, 1 * TimeSpan.TicksPerHour);
        }

        /// <summary>
        /// Works on raw ticks, which ignore Kind. Every result carries t1's Kind.
        /// </summary>
        public static IList<DateTime> FindAllPointsInTime(DateTime t1, DateTime t2, DateTime tend, long r)
        {
            // find all time points
            IList<long> pointsTicks = FindAllPointsInTime(t1.Ticks, t2.Ticks, tend.Ticks, r);

            // convert to DateTime objects
            IList<DateTime> res = new List<DateTime>(pointsTicks.Count);
            foreach (long l in pointsTicks)
                res.Add(new DateTime(l, t1.Kind));

            return res;
        }
        #endregion

        #region FindNextPointInTimeXXX
        public static DateTime FindNextPointInTime(DateTime t1, DateTime t2, DateTime tend, long r)
        {
            // convert to long values and find the next point in ticks
            long tick = FindNextPointInTime(t1.Ticks, t2.Ticks, tend.Ticks, r);
            // A result equal to t2 means there is no new point up to tend.
            if (tick > 0)
                return new DateTime(tick, t1.Kind);
            else
                return t2;
        }

        /// <summary>
        /// Finds the next DateTime point in time considering a daily regulation
        /// </summary>
        /// <param name="t1">Start of the repeating interval</param>
        /// <param name="t2">This is the 'comparsion' time</param>
        /// <param name="tend">This should be 'now'</param>
        /// <returns>If tend is exceeded, t2 is returned, otherwise the next point in time</returns>
        public static DateTime FindNextPointInTimeDaily(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindNextPointInTime(t1, t2, tend, 1 * TimeSpan.TicksPerDay);
        }

        public static DateTime FindNextPointInTimeHourly(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindNextPointInTime(t1, t2, tend, 1 * TimeSpan.TicksPerHour);
        }

        public static DateTime FindNextPointInTimeMinutely(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindNextPointInTime(t1, t2, tend, 1 * TimeSpan.TicksPerMinute);
        }

        /// <summary>
        /// Needs t1 strictly after t2. A t1 equal to t2 counts as already taken and gives back t2.
        /// </summary>
        public static DateTime FindNextPointInTimeOnce(DateTime t1, DateTime t2, DateTime tend)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");

            // if current t1 is between last point (t2) and now (tend) it's <= tend and > t2
            // ergo it's the point to take
            if (t1 > t2 && t1 <= tend)
                return t1;

            return t2;
        }

        public static DateTime FindNextPointInTimeWeekly(DateTime t1, DateTime t2, DateTime tend)
        {
            return FindNextPointInTime(t1, t2, tend, 7 * TimeSpan.TicksPerDay);
        }

        public static DateTime FindNextPointInTimeAnnually(DateTime t1, DateTime t2, DateTime tend)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");

            DateTime tp = t1;
            // <= skips a point equal to t2, which counts as the previous result.
            while (tp <= t2)
                tp = tp.AddYears(1);
            if (tp <= tend)
                return tp;

            return t2;
        }

        public static DateTime FindNextPointInTimeMonthly(DateTime t1, DateTime t2, DateTime tend)
        {
            if (t1 > tend || t2 > tend)
                throw new ArgumentException("t1 or t2 cannot be > tend.");

            DateTime tp = t1;
            while (tp <= t2)
                tp = tp.AddMonths(1);
            if (tp <= tend)
                return tp;

            return t2;
        }
        #endregion

        /// <summary>
        /// Intervals are half-open: end1 == start2 is no overlap. A zero-length interval strictly
        /// inside the other still counts as overlapping. Kinds must match because DateTime
        /// comparison ignores Kind.
        /// </summary>
        public static bool Overlap(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            if (start1.Kind != end1.Kind || end1.Kind != start2.Kind || start2.Kind != end2.Kind)
                throw new ArgumentException("Kinds do not match.");
            if (start1 > end1 || start2 > end2)
                throw new ArgumentException("Start cannot be later than end");

            if (start2 >= end1 || start1 >= end2)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Compares time of day only, to the millisecond. Date and sub-millisecond ticks are
        /// ignored.
        /// </summary>
        public static bool SameTime(DateTime t1, DateTime t2)
        {
            if (t1.Kind != t2.Kind)
                throw new ArgumentException("Kinds of t1 and t2 do not match.");

            if (t1.Hour != t2.Hour)
                return false;

            if (t1.Minute != t2.Minute)
                return false;

            if (t1.Second != t2.Second)
                return false;

            if (t1.Millisecond != t2.Millisecond)
                return false;

            return true;
        }

        /// <summary>
        /// Gives the forward distance from t1's time of day to t2's, always in (0, 1 day]. Example:
        /// t1 22:00 and t2 02:00 give -(22:00 - (02:00 + 1 day)) = 4 hours. Equal times give 24
        /// hours.
        /// </summary>
        public static TimeSpan CalcTimeDifference(DateTime t1, DateTime t2)
        {
            // this 'hack' normalizes both dates to the same day, so only hms(ms) are compared
            if (t1.Kind != t2.Kind)
                throw new ArgumentException("Kinds must match");
            DateTime normDate1 = new DateTime(1, 1, 1, t1.Hour, t1.Minute, t1.Second, t1.Millisecond);
            DateTime normDate2 = new DateTime(1, 1, 1, t2.Hour, t2.Minute, t2.Second, t2.Millisecond);

            if (normDate1 < normDate2)
                return normDate2.Subtract(normDate1); // t1 is earlier in time
            else if (normDate1 > normDate2)
                return -(normDate1.Subtract(normDate2.AddDays(1))); // t2 is earlier in time, but we have to subtract +1 day
            else
                return new TimeSpan(1, 0, 0, 0); // if equal, the intervals are a whole day
        }

        /// <summary>
        /// Date and Kind come from dst. Time down to the millisecond comes from src.
        /// </summary>
        public static DateTime SetTime(DateTime src, DateTime dst)
        {
            // adopt time from src into dst
            return new DateTime(dst.Year, dst.Month, dst.Day, src.Hour, src.Minute, src.Second, src.Millisecond, dst.Kind);
        }

        public static DateTime SetTime(DateTime dst, int hour, int min, int sec, int milisec)
        {
            return new DateTime(dst.Year, dst.Month, dst.Day, hour, min, sec, milisec, dst.Kind);
        }

        /// <summary>
        /// Gives the intersection: the later start and the earlier end. Throws for touching
        /// intervals, because Overlap treats them as disjoint.
        /// </summary>
        public static void CalcOverlap(DateTime t1Start, DateTime t1End, DateTime t2Start, DateTime t2End, out DateTime start, out DateTime end)
        {
            if (!Overlap(t1Start, t1End, t2Start, t2End))
                throw new ArgumentException("No overlap here.");
            start = t1Start;
            if (start < t2Start)
                start = t2Start;
            end = t1End;
            if (end > t2End)
                end = t2End;
        }

        /// <summary>
        /// Only relabels the Kind and does not shift the ticks. An Unspecified value is read as
        /// local clock time.
        /// </summary>
        public static DateTime UnspecifiedToLocal(DateTime timestamp)
        {
            if (timestamp.Kind == DateTimeKind.Unspecified)
                return new DateTime(timestamp.Ticks, DateTimeKind.Local);
            else
                return timestamp;
        }

        public static DateTime ConvertToUTC(DateTime timestamp)
        {
            // Unspecified values are converted as if local. A value already in UTC comes back
            // unchanged.
            return UnspecifiedToLocal(timestamp).ToUniversalTime(); // no need to check Kind, since it already is Local/Utc
        }

        public static DateTime ConvertToLocal(DateTime timestamp)
        {
            return UnspecifiedToLocal(timestamp).ToLocalTime(); // no need to check Kind, since it already is Local/Utc
        }

        public static DateTime AsUnspecified(DateTime timestamp)
        {
            // Keeps the clock reading but drops the Kind, so later conversions treat the value as
            // having no zone.
            return new DateTime(timestamp.Ticks, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// No conversion is done here, and the 'Z' is literal. The caller must pass a UTC value.
        /// Seven fraction digits hold every tick, so text from ReadDateTimeUtc round-trips exactly.
        /// </summary>
        public static string StoreDateTimeUtc(DateTime value)
        {
            return value.ToString(@"yyyy-MM-ddTHH:mm:ss.fffffffZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static DateTime ReadDateTimeUtc(string value)
        {
            // With the 'Z' suffix and AdjustToUniversal, the result has DateTimeKind.Utc.
            return DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture, 
                System.Globalization.DateTimeStyles.AdjustToUniversal);
        }
    }
}
