/*
 * Finds supplier agreements for one medium and unit that are valid in a time range, starting at an
 * owner and walking up its Parent chain. Each level's matches are wrapped in holders whose
 * priority falls by one per step up. RemoveOverlaps cuts a list of holders into segments at every
 * start and end time, and hands each segment to CostCenterHelpers.AddWithHigherPrio.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using System.Collections.ObjectModel;


namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    public class SupplierAgreementHelpers
    {
        /// <summary>
        /// The starting owner's matches get priority 0.
        /// </summary>
        public static List<SupplierAgreementHolder> FindAllValid(ISupplyAgreementLinksOwner sao, Medium medium, Unit unit, TimeRange inTr)
        {
            return FindAllValid(sao, medium, unit, inTr, 0);
        }

        private static List<SupplierAgreementHolder> FindAllValid(ISupplyAgreementLinksOwner sao, Medium medium, Unit unit, TimeRange inTr, int prio)
        {
            if (sao == null)
            {
                throw new ArgumentNullException("ISupplyAgreementLinksOwner must not be null");
            }
            List<SupplierAgreementHolder> result = new List<SupplierAgreementHolder>();
            result.AddRange(FindValidOnes(sao.SupplyAgreementLinks, medium, unit, inTr,prio));
            if (sao.Parent != null)
            {
                // For example, the owner gives 0, its parent -1 and the grandparent -2. The result
                // lists the owner's matches first and then those of each ancestor in turn.
                result.AddRange(FindAllValid(sao.Parent, medium, unit, inTr, --prio));
            }
            return result;
        }

        private static IList<SupplierAgreementHolder> FindValidOnes(ReadOnlyCollection<SupplyAgreementLink> links, Medium medium, Unit unit, TimeRange tr, int prio)
        {
            List<SupplierAgreementHolder> result = new List<SupplierAgreementHolder>();
            foreach (SupplyAgreementLink link in links)
            {
                // The medium is compared with PMCEquals, and the agreement unit's BaseUnitSafe is
                // compared with the given unit, so the caller passes a base unit. Date validity
                // for the whole range is decided by CostCenterHelpers.IsValid.
                if (link.SupplierAgreement.Medium.PMCEquals(medium) && link.SupplierAgreement.Unit.BaseUnitSafe.PMCEquals(unit) && 
                    CostCenterHelpers.IsValid(link, tr.Start, tr.End))
                {
                    result.Add(new SupplierAgreementHolder(link, prio));
                }
            }

            return result;
        }

        private static IList<SupplierAgreementHolder> RemoveOverlaps(IList<SupplierAgreementHolder> inList)
        {
            //first wee need all starts and end time to create the new entries
            SortedList<DateTime, SupplierAgreementHolder> relevantTimings = new SortedList<DateTime, SupplierAgreementHolder>(inList.Count * 2);
            foreach (SupplierAgreementHolder sa in inList)
            {
                // When several holders share a time, the first one is kept as the value. Only the
                // keys are read later, as the sorted cut points.
                if (!relevantTimings.ContainsKey(sa.TimeRange.Start))
                {
                    relevantTimings.Add(sa.TimeRange.Start, sa);
                }
                if (!relevantTimings.ContainsKey(sa.TimeRange.End))
                {
                    relevantTimings.Add(sa.TimeRange.End, sa);
                }
            }
            //now create a new lists entries.
            SortedList<DateTime, SupplierAgreementHolder> newSAHolders = new SortedList<DateTime, SupplierAgreementHolder>(relevantTimings.Count);

            foreach (SupplierAgreementHolder holder in inList)
            {
                Datatypes.Common.TimeRange r = holder.TimeRange;
                DateTime currentStart = r.Start;
                int startIndex = relevantTimings.IndexOfKey(holder.TimeRange.Start);
                int endIndex = relevantTimings.IndexOfKey(holder.TimeRange.End);
                // Walks the sorted cut points from the holder's start to its end, inclusive. For
                // example, A covers 1 to 5 and B covers 3 to 8, giving cut points 1, 3, 5, 8. A
                // yields 1–3 and 3–5, and B yields 3–5 and 5–8.
                for (int currentIndex = startIndex; currentIndex <= endIndex; ++currentIndex)
                {
                    DateTime currentEnd = relevantTimings.Keys[currentIndex];
                    // Skips the first cut point, which equals the holder's own start and would
                    // make an empty segment.
                    if (currentEnd != currentStart)
                    {
                        CostCenterHelpers.AddWithHigherPrio<SupplierAgreementHolder>(ref newSAHolders, new SupplierAgreementHolder(holder.Unit, new TimeRange(currentStart, currentEnd), holder.SupplierAgreement, holder.Priority));
                        currentStart = currentEnd;
                    }                    
                }
            }
            return newSAHolders.Values;
        }
    }
}
