using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// This helper owns the algorithm how tariff costs are calculated for a given time range.
    /// </summary>
    public class TariffHelpers
    {

        #region Constructors

        private TariffHelpers()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        ///   Fill the gaps of a given list of costs. Extends the first and last item until the tr is filled
        /// </summary>
        /// <param name="inList">
        /// </param>
        /// <param name="toRange">
        /// </param>
        /// <returns>
        /// </returns>
        public static IList<CostsWithValidity> FillGaps(IList<CostsWithValidity> inList, TimeRange toRange)
        {
            List<CostsWithValidity> tmp = new List<CostsWithValidity>(inList.Count);
            tmp.AddRange(inList);

            // add a lowest-priority entry covering the whole range
            tmp.Add(
                new CostsWithValidity(toRange.Start, toRange.End, 0, int.MinValue, null));
            // Sorting before RemoveOverlaps keeps the result ordered by time.
            tmp.Sort();
            // Gives gap-free output because the filler entry spans the whole of toRange.
            IList<CostsWithValidity> res = RemoveOverlaps(tmp);
            return MergeSame(res);
        }

        /// <summary>
        ///   Checks whether the tariff costs for the TimeRange covered by the arguments are ok (they don't contain gaps).
        /// </summary>
        /// <param name="sa"> </param>
        /// <returns> </returns>
        public static bool AreTariffsOk(SupplierAgreement sa)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            TimeRange tr = sa.TimeRange;
            try
            {
                // Gaps are not filled here, so IsComplete fails for any stretch of the agreement
                // that no tariff covers.
                IList<CostsWithValidity> res = CreateTariffList(sa, tr);
                if (CostCenterHelpers.IsComplete(res, tr))
                {
                    return true;
                }
            }
            catch (IncompleteTariffsException)
            {
                log.Info("AreTariffsOk: IncompleteTariffsException has been thrown");
            }
            catch (Exception)
            {
                log.Info("AreTariffsOk: return FALSE - Exception has been thrown");
                return false;
            }
            log.Info("AreTariffsOk: return FALSE");

            return false;
        }

        /// <summary>
        ///   Creates a minimal list that covers the TimeRang without gaps. Merge tariffs with same period and same costs.
        /// </summary>
        /// <param name="sa"> The supplier agreement containing the prices </param>
        /// <param name="tr"> </param>
        /// <returns> </returns>
        public static IList<CostsWithValidity> CreateMinimalTariffList(SupplierAgreement sa, TimeRange tr)
        {
            IList<CostsWithValidity> list = CreateTariffList(sa, tr);

            // The merge runs before the completeness check. An incomplete list is rejected with
            // IncompleteTariffsException instead of being returned.
            IList<CostsWithValidity> minList = MergeSame(list);

            if (!CostCenterHelpers.IsComplete(minList, tr))
            {
                throw new IncompleteTariffsException();
            }

            return minList;
        }

        /// <summary>
        ///   Creates a Tariff List with all tariffs of the contract between Start and integration
        ///   Eventual gaps in the list are not filled.
        /// </summary>
        /// <param name="sa"> </param>
        /// <param name="tr"> </param>
        /// <returns> </returns>
        public static IList<CostsWithValidity> CreateTariffList(SupplierAgreement sa, TimeRange tr)
        {
            List<CostsWithValidity> list = new List<CostsWithValidity>();

            foreach (Tariff tariff in sa.TariffLinks)
            {
                list.AddRange(CreateList(tariff, tr, sa.Unit));
            }

            // Sorting puts the entries in time order so that RemoveOverlaps returns a result
            // ordered by time.
            list.Sort();
            return RemoveOverlaps(list);
        }

        public static IList<CostsWithValidity> MergeSame<T>(IList<T> inList) where T : CostsWithValidity
        {
            IList<CostsWithValidity> mergedList = new List<CostsWithValidity>(inList.Count);

            IEnumerator<T> it = inList.GetEnumerator();

            bool hasNext = it.MoveNext();
            while (hasNext)
            {
                // Copies the entry so that extending ValidTo does not change the caller's list.
                CostsWithValidity calculatedTariff = new CostsWithValidity(it.Current);
                hasNext = it.MoveNext();
                // Absorbs following entries as long as cost and unit both match. The merged entry
                // takes the last one's ValidTo without checking that the entries touch, so the
                // input is expected to be sorted and free of gaps.
                while (hasNext)
                {
                    // abort if following option is different from current merge option
                    if (calculatedTariff.Cost != it.Current.Cost)
                    {
                        break;
                    }
                    if (! calculatedTariff.Unit.PMCEquals(it.Current.Unit))
                    {
                        break;
                    }

                    calculatedTariff.ValidTo = it.Current.ValidTo;
                    hasNext = it.MoveNext();
                }
                mergedList.Add(calculatedTariff);
            }
            return mergedList;
        }

        private static IList<CostsWithValidity> RemoveOverlaps(IList<CostsWithValidity> inList)
        {
            // Collects every distinct start and end date of all entries. A date shared by several
            // entries is stored once, and the value stored is irrelevant; only the sorted keys are
            // used below.
            SortedList<DateTime, CostsWithValidity> dates = new SortedList<DateTime, CostsWithValidity>(inList.Count * 2);

            foreach (CostsWithValidity c in inList)
            {
                if (!dates.ContainsKey(c.ValidFrom))
                {
                    dates.Add(c.ValidFrom, c);
                }
                if (!dates.ContainsKey(c.ValidTo))
                {
                    dates.Add(c.ValidTo, c);
                }
            }
            SortedList<DateTime, CostsWithValidity> res = new SortedList<DateTime, CostsWithValidity>(dates.Count);

            foreach (CostsWithValidity c in inList)
            {
                DateTime last = c.ValidFrom;
                // Walks every boundary date that lies inside this entry, from its ValidFrom to its
                // ValidTo, so each entry is cut into slices that never cross another entry's
                // boundary. AddWithHigherPrio then decides per slice which priority wins.
                for (int index = dates.IndexOfKey(c.ValidFrom); index <= dates.IndexOfKey(c.ValidTo); index++)
                {
                    DateTime curr = dates.Keys[index];
                    if (curr != last)
                    {
                        CostCenterHelpers.AddWithHigherPrio(
                            ref res, new CostsWithValidity(last, curr, c.Cost, c.Priority, c.Unit));
                        last = curr;
                    }
                }
            }

            return res.Values;
        }

        [Conditional("DEBUG")]
        private static void DumpCosts(IList<CostsWithValidity> costs)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("DumpCosts ------------   Begin   ----------");
            int ix = 0;
            foreach (CostsWithValidity cwv in costs)
            {
                log.Info(ix + ": " + cwv);
                ix++;
            }
            log.Info("DumpCosts ------------   End   ----------");
        }

        private static List<CostsWithValidity> CreateList(Tariff t, TimeRange inTr, Unit unit)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("CreateList - Tariff: " + t + ", requested TimeRange:" + inTr);
            List<CostsWithValidity> list = new List<CostsWithValidity>();

            // A tariff that is not valid anywhere in the requested range contributes no entries.
            if (!CostCenterHelpers.IsValid(t, inTr.Start, inTr.End))
            {
                return list;
            }

            TimeRange tr = inTr.CalcOverlap(t.TimeRange);
            log.Info("   Final TimeRange:" + tr);

            // A one-time tariff produces a single entry spanning its overlap with the requested
            // range.
            if (t.Occurence == Tariff.RepeatEnum.once)
            {
                list.Add(
                    new CostsWithValidity(tr.Start, tr.End, t.CostPerUnit, t.TariffPriority, unit));
            }
            else
            {
                DateTimeHelpers.CalcTimeDifference(t.RepeatIntervalStartTime, t.RepeatIntervalEndTime);

                // find start and end times of requested time range

                DateTime startDe;
                // When the end time is at or before the start time, the interval runs past
                // midnight. The shift that began the local day before the range can still reach
                // into it, so iteration starts one day earlier.
                if (t.RepeatIntervalEndTime <= t.RepeatIntervalStartTime)
                {
                    // !!! Hack to correctly calculate tariff for
                    // eg shift thru midnite and min/max part of shiftname
                    // to avoid inner loop below from missing first shift:
                    //   but start at local day before actual start!
                    // CAUTION: use start date in local time!!!
                    // CAUTION: interpret times are local!!!
                    startDe = DateTimeHelpers.CreateForStartOfDay(tr.Start.AddDays(-1).ToLocalTime());
                }
                else
                {
                    // normal case: start at beginning of day 
                    // CAUTION: use start date in local time!!!
                    // CAUTION: interpret times are local!!!
                    startDe = DateTimeHelpers.CreateForStartOfDay(tr.Start.ToLocalTime());
                }
                // Runs one local day past the end, so the last day's interval is also generated.
                // Intervals that fall outside tr are clipped away by CalcOverlap below.
                DateTime endDe = tr.End.ToLocalTime().AddDays(1); // end of requested range in local time

                IDictionary<DayOfWeek, DayOfWeek> tariffDict = Tariff.CreateDict(t);
                for (DateTime currDayLocal = DateTimeHelpers.SetTime(t.RepeatIntervalStartTime, startDe);
                     currDayLocal.Ticks < endDe.Ticks;
                     currDayLocal = currDayLocal.AddDays(1))
                {
                    // Only weekdays present in the tariff's day dictionary produce an interval.
                    // The day checked is the one on which the interval starts, not the one on
                    // which it ends.
                    if (tariffDict.ContainsKey(currDayLocal.DayOfWeek)) // if on this day: create and restrict list
                    {
                        DateTime tariffStartLocal, tariffEndLocal;
                        GetStartEndTimesOfRepeatingTariff(
                            currDayLocal, t.RepeatIntervalStartTime, t.RepeatIntervalEndTime, out tariffStartLocal,
                            out tariffEndLocal);


                        // convert back to UTC
                        DateTime tariffStart = tariffStartLocal.ToUniversalTime();
                        // Both ends are built in local time and converted separately. Across a
                        // daylight-saving change, the UTC length of an interval can therefore
                        // differ from the nominal one.
                        DateTime tariffEnd = tariffEndLocal.ToUniversalTime();

                        TimeRange currDayTr = new TimeRange(tariffStart, tariffEnd);
                        // Clips the day's interval to the requested range. Intervals lying wholly
                        // outside the range come out with a zero span and are dropped.
                        currDayTr = currDayTr.CalcOverlap(tr);
                        if (currDayTr.Timespan != TimeSpan.Zero)
                        {
                            list.Add(
                                new CostsWithValidity(
                                    currDayTr.Start, currDayTr.End, t.CostPerUnit, t.TariffPriority, unit));
                        }
                    }
                }
            }
            log.Info("CreateList - End");
            return list;
        }

        private static void GetStartEndTimesOfRepeatingTariff(
            DateTime currDayLocal, DateTime repeatIntervalStartTime, DateTime repeatIntervalEndTime,
            out DateTime tariffStartLocal, out DateTime tariffEndLocal)
        {
            // Equal start and end times fall into the else branch, so they are treated as a full
            // 24-hour interval that ends the next day.
            if (repeatIntervalStartTime.Ticks < repeatIntervalEndTime.Ticks)
            {
                // CAUTION: interpret times are local!!!
                // normal case: start at starttime of this day, end at endtime
                tariffStartLocal = DateTimeHelpers.SetTime(repeatIntervalStartTime, currDayLocal);
                tariffEndLocal = DateTimeHelpers.SetTime(repeatIntervalEndTime, currDayLocal);
            }
            else
            {
                // CAUTION: interpret times are local!!!
                // !!! Special case for min/max shift crossing midnite
                // CAUTION: use tariff start day +1 day for tariff end since tariff ends crossing midnite!!!
                tariffStartLocal = DateTimeHelpers.SetTime(repeatIntervalStartTime, currDayLocal);
                // The end time is placed on the following day. For example, a start of 22:00 and
                // an end of 06:00 on Monday gives Monday 22:00 to Tuesday 06:00.
                tariffEndLocal = DateTimeHelpers.SetTime(repeatIntervalEndTime, currDayLocal.AddDays(1));
            }
        }

        #endregion Methods
    }
}
