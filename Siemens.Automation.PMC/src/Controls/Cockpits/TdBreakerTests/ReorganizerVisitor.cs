using Siemens.Automation.PMC.Protocols;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// This class tries SPLIT reports (and regroup results) which are deleted from fusion or tripping.
    /// Because on TD, results are "objects" which contain each states precedent results
    /// example : W1, W1&W2, W2&W3, W2&W3&W4
    /// when we remove W4 from fusion W2&W3&W4 must be splitted as W1&W2 and W2&W3
    /// 
    /// Another example :
    /// W1+    W1&SS+  W1&SS&TS+   W1&SS&TS&IL+   W1&SS&TS&IL&TP+      ..... +
    /// +W1    +SS     +SS&TS      +SS&TS&IL      +SS&TS&IL&TP         ..... deletion of W1
    /// 
    /// is reorganized as:
    /// 
    /// W1&SS  +     W1&SS&TS   +  W1&SS&TS&IL   +   W1&SS&TS&IL&TP   + ...... + Old W1 + Old W1&SS  self deleted
    /// +SS    +     +SS&TS     +  +SS&TS&IL     +   +SS&TS&IL&TP     + ...... + Old W1 + Old SS    self deleted
    /// 
    /// </summary>
    public class ReorganizerVisitor : ITestDataVisitor
    {
        public static ITestDataVisitor New()
        {
            return new ReorganizerVisitor();
        }


        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            var addedElems = parameters[0] as Dictionary<uint, TestDataResult>;
            var deletedElems = parameters[1] as Dictionary<uint, TestDataResult>;

            if (addedElems != null && deletedElems != null)
            {
                foreach (var device in root.TestDataDevices)
                {
                    // Built from live results only; a duplicate OID among live results makes Add
                    // throw.
                    SortedList<uint, TestDataResult> allResultsByOid = new SortedList<uint, TestDataResult>();
                    device.TestDataReports.SelectMany(y => y.TestDataResults).Where(res => res.IsDeleted == false).ForEach(s => allResultsByOid.Add(s.OID, s));

                    device.AcceptVisitor(this, allResultsByOid, addedElems, deletedElems);
                }
            }
        }



        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            if (parameters.Count() < 3)
            {
                return;
            }

            // All results, the file need to be analyzed again in this case
            SortedList<uint, TestDataResult> allResultsByOid = parameters[0] as SortedList<uint, TestDataResult>;
            Dictionary<uint, TestDataResult> addedElems = parameters[1] as Dictionary<uint, TestDataResult>;
            Dictionary<uint, TestDataResult> deletedElems = parameters[2] as Dictionary<uint, TestDataResult>;

            if (allResultsByOid == null || addedElems == null || deletedElems == null)
            {
                return;
            }

            Queue<TestDataReport> reportsToVisit = new Queue<TestDataReport>();
            // Reports created during the loop are added to this queue, so the loop runs until no
            // new report needs scanning.
            device.TestDataReports.Where(x => x.IsDeleted == false).ForEach(reportsToVisit.Enqueue);

            while (reportsToVisit.Count > 0)
            {
                var currentReport = reportsToVisit.Dequeue();
                if (currentReport.TestDataResults.Count == 0)
                {
                    continue;
                }

                if (currentReport.TestDataResults.Count(x => x.IsDeleted == false) == 0)
                {
                    continue;
                }


                // 1) We check if report contains error (something failed), in this case, some error elements needs to be moved in new "fresh" report
                ExtractErrorsToNewReport(addedElems, deletedElems, reportsToVisit, currentReport).ForEach(x => allResultsByOid[x.OID] = x);

                // 2) we check whether we can split current report in multiple subparts (based on external OIDs)
                List<TestDataResult> movedResults = SplitReportByExternalOid(addedElems, deletedElems, currentReport, allResultsByOid);
                movedResults.ForEach(x => allResultsByOid[x.OID] = x);

                // 3) if nothing happened, we check whether all results can be moved into another report
                if (movedResults.Count == 0)
                {
                    var otherMovedResults = TryMoveAllResultsIntoAnotherReport(addedElems, deletedElems, allResultsByOid, currentReport);
                    otherMovedResults.ForEach(x => allResultsByOid[x.OID] = x);
                }
            }
        }


        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {

        }


        #region interface
        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {

        }
        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {

        }
        #endregion interface




        #region nonpublic methods

        private List<TestDataResult> ExtractErrorsToNewReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted,
            Queue<TestDataReport> reportsToVisit,
            TestDataReport currentReport)
        {
            var movedResults = new List<TestDataResult>();
            if (currentReport.ContainsError)
            {
                // Errors are split off only when the report also holds live non-error results; a
                // report holding nothing but errors stays as it is.
                if (currentReport.TestDataResults.Any(x => x.IsDeleted == false && x.Result != TestDataResult.ResultType.Error))
                {
                    var resultsToExtract =
                        currentReport.TestDataResults.Where(
                            x => x.IsDeleted == false && x.Result == TestDataResult.ResultType.Error).ToList();

                    // We move error results into a new report (empty Parameters), it means that no more other test steps can be added....
                    var movedResultFromErrorsInNewReport = MoveResultsToNewReport(added, deleted, resultsToExtract, currentReport);
                    if (movedResultFromErrorsInNewReport.Count > 0)
                    {
                        movedResults.AddRange(movedResultFromErrorsInNewReport);

                        // Because the report needs to be rescanned
                        reportsToVisit.Enqueue(movedResultFromErrorsInNewReport[0].ParentReport);
                    }
                }
            }
            return movedResults;
        }
        private List<TestDataResult> SplitReportByExternalOid(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted,
            TestDataReport currentReport,
            SortedList<uint, TestDataResult> allResultsByOid)
        {
            var movedResults = new List<TestDataResult>();
            if (currentReport.TestDataResults.Count(x => x.IsDeleted == false) < 2)
            {
                return movedResults;
            }

            // External OIDs are live results owned by other reports that fall between this
            // report's smallest visible OID and its own OID. Example: a report holding 1,2,5 with
            // 3 and 4 owned elsewhere gives [3,4].
            var sortedExternalOids = GetSortedExternalOids(currentReport.SmallestVisibleOid, currentReport.OID, allResultsByOid, currentReport);

            while (sortedExternalOids.Count > 0)
            {
                if (sortedExternalOids.Count > 1)
                {
                    // scan for results to extract from Oid1 to Oid2
                    var resultsToExtract =
                        currentReport.TestDataResults.Where(
                            x => x.IsDeleted == false && x.OID > sortedExternalOids[0] && x.OID < sortedExternalOids[1]).ToList();

                    if (resultsToExtract.Count > 0)
                    {
                        movedResults.AddRange(MoveResultsToNewReport(added, deleted, resultsToExtract, currentReport));
                    }
                }
                // do the same as above but for last element
                else
                {
                    // scan for results to extract from some Oid to maxvalue !!!
                    var resultsToExtract = currentReport.TestDataResults.Where(x => x.IsDeleted == false && x.OID > sortedExternalOids[0]).ToList();

                    // We must resolve if results will be moved in same report or create a new one
                    var targetReport = FindReportToMergeInto(resultsToExtract, allResultsByOid, currentReport);
                    if (targetReport == null || targetReport.ContainsError != resultsToExtract.Any(x => x.IsDeleted == false && x.Result == TestDataResult.ResultType.Error))
                    {
                        targetReport = CreateBlankReport(currentReport);
                    }

                    movedResults.AddRange(MoveResultsToReport(added, deleted, resultsToExtract, targetReport));
                }

                sortedExternalOids.RemoveAt(0);
            }

            return movedResults;
        }


        private List<TestDataResult> TryMoveAllResultsIntoAnotherReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted,
            SortedList<uint, TestDataResult> resultsByOid,
            TestDataReport currentReport)
        {
            var movedResults = new List<TestDataResult>();
            var targetReport = FindReportToMergeInto(currentReport.TestDataResults.Where(x => x.IsDeleted == false).ToList(), resultsByOid, currentReport);
            if (targetReport != null && ((ReferenceEquals(targetReport, currentReport) == false) && (targetReport.ContainsError == currentReport.ContainsError)))
            {
                movedResults.AddRange(MoveResultsToReport(added, deleted, currentReport.TestDataResults.Where(x => x.IsDeleted == false).ToList(), targetReport));
            }
            return movedResults;
        }

        private TestDataReport FindReportToMergeInto(List<TestDataResult> resultsToExtract, SortedList<uint, TestDataResult> allResultsByOid, TestDataReport currentReport)
        {
            // IndexOfKey needs the maximum OID to be present in the list; the result here is the
            // position of the result that follows.
            var indexOfLastElement = allResultsByOid.IndexOfKey(resultsToExtract.Max(x => x.OID)) + 1;

            if (indexOfLastElement >= allResultsByOid.Count)
            {
                return null;
            }

            // Results can only join the successor's report when no result from another report sits
            // between them.
            if (GetSortedExternalOids(resultsToExtract.Max(x => x.OID),
                    allResultsByOid.ElementAt(indexOfLastElement).Value.OID, allResultsByOid, currentReport).Count != 0)
            {// One or many external OID between ------> no compatible results
                return null;
            }

            // Only one next result
            var successor = allResultsByOid.ElementAt(indexOfLastElement).Value;
            var targetReport = successor.ParentReport;
            if (targetReport.Parameters.Equals(currentReport.Parameters))
            {
                return targetReport;
            }
            return null;
        }


        private static List<TestDataResult> MoveResultsToNewReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted,
            List<TestDataResult> resultsToMove, TestDataReport currentReport)
        {
            var newReport = new TestDataReport(currentReport);
            newReport.ParentDevice.TestDataReports.Add(newReport);

            return MoveResultsToReport(added, deleted, resultsToMove, newReport);
        }

        private static List<TestDataResult> MoveResultsToReport(Dictionary<uint, TestDataResult> added, Dictionary<uint, TestDataResult> deleted,
            List<TestDataResult> resultsToMove, TestDataReport report)
        {
            // Results are copied rather than moved: the copies join the target, and the originals
            // stay in place, marked deleted.
            var copyResults = resultsToMove.Select(x => new TestDataResult(x)).ToList();

            // copy all results
            report.AddResults(copyResults);

            // then delete old
            resultsToMove.ForEach(x => x.IsDeleted = true);


            // Re-adding an OID overwrites its entry in added; deleted keeps the first original
            // seen for each OID, so a result moved twice still points to the oldest one.
            copyResults.ForEach(x => added[x.OID] = x);
            resultsToMove.ForEach(x => { if (deleted.ContainsKey(x.OID) == false) deleted[x.OID] = x; });

            return copyResults;
        }

        private TestDataReport CreateBlankReport(TestDataReport currentReport)
        {
            var newReport = new TestDataReport(currentReport);
            newReport.ParentDevice.TestDataReports.Add(newReport);
            return newReport;
        }

        private List<uint> GetSortedExternalOids(uint min, uint max, SortedList<uint, TestDataResult> resultsByOid, TestDataReport currentReport)
        {
            // When max is absent, indexOfLast is -1, so the loop does nothing and the list is
            // empty.
            var indexOfFirst = resultsByOid.IndexOfKey(min);
            var indexOfLast = resultsByOid.IndexOfKey(max);
            List<uint> externalOids = new List<uint>();
            // The bounds are exclusive: min and max themselves are never counted. If min is
            // absent, IndexOfKey gives -1 and the scan starts at index 0.
            for (int i = indexOfFirst + 1; i < indexOfLast; ++i)
            {
                var toCheck = resultsByOid.ElementAt(i);
                if (toCheck.Value.ParentReport != currentReport)
                {
                    externalOids.Add(resultsByOid.ElementAt(i).Value.OID);
                }
            }
            externalOids.Sort();
            return externalOids;
        }
        #endregion nonpublic methods
    }
}
