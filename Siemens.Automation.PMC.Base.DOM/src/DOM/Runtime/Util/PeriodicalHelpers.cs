using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using Siemens.Automation.PMC.Base.Util;


namespace Siemens.Automation.PMC.Base.DOM.Runtime.Util
{
    /// <summary>
    /// Utility class for periodical handling.
    /// </summary>
    public class PeriodicalHelpers {

        /// <summary>
        /// Constructor.
        /// </summary>
        private PeriodicalHelpers() { }


        /// <summary>
        /// Finds the next point in time for a cycle-time xyz measuring point according to the
        /// given properties.
        /// <para>
        /// The interval [t1, t2] specifies the point-of-time interval,
        /// that is searched for an appropriate point-of-time. A point
        /// of time is said to be appropriate if the difference beween
        /// t and t2 is >= 0 and the time belongs to the cycle time xyz.
        /// The parameter tend specifies the greatest time value that
        /// should be calculated.
        /// </para>
        /// Example:
        /// <code>
        /// ManualMeasuringPoint mp = new ManualMeasuringPoint();
        /// mp.Period = ReadingCyclePeriodEnum.Weekly;
        /// 
        /// DateTime now = DateTime.UtcNow;
        ///
        /// DateTime tn = PeriodicalHelpers.FindNextPointInTime(now, now, DateTime.MaxValue, mp.Period);
        /// </code>
        /// <para>
        /// to calculate the next point-of-time upon which to perform a
        /// reading for the manual measuring point.
        /// </para>
        /// 
        /// </summary>
        /// <param name="t1">Specifies interval for which to look for an appropriate point in time.</param>
        /// <param name="t2">Specifies interval for which to look for an appropriate point in time.</param>
        /// <param name="tend">Specifies the greatest point-of-time to find.</param>
        /// <param name="period">Specifies the period that the point of time must belong to.</param>
        public static System.DateTime FindNextPointInTime(System.DateTime t1, System.DateTime t2, System.DateTime tend, ManualMeasuringPoint.ReadingCyclePeriodEnum period)
        {
            // Check params
            if (t1 > tend || t2 > tend)
            {
                // Only the upper bound tend is checked here; t1 > t2 is not rejected. Equal values
                // pass, so t1 == t2 == tend is accepted.
                throw new ArgumentException("t1 or t2 cannot be > tend.");
            }

            // Each period goes to its own DateTimeHelpers method. A value with no case, such as a
            // newly added enum member, throws PMCException rather than ArgumentException.
            switch (period)
            {
                case ManualMeasuringPoint.ReadingCyclePeriodEnum.Annually:
 	                return DateTimeHelpers.FindNextPointInTimeAnnually(t1, t2, tend);
                case ManualMeasuringPoint.ReadingCyclePeriodEnum.Daily:
 	                return DateTimeHelpers.FindNextPointInTimeDaily(t1, t2, tend);
                case ManualMeasuringPoint.ReadingCyclePeriodEnum.Hourly:
 	                return DateTimeHelpers.FindNextPointInTimeHourly(t1, t2, tend);
                case ManualMeasuringPoint.ReadingCyclePeriodEnum.Monthly:
 	                return DateTimeHelpers.FindNextPointInTimeMonthly(t1, t2, tend);
                case ManualMeasuringPoint.ReadingCyclePeriodEnum.Weekly:
 	                return DateTimeHelpers.FindNextPointInTimeWeekly(t1, t2, tend);
                default:
 	                throw new PMCException("Unknown ManualMeasuringPoint.ReadingCyclePeriodEnum: " + period);
            }
        }

        /// <summary>
        /// This method creates a list of pointes in time for a given interval and on a given schedule, periodically.
        /// </summary>
        /// <returns>List of DateTimes</returns>
        public static IList<System.DateTime> FindAllPointsInTime(System.DateTime t1, System.DateTime t2, System.DateTime tend, PeriodTypeEnum period)
        {
            // Check params
            if (t1 > tend || t2 > tend)
            {
                throw new ArgumentException("t1 or t2 cannot be > tend.");
            }

            // Same bound check as FindNextPointInTime, but this switch takes PeriodTypeEnum. It
            // has cases that FindNextPointInTime does not handle: Once, Minutely and FiveMinutes.
            switch (period)
            {
                case PeriodTypeEnum.RunOnce:
                    return DateTimeHelpers.FindAllPointsInTimeOnce(t1, t2, tend);
                case PeriodTypeEnum.RunMinutely:
                    return DateTimeHelpers.FindAllPointsInTimeMinutely(t1, t2, tend);
                case PeriodTypeEnum.RunEveryFiveMinutes:
                    // FiveMinutes has no dedicated helper. It uses the general n-minute helper
                    // with n = 5, so another minute step only needs a new case passing its count.
                    return DateTimeHelpers.FindAllPointsInTimeInNumberOfMinutes(t1, t2, tend, 5);
                case PeriodTypeEnum.RunHourly:
                    return DateTimeHelpers.FindAllPointsInTimeHourly(t1, t2, tend);
                case PeriodTypeEnum.RunDaily:
                    return DateTimeHelpers.FindAllPointsInTimeDaily(t1, t2, tend);
                case PeriodTypeEnum.RunWeekly:
                    return DateTimeHelpers.FindAllPointsInTimeWeekly(t1,t2,tend);
                case PeriodTypeEnum.RunMonthly:
                    return DateTimeHelpers.FindAllPointsInTimeMonthly(t1,t2,tend);
                // Yearly maps to the helper named Annually, matching the conversion below.
                case PeriodTypeEnum.RunAnnually:
                    return DateTimeHelpers.FindAllPointsInTimeAnnually(t1,t2,tend);
                default:
                    throw new PMCException("Unknown PeriodTypeEnum: " + period);
            }
        }

        /// <summary>
        /// This method converts the ReadingCyclePeriodEnum to PeriodTypeEnum.
        /// </summary>
        /// <param name="cyclePeriod">The periodic cycle of type ReadingCyclePeriodEnum</param>
        /// <returns>The corresponding periodic cycle of type PeriodTypeEnum.</returns>
        public static PeriodTypeEnum ConvertReadingCyclePeriodEnumToPeriodTypeEnum(ManualMeasuringPoint.ReadingCyclePeriodEnum cyclePeriod)
        {
                // Unlike the two finders, an unmatched value does not throw. It falls back to
                // Once, so a new ReadingCyclePeriodEnum member maps to Once without error until a
                // case is added here.
                switch (cyclePeriod)
                {
                    case ManualMeasuringPoint.ReadingCyclePeriodEnum.Hourly:
                        return PeriodTypeEnum.RunHourly;
                    case ManualMeasuringPoint.ReadingCyclePeriodEnum.Daily:
                        return PeriodTypeEnum.RunDaily;
                    case ManualMeasuringPoint.ReadingCyclePeriodEnum.Weekly:
                        return PeriodTypeEnum.RunWeekly;
                    case ManualMeasuringPoint.ReadingCyclePeriodEnum.Monthly:
                        return PeriodTypeEnum.RunMonthly;
                    // Annually becomes Yearly; the member names differ between the two enums.
                    case ManualMeasuringPoint.ReadingCyclePeriodEnum.Annually:
                        return PeriodTypeEnum.RunAnnually;
                }
                //Default value
                return PeriodTypeEnum.RunOnce;

        }
    }
}
