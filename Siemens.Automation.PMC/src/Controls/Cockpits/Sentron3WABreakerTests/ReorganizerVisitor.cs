/*
 * Splits mixed test reports so that error results end up in a report of their own. The root pass
 * builds, per device, a list of live results sorted by OID and hands it on with the caller's added
 * and deleted dictionaries. The device pass works through a queue of the device's live reports. A
 * report that holds errors next to non-error results gets a cloned report, into which copies of
 * its errors are moved, and that new report is queued as well. Moves are recorded in the two
 * dictionaries, which are filled but never cleared, so the caller sees every change made in the
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    /// <summary>
    /// This visitor iterates through all <see cref="TestDataResult"/>s in the <see cref="TestDataReport"/>s of the device(s) in <see cref="TestDataRoot"/>
    /// If the visitor encounters a <see cref="TestDataReport"/> that contains faults, all <see cref="TestDataResult"/>s that contain faults 
    /// will be moved to a neighbouring, blank <see cref="TestDataReport"/>.
    /// The new report is then enqueued and the visiting process recomputes
    /// 
    /// It is therefore not neccesary to call <see cref="ITestDataVisitable.AcceptVisitor(ITestDataVisitor, object[])"/> on a report.
    /// </summary>
    public class ReorganizerVisitor : ITestDataVisitor
    {
        public static ITestDataVisitor New()
        {
            return new ReorganizerVisitor();
        }

        /// <summary>
        /// <param name="parameters">Holds a dictionary of added and a dictionary of deleted results</param>
        /// </summary>
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            // Both dictionaries are required; if either is missing, no device is touched.
            if (!(parameters[0] is Dictionary<uint, TestDataResult> added) || !(parameters[1] is Dictionary<uint, TestDataResult> deleted))
            {
                return;
            }

            foreach(var device in root.TestDataDevices)
            {
                // One sorted list per device, so OID neighbours are only looked up within a
                // device. Live OIDs must be unique per device, since SortedList.Add throws on a
                // repeated key.
                SortedList<uint, TestDataResult> allResultsByOid = new SortedList<uint, TestDataResult>();
                device.TestDataReports.SelectMany(y => y.TestDataResults).Where(res => !res.IsDeleted)
                    .ForEach(s => allResultsByOid.Add(s.OID, s));
                device.AcceptVisitor(this, allResultsByOid, added, deleted);
            }
        }

        /// <summary>
        /// <param name="parameters">Holds a sorted dictionary of all the <see cref="TestDataResult"/>s in the device sorted by OID</param>
        /// <param name="parameters">Holds a dictionary of added and a dictionary of deleted results</param>
        /// </summary>
        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            if (parameters.Count() < 2)
            {
                return;
            }

            var allResultsByOid = parameters[0] as SortedList<uint, TestDataResult>;
            var added = parameters[1] as Dictionary<uint, TestDataResult>;
            var deleted = parameters[2] as Dictionary<uint, TestDataResult>;
            if (allResultsByOid == null || added == null || deleted == null)
            {
                return;
            }

            var reportsToVisit = new Queue<TestDataReport>();

            // Snapshot of the live reports at the start; reports created during the pass reach the
            // queue only through ExtractErrorsToNewReport.
            device.TestDataReports.Where(x => !x.IsDeleted).ForEach(reportsToVisit.Enqueue);
            while (reportsToVisit.Count > 0)
            {
                var report = reportsToVisit.Dequeue();
                // Reports with no results, or only deleted ones, have nothing to move.
                if (report.TestDataResults.Count == 0 || report.TestDataResults.Count(x => !x.IsDeleted) == 0)
                {
                    continue;
                }

                var extractedErrorResults = ExtractErrorsToNewReport(added, deleted, reportsToVisit, report);
                // Points the sorted list at the live copies instead of the originals that are now
                // flagged deleted.
                extractedErrorResults.ForEach(x => allResultsByOid[x.OID] = x);
            }
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
        }
        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
        }
        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
        }

        /// <summary>
        /// If a report contains faults but also has some non-faulty results in it, a clone of this report will be created and all faulty results will be moved to this new report
        /// </summary>
        /// <param name="added"></param>
        /// <param name="deleted"></param>
        /// <param name="reportsToVisit"></param>
        /// <param name="currentReport"></param>
        /// <returns>List of moved results</returns>
        private List<TestDataResult> ExtractErrorsToNewReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted,
            Queue<TestDataReport> reportsToVisit, TestDataReport currentReport)
        {
            var allMovedResults = new List<TestDataResult>();
            // Only a mixed report is split. Example: a report with OID 1 non-error and OIDs 2 and
            // 3 as errors gets 2 and 3 copied into a new report and flagged deleted, so it keeps
            // only 1. A report holding only errors is left as it is.
            if (currentReport.ContainsError
                && currentReport.TestDataResults.Any(x => !x.IsDeleted && x.Result != TestDataResult.ResultType.Error))
            {
                var errorResults = currentReport.TestDataResults.Where(x => !x.IsDeleted && x.Result == TestDataResult.ResultType.Error).ToList();
                var res = MoveResultsToNewReport(added, deleted, errorResults, currentReport);
                if (res.Count > 0)
                {
                    allMovedResults.AddRange(res);
                    // Queues the report the copies now belong to, so it is checked in the same
                    // loop.
                    reportsToVisit.Enqueue(res[0].ParentReport);
                }
            }

            return allMovedResults;
        }

        private List<TestDataResult> TryMoveAllResultsIntoAnotherReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted, SortedList<uint, TestDataResult> resultsByOid, TestDataReport currentReport)
        {
            var allMovedResults = new List<TestDataResult>();
            // Every live result of the report is a candidate to move.
            var resultsToExtract = currentReport.TestDataResults.Where(x => !x.IsDeleted).ToList();
            var reportToExtractFrom = FindReportToMergeInto(resultsToExtract, resultsByOid, currentReport);
            // Results move only to a different report whose error state matches the current one.
            if (reportToExtractFrom != null && reportToExtractFrom != currentReport && reportToExtractFrom.ContainsError == currentReport.ContainsError)
            {
                allMovedResults.AddRange(MoveResultsToReport(added, deleted, resultsToExtract, reportToExtractFrom));
            }

            return allMovedResults;
        }

        private TestDataReport FindReportToMergeInto(List<TestDataResult> resultsToExtract, SortedList<uint, TestDataResult> allResultsByOid, TestDataReport currentReport)
        {
            // Position just after the highest OID being extracted. Example: keys 3, 5 and 8 with
            // OIDs 3 and 5 extracted gives the position of 8; if 5 is the last key, there is no
            // neighbour and null is returned.
            int idxOfFollowingResult = allResultsByOid.IndexOfKey(resultsToExtract.Max(x => x.OID)) + 1;
            if (idxOfFollowingResult >= allResultsByOid.Count)
            {
                return null;
            }
            
            if (GetSortedExternalOids(resultsToExtract.Max(x => x.OID), allResultsByOid.ElementAt(idxOfFollowingResult).Value.OID, allResultsByOid, currentReport).Count == 0)
            {
                var dataReport = allResultsByOid.ElementAt(idxOfFollowingResult).Value.ParentReport;
                // The neighbour's report is accepted only if its parameters equal those of the
                // current report.
                if (((IEquatable<TestDataReportParameters>)dataReport.Parameters).Equals(currentReport.Parameters))
                {
                    return dataReport;    
                }
            }

            return null;
        }

        private static List<TestDataResult> MoveResultsToNewReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted, 
            List<TestDataResult> resultsToMove, TestDataReport currentReport)
        {
            // The clone is registered with the device it reports as its parent before results are
            // added to it.
            var newReport = new TestDataReport(currentReport);
            newReport.ParentDevice.TestDataReports.Add(newReport);

            return MoveResultsToReport(added, deleted, resultsToMove, newReport);
        }

        private static List<TestDataResult> MoveResultsToReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted, List<TestDataResult> resultsToMove, TestDataReport report)
        {
            // Copies go into the target report, and the originals stay in their own report flagged
            // deleted.
            var copiedResults = resultsToMove.Select(x => new TestDataResult(x)).ToList();
            report.AddResults(copiedResults);
            resultsToMove.ForEach(x => x.IsDeleted = true);

            copiedResults.ForEach(x =>
            {
                // A later move of the same OID overwrites the entry, so added holds the newest
                // copy.
                added[x.OID] = x;
            });
            resultsToMove.ForEach(x =>
            {
                // Only the first original per OID is kept. Example: if OID 7 is moved twice,
                // deleted[7] stays the first original while added[7] becomes the second copy.
                if (!deleted.ContainsKey(x.OID))
                {
                    deleted[x.OID] = x;
                }
            });
            return copiedResults;
        }

        private TestDataReport CreateBlankReport(TestDataReport currentReport)
        {
            // Same clone-and-register step as in MoveResultsToNewReport, without moving any
            // results.
            var newReport = new TestDataReport(currentReport);
            newReport.ParentDevice.TestDataReports.Add(newReport);

            return newReport;
        }

        private List<uint> GetSortedExternalOids(uint min, uint max, SortedList<uint, TestDataResult> resultsByOid, TestDataReport currentReport)
        {
            var idxStart = resultsByOid.IndexOfKey(min);
            var idxEnd = resultsByOid.IndexOfKey(max);

            var externalOidsInBetween = new List<uint>();

            // Positions strictly between min and max; entries owned by another report are
            // collected.
            for (int i = idxStart+1; i < idxEnd; i++)
            {
                if (resultsByOid.ElementAt(i).Value.ParentReport != currentReport)
                {
                    externalOidsInBetween.Add(resultsByOid.ElementAt(i).Value.OID);
                }
            }

            externalOidsInBetween.Sort();
            return externalOidsInBetween;
        }
    }
}
