using System;
using System.Collections.Generic;
using System.Reflection;

using Siemens.Automation.PMC.Base.Datatypes.CostCenters;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Base.Util;
using log4net;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// Class to store some helper methods for the Costcenter class
    /// </summary>
    public class CostCenterHelpers
    {
        #region Ctor

        /// <summary>
        /// prevent instancies
        /// </summary>
        private CostCenterHelpers()
        { }

        #endregion

        #region methodes

        /// <summary>
        /// checks if the present object overlaps with a range
        /// </summary>
        /// <param name="o">objcet to check</param>
        /// <param name="start">range start</param>
        /// <param name="end">range end</param>
        /// <returns>true if the object includes partly the time range false otherwise</returns>
        public static bool IsValid(IObjectWithTimeRange o, DateTime start, DateTime end)
        {
            TimeRange range = o.TimeRange;
            // The object's range counts as valid when it overlaps [start, end] at any point, not
            // only when it lies inside it.
            return DateTimeHelpers.Overlap(range.Start, o.TimeRange.End, start, end);
        }
 

        /// <summary>
        /// checks if two given objects overlaps each other
        /// </summary>
        /// <param name="o1">the first object to check</param>
        /// <param name="o2">the second object to check</param>
        /// <returns>true if the object includes partly the time range false otherwise</returns>
        public static bool DoOverlap(IObjectWithTimeRange o1, IObjectWithTimeRange o2)
        {
            TimeRange tr1 = o1.TimeRange;
            return DateTimeHelpers.Overlap(tr1.Start, o1.TimeRange.End, o2.TimeRange.Start, o2.TimeRange.End);
        }
        
        /// <summary>
        /// This method adds an object to a list with respect to its priority
        /// </summary>
        /// <example>
        /// SortedList (start1, object1 with prior 0) + object2 with Prior 1 => SortedList(start1, object2)
        /// </example>
        /// <example>
        /// SortedList (start1, object1 with prior 1) + object2 with Prior 0  => Nothing
        /// </example>
        /// <typeparam name="T">
        /// type of the object generic
        /// </typeparam>
        /// <param name="toList">
        /// IList to insert
        /// </param>
        /// <param name="t">
        /// Object to insert
        /// </param>
        /// <throws><see cref="IncompleteTariffsException"/></throws>
        public static void AddWithHigherPrio<T>(ref System.Collections.Generic.SortedList<DateTime, T> toList, T t)
            where T : IObjectWithPriority, IObjectWithTimeRange
        {
            T oldTariff = default(T);
            // Entries are keyed by start time, so only objects starting at the same instant
            // compete; different starts simply coexist.
            toList.TryGetValue(t.TimeRange.Start, out oldTariff);

            if (oldTariff == null)
            {
                toList.Add(t.TimeRange.Start, t);
            }
            else
            {
                // Lower priority loses silently; equal priority cannot be resolved and throws
                // IncompleteTariffsException after logging both ranges.
                if (oldTariff.Priority > t.Priority) return; // old had higher priority, therefore do nothing
                if (oldTariff.Priority == t.Priority)
                {
                    ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Info("AddWithHigherPrio - IncompleteTariffsException: priorities are the same. Old:" + oldTariff.TimeRange.ToString() + ", new:" + t.TimeRange.ToString());
                    throw new IncompleteTariffsException("Got two with same priority! Don't know which one to use");
                }
                // Remove then Add is required because Add throws on an existing key.
                toList.Remove(oldTariff.TimeRange.Start);
                toList.Add(t.TimeRange.Start, t);
            }

        }

        /// <summary>
        /// This method checks if a collection of IWithTimeRange is complete in the given range
        /// </summary>
        /// <typeparam name="T">type of the collection IWithTimeRanges</typeparam>
        /// <param name="inList">the collection of IWithTimeRanges with to check</param>
        /// <param name="tr">the time range into that the timeRanges has to be complete</param>
        /// <returns>
        /// true if the intervals in the collection compose a complete interval from tr.Start to tr.End
        /// false otherwise e.g. there is a gap or they are overlapping
        /// </returns>
        public static bool IsComplete<T>(IList<T> inList, TimeRange tr) where T : IObjectWithTimeRange
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // An empty list never covers a range, and a single item must equal the range exactly.
            if (0 == inList.Count)
            {
                log.Info("IsComplete - FALSE: number of items in the list is 0");
                return false;
            }
            else if (1 == inList.Count)
            {
                log.Info("IsComplete - :" + inList[0].TimeRange.Equals(tr));
                return inList[0].TimeRange.Equals(tr);
            }
            // The list is assumed ordered by start: the first item must begin no later than
            // tr.Start and the last must end no earlier than tr.End.
            if (inList[0].TimeRange.Start > tr.Start)
            {
                log.Info("IsComplete - FALSE: First timestamp:" + inList[0].TimeRange.Start.ToString() + " is after the timerange start:" + tr.Start.ToString());
                return false;
            }
            if (tr.IsEndAfterOthersEnd(inList[inList.Count - 1].TimeRange))
            {
                log.Info("IsComplete - FALSE: Last timestamp:" + inList[inList.Count - 1].TimeRange.End.ToString() + " is before the timerange end:" + tr.End.ToString());
                return false;
            }
            IEnumerator<T> inCollection = inList.GetEnumerator();

            inCollection.MoveNext();
            T t1 = inCollection.Current;
            while (inCollection.MoveNext())
            {
                T t2 = inCollection.Current;
                // Consecutive items must touch exactly: e.g. 08:00-12:00 followed by 12:00-18:00
                // passes, while a gap or overlap at 12:00 fails.
                if (t1.TimeRange.End != t2.TimeRange.Start)
                {
                    log.Info("IsComplete - FALSE: End timestamp:" + t1.TimeRange.End.ToString() + " is not equal to start timestamp:" + t2.TimeRange.Start.ToString());
                    return false;
                }
                t1 = t2;
            }
            log.Info("IsComplete - TRUE");
            return true;
        }
        #endregion
    }
}
