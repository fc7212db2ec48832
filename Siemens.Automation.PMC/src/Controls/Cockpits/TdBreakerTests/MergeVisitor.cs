/*
 * Merges records from an imported test log file into an existing test data tree and collects every
 * added or restored result in a list the caller supplies. The root visit maps each record to a
 * device, creating one when none matches. It then forwards the device's result map, the record,
 * the file's IM0 data and the list. The device visit builds a report from the record, and
 * MergeIntoDevice either folds it into the device's latest matching report through the report
 * visit or adds it whole. Afterwards the root's stored maximum OID for that IM0 is raised to the
 * device's highest report OID, which later imports use to pick their merge target.
 */
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public class MergeVisitor : ITestDataVisitor
    {
        #region Interface ITestDataVisitor

        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot testDataRoot, params object[] parameters)
        {
            // Parameters are the TestLogFile, the change list and an MCCBDevice, in that order.
            // With fewer than three the visit does nothing, and a third argument that is not an
            // MCCBDevice gives new devices a null device.
            if (parameters.Count() < 3)
            {
                return;
            }

            var testLogFile = parameters[0] as TestLogFile;
            var changedElements = parameters[1] as List<TestDataResult>;
            var mccbDevice = parameters.Count() > 2 ? parameters[2] as MCCBDevice : null;

            if (testLogFile != null && changedElements != null)
            {
                var records = testLogFile.TestRecords;
                if (records.Count <= 0)
                {
                    return;
                }

                // The do-while runs only because the empty case returned above; records are
                // processed in file order.
                var index = 0;
                do
                {
                    var serialNumber = records[index].BreakerParameters.GetIm0DataPoint().GetSerialNumber();
                    // A device matches only if the serial number, the little-endian IM0 bytes and
                    // the error flag all agree, so one breaker can own separate devices for
                    // records with and without errors.
                    var testDataDevice = testDataRoot.TestDataDevices.FirstOrDefault(dev => dev.SerialNumber.SequenceEqual(serialNumber) 
                    && dev.TDIm0.GetBinary(Protocols.Endianess.LittleEndian).SequenceEqual(testLogFile.IM0DataOfTD.GetBinary(Protocols.Endianess.LittleEndian))
                    && dev.ContainsError == records[index].TestResultData.ResultStructure.HasError);
                    if (testDataDevice == null)
                    {
                        testDataDevice = new TestDataDevice(serialNumber, records[index].BreakerParameters.GetIm0DataPoint(),
                            mccbDevice, testDataRoot, testLogFile.IM0DataOfTD);
                        testDataRoot.TestDataDevices.Add(testDataDevice);
                    }
                    // The argument order must match the indices read in VisitTestDataDevice.
                    testDataDevice.AcceptVisitor(this, testDataDevice.AllResults,
                        records[index],
                        testLogFile.IM0DataOfTD,
                        changedElements
                        );
                } while (++index < records.Count);
            }
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice testDataDevice, params object[] parameters)
        {
            if (parameters.Count() < 4)
            {
                return;
            }

            var allResultsByOid = parameters[0] as Dictionary<uint, TestDataResult>;
            var importedRecord = parameters[1] as TestRecord;
            var TdIm0 = parameters[2] as TestLogFile.IM0;
            var changedElements = parameters[3] as List<TestDataResult>;

            // A missing or mistyped argument makes the visit do nothing, including an AllResults
            // that is not a Dictionary of uint to TestDataResult.
            if (allResultsByOid != null && importedRecord != null && TdIm0 != null && changedElements != null)
            {
                // Create new report
                var newReport = new TestDataReport(importedRecord, testDataDevice, testDataDevice.NextTestReportName);

                MergeIntoDevice(testDataDevice, allResultsByOid, newReport, TdIm0, changedElements);
            }
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport current, params object[] parameters)
        {
            if (parameters.Count() < 2)
            {
                return;
            }

            var newReport = parameters[0] as TestDataReport;
            var changedElements = parameters[1] as List<TestDataResult>;

            if (newReport != null && changedElements != null)
            {
                // Check each result in other report...
                newReport.TestDataResults.ForEach(resultToCheck =>
                {
                    // ... whether it exists in current report
                    var existingResult = current.TestDataResults.FirstOrDefault(x => x.OID == resultToCheck.OID);
                    // Results are matched by OID. A deleted match is restored and counted as
                    // changed, and a live match is left alone. An unknown OID moves the new
                    // report's result object into this report and re-parents it.
                    if (existingResult != null)
                    { // Existing  one
                        if (existingResult.IsDeleted == true)
                        {
                            existingResult.IsDeleted = false;
                            changedElements.Add(existingResult);
                        }
                    }
                    else
                    { // Non existing one
                        current.TestDataResults.Add(resultToCheck);
                        resultToCheck.ParentReport = current;
                        changedElements.Add(resultToCheck);
                    }
                });
            }
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
        }

        #endregion

        #region Nonpublic methods

        public void MergeIntoDevice(TestDataDevice testDataDevice,
                                    Dictionary<uint, TestDataResult> existingResults,
                                    TestDataReport newReport,
                                    TestLogFile.IM0 tdIm0,
                                    List<TestDataResult> changedElements)
        {
            // A result whose OID equals the new report's OID means the record was imported before,
            // so the method returns without touching the stored maximum OID.
            if (existingResults.ContainsKey(newReport.OID))
            {
                // report already found (same max OID) -- nothing to do
                return;
            }

            // merge this new report
            var existingReport = FindReportToMergeInto(testDataDevice, newReport, tdIm0);
            if (existingReport != null)
            {
                existingReport.AcceptVisitor(this, newReport, changedElements);
            }
            else
            {
                AddReportAsNew(testDataDevice, newReport, changedElements);
            }

            // because the new report is a supperset of current report... update oid
            testDataDevice.Parent.MaxOid.SetMaxOid(tdIm0, testDataDevice.TestDataReports.Max(x => x.OID));
        }

        private static TestDataReport FindReportToMergeInto(TestDataDevice testDataDevice, TestDataReport newReport, TestLogFile.IM0 tdim0)
        {
            if (testDataDevice.TestDataReports.Count == 0)
            {
                return null;
            }
            else
            {
                // Only a live report whose OID equals the stored maximum for this IM0, with the
                // same error flag and equal parameters, can absorb the new report; otherwise the
                // caller adds it as new.
                return testDataDevice.TestDataReports.FirstOrDefault(
                    r => r.IsDeleted == false &&
                    r.OID == r.ParentDevice.Parent.MaxOid.GetMaxOid(tdim0) &&
                    r.ContainsError == newReport.ContainsError && r.Parameters.Equals(newReport.Parameters));
            }
        }

        private static void AddReportAsNew(TestDataDevice testDataDevice, TestDataReport newReport, List<TestDataResult> changedElements)
        {
            testDataDevice.TestDataReports.Add(newReport);
            // Every result of a report added whole counts as changed.
            newReport.TestDataResults.ForEach(x => changedElements.Add(x));
        }
        #endregion

    }
}
