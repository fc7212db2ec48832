/*
 * Turns a set of stored load-profile readings into chart bars. Load sorts the readings by
 * timestamp and Oid, and Transform filters them by an optional inclusive date range, cuts them
 * into equal runs of consecutive readings and folds each run into one
 * LoadProfileSideBySideStackedBarDisplayDataEntry. Each entry holds per-reading means,
 * active-period weighted averages, export values made negative, and min/max readings turned into
 * stacked segment heights around the mean. Load then keeps one bar per timestamp and stores the
 * result as the list's contents, replacing whatever an earlier call left. Consumers read single
 * values through GetValue and can clear NaNs first with RemoveNaNs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Business.LoadProfile;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.LoadProfile
{
    /// <summary>
    /// Holds at most one chart bar per slice of stored load-profile readings, in ascending
    /// timestamp order, with export values negative so they plot below the axis.
    /// </summary>
    public class LoadProfileDisplayDataCollection : List<LoadProfileSideBySideStackedBarDisplayDataEntry>
    {
        /// <summary>
        /// Default bar limit. Load only guarantees this many bars or fewer, since the slice size is
        /// rounded.
        /// </summary>
        private const int c_MaxNumberOfDisplayEntries = 96;
        /// <summary>
        /// Per-instance bar limit, fixed once constructed. Transform divides by it when sizing
        /// slices, so it must be positive.
        /// </summary>
        private readonly int m_MaxNumberOfDisplayEntries;

        /// <summary>
        /// Only the limit is set here. The list stays empty until Load fills it.
        /// </summary>
        public LoadProfileDisplayDataCollection(int maxNumberOfDisplayEntries = c_MaxNumberOfDisplayEntries)
        {
            m_MaxNumberOfDisplayEntries = maxNumberOfDisplayEntries;
        }

        /// <summary>
        /// Replaces the contents each call. Readings are sorted by timestamp, then by Oid so ties
        /// keep a fixed order. Null range means all readings.
        /// </summary>
        public void Load(LoadProfiles loadProfiles, DateRange range = null)
        {
            // Reverse buffers the whole transformed sequence before yielding anything, so an
            // exception thrown while building bars leaves the list empty after this Clear rather
            // than partly filled.
            Clear();
            // The sort is lazy and runs when Transform calls ToArray. Order matters because
            // Transform groups readings by position. Two readings at the same time with Oids 5 and
            // 7 come out as 5 then 7. With slice size 1 they become two bars with equal
            // timestamps, and the dedupe step keeps the Oid 7 bar.
            var listSortedByTimestamp = loadProfiles.OrderBy(x => x.TimeStamp).ThenBy(x => x.Oid);
            // Reverse, Distinct, Reverse keeps the last bar for each timestamp and then restores
            // ascending order. Distinct keeps the first occurrence, so dropping either Reverse
            // would keep the earliest bar instead.
            AddRange(
                Transform(listSortedByTimestamp, m_MaxNumberOfDisplayEntries, range)
                    .Reverse()
                    .Distinct(new DelegateComparer<LoadProfileSideBySideStackedBarDisplayDataEntry>((x, y) => x.Timestamp.Equals(y.Timestamp), x => x.Timestamp.GetHashCode()))
                    .Reverse());
        }

        /// <summary>
        /// Lazily yields one aggregated entry per slice of consecutive readings. The input must
        /// already be sorted by timestamp, because each slice takes its Oid from its first reading
        /// and its Timestamp from its last. Nothing runs until the result is enumerated.
        /// </summary>
        private static IEnumerable<LoadProfileSideBySideStackedBarDisplayDataEntry> Transform(IEnumerable<Business.LoadProfile.LoadProfile> loadProfiles, int maxNumberOfDisplayEntries, DateRange range = null)
        {
            // An array is needed because slices are read by index and the total count decides the
            // slice size.
            Business.LoadProfile.LoadProfile[] selectedLoadProfiles;
            // A null range skips filtering, so every reading takes part.
            if (range != null)
            {
                // Both range ends are inclusive.
                selectedLoadProfiles = loadProfiles.Where(x => x.TimeStamp.CompareTo(range.Start) >= 0 && x.TimeStamp.CompareTo(range.End) <= 0).ToArray();
            }
            else
            {
                // Forces the sorted sequence from Load, so the whole input is read and sorted at
                // this point.
                selectedLoadProfiles = loadProfiles.ToArray();
            }

            if (selectedLoadProfiles.Length == 0)
            {
                // Empty input or an empty range yields no bars, so the slice arithmetic below
                // never sees zero readings.
                yield break;
            }

            // Integer division rounded so the bar count never exceeds the limit. With a limit of
            // 96: 96 readings give size 1 and 96 bars; 97 readings give size 2 and 49 bars; 200
            // readings give size 3 and 67 bars.
            var sliceSize = (selectedLoadProfiles.Length - 1) / maxNumberOfDisplayEntries + 1;

            // Slice starts step by sliceSize: 0, sliceSize, 2 × sliceSize and so on. With 200
            // readings and size 3 the starts run from 0 to 198, and the last slice holds only
            // readings 198 and 199.
            for (var i = 0; i < selectedLoadProfiles.Length; i += sliceSize)
            {
                // A new entry per slice. Its numeric properties start at zero, so the sums below
                // start from nothing.
                var loadProfile = new LoadProfileSideBySideStackedBarDisplayDataEntry();

                // Min and max start from the slice's first reading rather than a sentinel. A NaN
                // there carries through Math.Min and Math.Max, which is what the NaN checks
                // further down test for.
                float activePowerImportMinValue = selectedLoadProfiles[i].MinValueActivePowerActivePeriod;
                float reactivePowerImportMinValue = selectedLoadProfiles[i].MinValueReactivePowerActivePeriod;
                float apparentPowerImportMinValue = selectedLoadProfiles[i].MinValueApparentPowerActivePeriod;
                // Though named for import, these min and max values track the whole signed range
                // of the slice. The banding below reads a negative min or max as belonging to the
                // export side.
                float activePowerImportMaxValue = selectedLoadProfiles[i].MaxValueActivePowerActivePeriod;
                float reactivePowerImportMaxValue = selectedLoadProfiles[i].MaxValueReactivePowerActivePeriod;
                float apparentPowerImportMaxValue = selectedLoadProfiles[i].MaxValueApparentPowerActivePeriod;

                // Counts readings actually added. It is at least 1, since every slice contains
                // reading i, so the plain means below never divide by zero.
                uint sliceCounter = 0;
                // Divisor for the weighted averages. If every reading in the slice has a zero
                // period, both the weighted sum and this value are zero, and the float division
                // yields NaN.
                uint activePeriodSum = 0;

                // The last slice can be shorter than sliceSize. sliceCounter and activePeriodSum
                // count what was actually added, so its averages stay correct.
                for (var j = 0; j < sliceSize && i + j < selectedLoadProfiles.Length; j++)
                {
                    sliceCounter++;
                    // The same period is used as the weight for each average value and as part of
                    // the divisor.
                    var activePeriod = selectedLoadProfiles[i + j].RealLoadProfilePeriodLengthActivePeriod;
                    activePeriodSum += activePeriod;

                    // Cumulated values are summed here and divided by sliceCounter further down,
                    // so a bar shows the mean per reading, not a total. For example, 4 and 6 give
                    // 5.
                    loadProfile.CumulatedActivePowerImport += selectedLoadProfiles[i + j].CumulatedActivePowerImportActivePeriod;
                    loadProfile.CumulatedActivePowerExport += selectedLoadProfiles[i + j].CumulatedActivePowerExportActivePeriod;
                    // Average values are weighted by each reading's active period and later
                    // divided by the period sum. For example, 10 over 900 and 20 over 300 gives
                    // (9000 + 6000) / 1200 = 12.5. Cumulated values instead take a plain mean over
                    // sliceCounter.
                    loadProfile.AverageActivePowerExport += selectedLoadProfiles[i + j].AvgActivePowerExportActivePeriod * activePeriod;
                    loadProfile.AverageActivePowerImport += selectedLoadProfiles[i + j].AvgActivePowerImportActivePeriod * activePeriod;
                    loadProfile.CumulatedApparentPower += selectedLoadProfiles[i + j].CumulatedApparentPowerActivePeriod;
                    loadProfile.CumulatedReactivePowerImport += selectedLoadProfiles[i + j].CumulatedReactivePowerImportActivePeriod;
                    loadProfile.AverageReactivePowerExport += selectedLoadProfiles[i + j].AvgReactivePowerExportActivePeriod * activePeriod;
                    loadProfile.AverageReactivePowerImport += selectedLoadProfiles[i + j].AvgReactivePowerImportActivePeriod * activePeriod;
                    loadProfile.CumulatedReactivePowerExport += selectedLoadProfiles[i + j].CumulatedReactivePowerExportActivePeriod;
                    loadProfile.AverageApparentPower += selectedLoadProfiles[i + j].AvgApparentPowerActivePeriod * activePeriod;
                    // Math.Min and Math.Max return NaN when either argument is NaN. So a NaN min
                    // in any reading of the slice, not only the first, makes the band NaN and
                    // selects the fallback below.
                    activePowerImportMinValue = Math.Min(activePowerImportMinValue, selectedLoadProfiles[i + j].MinValueActivePowerActivePeriod);
                    reactivePowerImportMinValue = Math.Min(reactivePowerImportMinValue, selectedLoadProfiles[i + j].MinValueReactivePowerActivePeriod);
                    apparentPowerImportMinValue = Math.Min(apparentPowerImportMinValue, selectedLoadProfiles[i + j].MinValueApparentPowerActivePeriod);
                    activePowerImportMaxValue = Math.Max(activePowerImportMaxValue, selectedLoadProfiles[i + j].MaxValueActivePowerActivePeriod);
                    reactivePowerImportMaxValue = Math.Max(reactivePowerImportMaxValue, selectedLoadProfiles[i + j].MaxValueReactivePowerActivePeriod);
                    apparentPowerImportMaxValue = Math.Max(apparentPowerImportMaxValue, selectedLoadProfiles[i + j].MaxValueApparentPowerActivePeriod);

                    // Energies are also averaged per reading. The tariff energies add up in double
                    // properties, while the other two add up in float.
                    loadProfile.ActiveEnergyImport += selectedLoadProfiles[i + j].ActiveEnergyImport;
                    loadProfile.ActiveEnergyExport += selectedLoadProfiles[i + j].ActiveEnergyExport;
                    loadProfile.ActiveEnImportT1 += selectedLoadProfiles[i + j].ActiveEnergyImportTariff1;
                    loadProfile.ActiveEnExportT1 += selectedLoadProfiles[i + j].ActiveEnergyExportTariff1;
                    loadProfile.ActiveEnImportT2 += selectedLoadProfiles[i + j].ActiveEnergyImportTariff2;
                    loadProfile.ActiveEnExportT2 += selectedLoadProfiles[i + j].ActiveEnergyExportTariff2;
                    // Overwritten on each pass, so the bar carries the timestamp of the slice's
                    // last reading. Load removes duplicate timestamps by this value.
                    loadProfile.Timestamp = selectedLoadProfiles[i + j].TimeStamp;
                }

                // With slice size 3 covering readings 0 to 2, the bar takes the Oid of reading 0
                // and the timestamp of reading 2. A bar's Oid and Timestamp therefore come from
                // different readings whenever a slice holds more than one.
                loadProfile.Oid = selectedLoadProfiles[i].Oid;

                // Dividing by sliceCounter rather than sliceSize keeps a short final slice right.
                // Two readings summing to 10 give 5, not 10 / 3.
                loadProfile.CumulatedActivePowerImport /= sliceCounter;
                loadProfile.CumulatedActivePowerExport /= sliceCounter;
                // Completes the weighted average. With all-zero periods this is 0 / 0 and gives
                // NaN.
                loadProfile.AverageActivePowerImport /= activePeriodSum;
                loadProfile.AverageActivePowerExport /= activePeriodSum;
                loadProfile.CumulatedReactivePowerImport /= sliceCounter;
                loadProfile.CumulatedReactivePowerExport /= sliceCounter;
                loadProfile.AverageReactivePowerImport /= activePeriodSum;
                loadProfile.AverageReactivePowerExport /= activePeriodSum;
                loadProfile.CumulatedApparentPower /= sliceCounter;
                loadProfile.AverageApparentPower /= activePeriodSum;
                // Uses the slice means before the min/max banding below subtracts offsets from
                // them, so moving this line later would change the ratio.
                loadProfile.PowerFactorImport = Math.Abs(loadProfile.CumulatedActivePowerImport) / loadProfile.CumulatedApparentPower;
                // Math.Abs makes both factors positive whatever sign the stored value has. For
                // example, an export mean of -80 and an apparent mean of 100 give 0.8. A zero
                // apparent mean gives NaN or infinity instead of an exception, since this is float
                // division.
                loadProfile.PowerFactorExport = Math.Abs(loadProfile.CumulatedActivePowerExport) / loadProfile.CumulatedApparentPower;
                // Same per-reading mean as the cumulated values, for every energy property.
                loadProfile.ActiveEnergyImport /= sliceCounter;
                loadProfile.ActiveEnergyExport /= sliceCounter;
                loadProfile.ActiveEnImportT1 /= sliceCounter;
                loadProfile.ActiveEnExportT1 /= sliceCounter;
                loadProfile.ActiveEnImportT2 /= sliceCounter;
                loadProfile.ActiveEnExportT2 /= sliceCounter;

                // Export values are forced negative whatever sign the device stored, so they
                // always draw below zero. The band math below depends on this sign.
                loadProfile.CumulatedActivePowerExport = -Math.Abs(loadProfile.CumulatedActivePowerExport);
                // The negation comes after the power factors were taken, which already used
                // absolute values, so the factors are unaffected.
                loadProfile.AverageActivePowerExport = -Math.Abs(loadProfile.AverageActivePowerExport);
                loadProfile.CumulatedReactivePowerExport = -Math.Abs(loadProfile.CumulatedReactivePowerExport);
                loadProfile.AverageReactivePowerExport = -Math.Abs(loadProfile.AverageReactivePowerExport);
                loadProfile.ActiveEnergyExport = -Math.Abs(loadProfile.ActiveEnergyExport);
                loadProfile.ActiveEnExportT1 = -Math.Abs(loadProfile.ActiveEnExportT1);
                loadProfile.ActiveEnExportT2 = -Math.Abs(loadProfile.ActiveEnExportT2);

                // The values are stacked as segments. Base, bar and top segment add up to the true
                // min, mean and max. If the min is NaN, no band is known, so min and max both
                // equal the mean.
                if (float.IsNaN(activePowerImportMinValue))
                {
                    // A chained assignment runs right to left, so min and max both receive the
                    // same mean.
                    loadProfile.CumulatedMinValueActivePowerImport = loadProfile.CumulatedMaxValueActivePowerImport = loadProfile.CumulatedActivePowerImport;
                    loadProfile.AverageMinValueActivePowerImport = loadProfile.AverageMaxValueActivePowerImport = loadProfile.AverageActivePowerImport;
                    loadProfile.CumulatedMinValueActivePowerExport = loadProfile.CumulatedMaxValueActivePowerExport = loadProfile.CumulatedActivePowerExport;
                    loadProfile.AverageMinValueActivePowerExport = loadProfile.AverageMaxValueActivePowerExport = loadProfile.AverageActivePowerExport;
                }
                else if (activePowerImportMinValue >= 0)
                {
                    // Band entirely at or above zero. With min 2, mean 5 and max 9, the base is 2,
                    // the top segment is 9 − 5 = 4 and the bar becomes 5 − 2 = 3, which stack back
                    // to 9. The top segment has to be taken from the mean before the mean is
                    // reduced by the min. The export band fields keep their initial zero.
                    loadProfile.CumulatedMinValueActivePowerImport = activePowerImportMinValue;
                    loadProfile.AverageMinValueActivePowerImport = activePowerImportMinValue;
                    loadProfile.CumulatedMaxValueActivePowerImport = activePowerImportMaxValue - loadProfile.CumulatedActivePowerImport;
                    loadProfile.AverageMaxValueActivePowerImport = activePowerImportMaxValue - loadProfile.AverageActivePowerImport;
                    loadProfile.CumulatedActivePowerImport -= activePowerImportMinValue;
                    loadProfile.AverageActivePowerImport -= activePowerImportMinValue;
                }
                else if ((activePowerImportMinValue < 0) && (activePowerImportMaxValue >= 0))
                {
                    // Band straddles zero. The import and export bars keep their means, and
                    // segments extend outward from them. With min -4, max 6, import mean 3 and
                    // export mean -2, the import top segment is 3 and the export bottom segment is
                    // -2. The import base and export top fields stay zero.
                    loadProfile.CumulatedMaxValueActivePowerImport = activePowerImportMaxValue - loadProfile.CumulatedActivePowerImport;
                    loadProfile.AverageMaxValueActivePowerImport = activePowerImportMaxValue - loadProfile.AverageActivePowerImport;
                    loadProfile.CumulatedMinValueActivePowerExport = activePowerImportMinValue - loadProfile.CumulatedActivePowerExport;
                    loadProfile.AverageMinValueActivePowerExport = activePowerImportMinValue - loadProfile.AverageActivePowerExport;
                }
                else if (activePowerImportMaxValue < 0)
                {
                    // Band entirely below zero. With min -9, max -2 and export mean -5, the base
                    // is -2, the bar becomes -3 and the bottom segment is -4, which stack to -9.
                    // Only the min is tested for NaN: a NaN max with a negative min matches none
                    // of the branches and leaves every band field at zero.
                    loadProfile.CumulatedMinValueActivePowerExport = activePowerImportMinValue - loadProfile.CumulatedActivePowerExport;
                    loadProfile.AverageMinValueActivePowerExport = activePowerImportMinValue - loadProfile.AverageActivePowerExport;
                    loadProfile.CumulatedMaxValueActivePowerExport = activePowerImportMaxValue;
                    loadProfile.AverageMaxValueActivePowerExport = activePowerImportMaxValue;
                    loadProfile.CumulatedActivePowerExport -= activePowerImportMaxValue;
                    loadProfile.AverageActivePowerExport -= activePowerImportMaxValue;
                }

                // Same banding as active power, applied to reactive power.
                if (float.IsNaN(reactivePowerImportMinValue))
                {
                    loadProfile.CumulatedMinValueReactivePowerImport = loadProfile.CumulatedMaxValueReactivePowerImport = loadProfile.CumulatedReactivePowerImport;
                    loadProfile.AverageMinValueReactivePowerImport = loadProfile.AverageMaxValueReactivePowerImport = loadProfile.AverageReactivePowerImport;
                    loadProfile.CumulatedMinValueReactivePowerExport = loadProfile.CumulatedMaxValueReactivePowerExport = loadProfile.CumulatedReactivePowerExport;
                    loadProfile.AverageMinValueReactivePowerExport = loadProfile.AverageMaxValueReactivePowerExport = loadProfile.AverageReactivePowerExport;

                }
                else if (reactivePowerImportMinValue >= 0)
                {
                    // Reactive power is banded from its own min and max, so one bar can fall into
                    // different cases for active and reactive power.
                    loadProfile.CumulatedMinValueReactivePowerImport = reactivePowerImportMinValue;
                    loadProfile.AverageMinValueReactivePowerImport = reactivePowerImportMinValue;
                    loadProfile.CumulatedMaxValueReactivePowerImport = reactivePowerImportMaxValue - loadProfile.CumulatedReactivePowerImport;
                    loadProfile.AverageMaxValueReactivePowerImport = reactivePowerImportMaxValue - loadProfile.AverageReactivePowerImport;
                    loadProfile.CumulatedReactivePowerImport -= reactivePowerImportMinValue;
                    loadProfile.AverageReactivePowerImport -= reactivePowerImportMinValue;
                }
                else if ((reactivePowerImportMinValue < 0) && (reactivePowerImportMaxValue >= 0))
                {
                    // As in the straddling active case, the reactive import base and export top
                    // fields keep their initial zero.
                    loadProfile.CumulatedMaxValueReactivePowerImport = reactivePowerImportMaxValue - loadProfile.CumulatedReactivePowerImport;
                    loadProfile.AverageMaxValueReactivePowerImport = reactivePowerImportMaxValue - loadProfile.AverageReactivePowerImport;
                    loadProfile.CumulatedMinValueReactivePowerExport = reactivePowerImportMinValue - loadProfile.CumulatedReactivePowerExport;
                    loadProfile.AverageMinValueReactivePowerExport = reactivePowerImportMinValue - loadProfile.AverageReactivePowerExport;
                }
                else if (reactivePowerImportMaxValue < 0)
                {
                    loadProfile.CumulatedMinValueReactivePowerExport = reactivePowerImportMinValue - loadProfile.CumulatedReactivePowerExport;
                    loadProfile.AverageMinValueReactivePowerExport = reactivePowerImportMinValue - loadProfile.AverageReactivePowerExport;
                    loadProfile.CumulatedMaxValueReactivePowerExport = reactivePowerImportMaxValue;
                    loadProfile.AverageMaxValueReactivePowerExport = reactivePowerImportMaxValue;
                    loadProfile.CumulatedReactivePowerExport -= reactivePowerImportMaxValue;
                    loadProfile.AverageReactivePowerExport -= reactivePowerImportMaxValue;
                }

                // Apparent power is treated as non-negative, so there is only the single stacked
                // case plus the NaN fallback.
                if (float.IsNaN(apparentPowerImportMinValue))
                {
                    // No apparent band is known, so both min and max equal the mean.
                    loadProfile.CumulatedMinValueApparentPower = loadProfile.CumulatedMaxValueApparentPower = loadProfile.CumulatedApparentPower;
                    loadProfile.AverageMinValueApparentPower = loadProfile.AverageMaxValueApparentPower = loadProfile.AverageApparentPower;
                }
                else
                {
                    // For example, min 40, mean 55 and max 70 give a base of 40, a bar of 15 and a
                    // top of 15.
                    loadProfile.CumulatedMinValueApparentPower = apparentPowerImportMinValue;
                    loadProfile.AverageMinValueApparentPower = apparentPowerImportMinValue;
                    loadProfile.CumulatedMaxValueApparentPower = apparentPowerImportMaxValue - loadProfile.CumulatedApparentPower;
                    loadProfile.AverageMaxValueApparentPower = apparentPowerImportMaxValue - loadProfile.AverageApparentPower;
                    loadProfile.CumulatedApparentPower -= apparentPowerImportMinValue;
                    loadProfile.AverageApparentPower -= apparentPowerImportMinValue;
                }

                // Bars are produced one per finished slice. Load's Reverse consumes the whole
                // sequence before any bar is added to the list.
                yield return loadProfile;
            }
        }

        /// <summary>
        /// Mean active-period length over [startIndex, toIndex), rounded to minutes. Indices are
        /// clamped to the list, and the end index is exclusive after clamping.
        /// </summary>
        private static TimeSpan GetTimeSpan(IList<Business.LoadProfile.LoadProfile> selectedLoadProfiles, int startIndex, int endIndex)
        {
            // A negative start is clamped to the first element.
            var fromIndex = startIndex < 0 ? 0 : startIndex;
            // An end at or past the count is clamped to the last index. Because that end is
            // exclusive, the last element is then never summed. With 10 readings, start 0 and end
            // 20, indices 0 to 8 are summed and divided by 9.
            var toIndex = (endIndex >= selectedLoadProfiles.Count) ? (selectedLoadProfiles.Count - 1) : endIndex;
            long sumOfMilliseconds = 0;

            for (var indx = fromIndex; indx < toIndex; indx++)
            {
                // Each reading's active period is added up as milliseconds.
                sumOfMilliseconds += selectedLoadProfiles[indx].RealLoadProfilePeriodLengthActivePeriod;
            }

            // The cast binds before the division, so this is integer division and truncates before
            // RoundToMinutes. For example, 900000, 900000 and 930000 give 910000 ms. If the
            // clamped range is empty, the divisor is zero and the division throws.
            return new TimeSpan(0, 0, 0, 0, (int)sumOfMilliseconds / (toIndex - fromIndex)).RoundToMinutes();
        }

        /// <summary>
        /// Immutable date pair used by Load. Both ends are inclusive.
        /// </summary>
        public class DateRange
        {
            /// <summary>
            /// Set only by the constructor. If Start is after End, no timestamp can pass both
            /// checks in Transform, and no bars result.
            /// </summary>
            public DateTime Start { get; private set; }
            public DateTime End { get; private set; }

            public DateRange(DateTime start, DateTime end)
            {
                Start = start;
                End = end;
            }
        }
    }

    /// <summary>
    /// One chart bar. Min/Max properties hold stacked segment heights relative to the bar, not
    /// absolute values, unless the NaN fallback applied.
    /// </summary>
    [DebuggerDisplay("Oid={Oid},Timestamp={Timestamp}")]
    public class LoadProfileSideBySideStackedBarDisplayDataEntry
    {
        /// <summary>
        /// Taken from the first reading of the bar's slice.
        /// </summary>
        public uint Oid { get; set; }

        /// <summary>
        /// Taken from the last reading of the slice, and used by Load as the key for removing
        /// duplicate bars.
        /// </summary>
        public DateTime Timestamp { get; set; }
        public float CumulatedActivePowerImport { get; set; }
        public float CumulatedActivePowerExport { get; set; }

        /// <summary>
        /// These hold stacked segment heights: the base below the bar and the top above it, as set
        /// by the banding in Transform.
        /// </summary>
        public float CumulatedMinValueActivePowerImport { get; set; }
        public float CumulatedMinValueActivePowerExport { get; set; }
        public float CumulatedMaxValueActivePowerImport { get; set; }
        public float CumulatedMaxValueActivePowerExport { get; set; }

        public float AverageActivePowerImport { get; set; }
        public float AverageActivePowerExport { get; set; }

        public float AverageMinValueActivePowerImport { get; set; }
        public float AverageMinValueActivePowerExport { get; set; }
        public float AverageMaxValueActivePowerImport { get; set; }
        public float AverageMaxValueActivePowerExport { get; set; }

        public float CumulatedReactivePowerImport { get; set; }
        public float CumulatedReactivePowerExport { get; set; }

        public float CumulatedMinValueReactivePowerImport { get; set; }
        public float CumulatedMinValueReactivePowerExport { get; set; }
        public float CumulatedMaxValueReactivePowerImport { get; set; }
        public float CumulatedMaxValueReactivePowerExport { get; set; }

        public float AverageReactivePowerImport { get; set; }
        public float AverageReactivePowerExport { get; set; }

        public float AverageMinValueReactivePowerImport { get; set; }
        public float AverageMinValueReactivePowerExport { get; set; }
        public float AverageMaxValueReactivePowerImport { get; set; }
        public float AverageMaxValueReactivePowerExport { get; set; }

        public float CumulatedApparentPower { get; set; }
        public float CumulatedMinValueApparentPower { get; set; }
        public float CumulatedMaxValueApparentPower { get; set; }

        public float AverageApparentPower { get; set; }
        public float AverageMinValueApparentPower { get; set; }
        public float AverageMaxValueApparentPower { get; set; }

        /// <summary>
        /// The ratio of absolute active power to apparent power, taken from the slice means before
        /// banding, so it is never negative.
        /// </summary>
        public float PowerFactorImport { get; set; }
        public float PowerFactorExport { get; set; }

        public float ActiveEnergyImport { get; set; }
        public float ActiveEnergyExport { get; set; }
        /// <summary>
        /// Tariff energies are double, unlike the rest. GetValue and RemoveNaNs narrow them to
        /// float.
        /// </summary>
        public double ActiveEnImportT1 { get; set; }
        public double ActiveEnExportT1 { get; set; }
        public double ActiveEnImportT2 { get; set; }
        public double ActiveEnExportT2 { get; set; }

        /// <summary>
        /// Maps a chart channel to its value. The double tariff energies are narrowed to float. An
        /// unknown channel throws.
        /// </summary>
        internal float GetValue(LoadProfileChannel channel)
        {
            // Each case returns the property of the same name. A channel with no case here,
            // including a value cast from an undefined number, falls to the default branch.
            switch (channel)
            {
                case LoadProfileChannel.CumulatedActivePowerImport: return CumulatedActivePowerImport;
                case LoadProfileChannel.CumulatedActivePowerExport: return CumulatedActivePowerExport;
                case LoadProfileChannel.CumulatedMinValueActivePowerImport: return CumulatedMinValueActivePowerImport;
                case LoadProfileChannel.CumulatedMinValueActivePowerExport: return CumulatedMinValueActivePowerExport;
                case LoadProfileChannel.CumulatedMaxValueActivePowerImport: return CumulatedMaxValueActivePowerImport;
                case LoadProfileChannel.CumulatedMaxValueActivePowerExport: return CumulatedMaxValueActivePowerExport;
                case LoadProfileChannel.AverageMinValueActivePowerImport: return AverageMinValueActivePowerImport;
                case LoadProfileChannel.AverageMinValueActivePowerExport: return AverageMinValueActivePowerExport;
                case LoadProfileChannel.AverageActivePowerImport: return AverageActivePowerImport;
                case LoadProfileChannel.AverageActivePowerExport: return AverageActivePowerExport;
                case LoadProfileChannel.AverageMaxValueActivePowerImport: return AverageMaxValueActivePowerImport;
                case LoadProfileChannel.AverageMaxValueActivePowerExport: return AverageMaxValueActivePowerExport;
                case LoadProfileChannel.CumulatedReactivePowerImport: return CumulatedReactivePowerImport;
                case LoadProfileChannel.CumulatedReactivePowerExport: return CumulatedReactivePowerExport;
                case LoadProfileChannel.CumulatedMinValueReactivePowerImport: return CumulatedMinValueReactivePowerImport;
                case LoadProfileChannel.CumulatedMinValueReactivePowerExport: return CumulatedMinValueReactivePowerExport;
                case LoadProfileChannel.CumulatedMaxValueReactivePowerImport: return CumulatedMaxValueReactivePowerImport;
                case LoadProfileChannel.CumulatedMaxValueReactivePowerExport: return CumulatedMaxValueReactivePowerExport;
                case LoadProfileChannel.AverageReactivePowerImport: return AverageReactivePowerImport;
                case LoadProfileChannel.AverageReactivePowerExport: return AverageReactivePowerExport;
                case LoadProfileChannel.AverageMinValueReactivePowerImport: return AverageMinValueReactivePowerImport;
                case LoadProfileChannel.AverageMinValueReactivePowerExport: return AverageMinValueReactivePowerExport;
                case LoadProfileChannel.AverageMaxValueReactivePowerImport: return AverageMaxValueReactivePowerImport;
                case LoadProfileChannel.AverageMaxValueReactivePowerExport: return AverageMaxValueReactivePowerExport;
                case LoadProfileChannel.CumulatedApparentPower: return CumulatedApparentPower;
                case LoadProfileChannel.CumulatedMinValueApparentPower: return CumulatedMinValueApparentPower;
                case LoadProfileChannel.CumulatedMaxValueApparentPower: return CumulatedMaxValueApparentPower;
                case LoadProfileChannel.AverageApparentPower: return AverageApparentPower;
                case LoadProfileChannel.AverageMinValueApparentPower: return AverageMinValueApparentPower;
                case LoadProfileChannel.AverageMaxValueApparentPower: return AverageMaxValueApparentPower;
                case LoadProfileChannel.ActiveEnergyImport: return ActiveEnergyImport;
                case LoadProfileChannel.ActiveEnergyExport: return ActiveEnergyExport;
                case LoadProfileChannel.ActiveEnImportT1: return Convert.ToSingle(ActiveEnImportT1);
                case LoadProfileChannel.ActiveEnExportT1: return Convert.ToSingle(ActiveEnExportT1);
                case LoadProfileChannel.ActiveEnImportT2: return Convert.ToSingle(ActiveEnImportT2);
                case LoadProfileChannel.ActiveEnExportT2: return Convert.ToSingle(ActiveEnExportT2);
                default:
                    // The single string argument becomes the exception's parameter name, so the
                    // channel's name shows there.
                    throw new ArgumentOutOfRangeException(channel.ToString());
            }
        }

        /// <summary>
        /// Used before plotting so NaN readings from the averaging and band math do not reach the
        /// chart. Tariff energies go through float, so they lose double precision.
        /// </summary>
        public void RemoveNaNs()
        {
            // Each property is overwritten in place with what ReplaceNaN returns. Calling this on
            // bars held by the collection changes what later GetValue calls return.
            CumulatedActivePowerImport = CumulatedActivePowerImport.ReplaceNaN();
            CumulatedActivePowerExport = CumulatedActivePowerExport.ReplaceNaN();
            CumulatedMinValueActivePowerImport = CumulatedMinValueActivePowerImport.ReplaceNaN();
            CumulatedMinValueActivePowerExport = CumulatedMinValueActivePowerExport.ReplaceNaN();
            CumulatedMaxValueActivePowerImport = CumulatedMaxValueActivePowerImport.ReplaceNaN();
            CumulatedMaxValueActivePowerExport = CumulatedMaxValueActivePowerExport.ReplaceNaN();
            AverageActivePowerImport = AverageActivePowerImport.ReplaceNaN();
            AverageActivePowerExport = AverageActivePowerExport.ReplaceNaN();
            AverageMinValueActivePowerImport = AverageMinValueActivePowerImport.ReplaceNaN();
            AverageMinValueActivePowerExport = AverageMinValueActivePowerExport.ReplaceNaN();
            AverageMaxValueActivePowerImport = AverageMaxValueActivePowerImport.ReplaceNaN();
            AverageMaxValueActivePowerExport = AverageMaxValueActivePowerExport.ReplaceNaN();
            CumulatedReactivePowerImport = CumulatedReactivePowerImport.ReplaceNaN();
            CumulatedReactivePowerExport = CumulatedReactivePowerExport.ReplaceNaN();
            CumulatedMinValueReactivePowerImport = CumulatedMinValueReactivePowerImport.ReplaceNaN();
            CumulatedMinValueReactivePowerExport = CumulatedMinValueReactivePowerExport.ReplaceNaN();
            CumulatedMaxValueReactivePowerImport = CumulatedMaxValueReactivePowerImport.ReplaceNaN();
            CumulatedMaxValueReactivePowerExport = CumulatedMaxValueReactivePowerExport.ReplaceNaN();
            AverageReactivePowerImport = AverageReactivePowerImport.ReplaceNaN();
            AverageReactivePowerExport = AverageReactivePowerExport.ReplaceNaN();
            AverageMinValueReactivePowerImport = AverageMinValueReactivePowerImport.ReplaceNaN();
            AverageMinValueReactivePowerExport = AverageMinValueReactivePowerExport.ReplaceNaN();
            AverageMaxValueReactivePowerImport = AverageMaxValueReactivePowerImport.ReplaceNaN();
            AverageMaxValueReactivePowerExport = AverageMaxValueReactivePowerExport.ReplaceNaN();
            CumulatedApparentPower = CumulatedApparentPower.ReplaceNaN();
            CumulatedMinValueApparentPower = CumulatedMinValueApparentPower.ReplaceNaN();
            CumulatedMaxValueApparentPower = CumulatedMaxValueApparentPower.ReplaceNaN();
            AverageApparentPower = AverageApparentPower.ReplaceNaN();
            AverageMinValueApparentPower = AverageMinValueApparentPower.ReplaceNaN();
            AverageMaxValueApparentPower = AverageMaxValueApparentPower.ReplaceNaN();
            PowerFactorImport = PowerFactorImport.ReplaceNaN();
            PowerFactorExport = PowerFactorExport.ReplaceNaN();
            ActiveEnergyImport = ActiveEnergyImport.ReplaceNaN();
            ActiveEnergyExport = ActiveEnergyExport.ReplaceNaN();
            // The double goes through float and back. A non-NaN value such as 0.1 comes back as
            // the nearest float, widened, and no longer equals the original double.
            ActiveEnImportT1 = Convert.ToSingle(ActiveEnImportT1).ReplaceNaN();
            ActiveEnExportT1 = Convert.ToSingle(ActiveEnExportT1).ReplaceNaN();
            ActiveEnImportT2 = Convert.ToSingle(ActiveEnImportT2).ReplaceNaN();
            ActiveEnExportT2 = Convert.ToSingle(ActiveEnExportT2).ReplaceNaN();
        }
    }
}
