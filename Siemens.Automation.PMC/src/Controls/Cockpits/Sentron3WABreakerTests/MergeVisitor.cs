/*
 * Merges the test records of a loaded test log file into an existing test data tree. The root
 * visit matches each record to a test data device by the source device's serial and order numbers
 * and by the record's error state, creating a device when none matches. The device visit wraps the
 * record in a new report. MergeIntoDevice then either appends that report's results to an
 * existing, non-deleted report with equal parameters, or adds the report as new. Arguments travel
 * by position in the params array, and the results of newly added reports are appended to the
 * caller's changedElements list.
 */
using System.Collections.Generic;
using System.Linq;

using Siemens.Automation.PMC.Business.Devices;
using IM0 = Siemens.Automation.PMC.Business.Properties.SnGTestDataModel.TestLogFile.IM0;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public class MergeVisitor : ITestDataVisitor
    {
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot testDataRoot, params object[] parameters)
        {
            // Expects the test log file first and the changed-results list second; both are cast
            // with as, so an argument of the wrong type becomes null.
            var IO = parameters[0] as TestLogFileV2;
            var changedElements = parameters[1] as List<TestDataResult>;
            var sentron3WASourceDevice = parameters.Count() > 2 ? parameters[2] as Sentron3WADevice : null;

            // The source device is optional; without it no record can be matched to a device.
            Siemens.Automation.PMC.Business.Devices.Sentron3WA.Sentron3WADevice sentron3WA = sentron3WASourceDevice;
            var records = IO.TestRecords;

            if (sentron3WA != null && records.Count > 0)
            {
                for (int i = 0; i < records.Count; i++)
                {
                    IDeviceProperty currentSerialNumber = sentron3WA.ParameterSetProperties.Get<IDeviceProperty>("Etu_IDENT_BREAKER_SERIAL_NUMBER");
                    IDeviceProperty orderNumber = sentron3WA.ParameterSetProperties.Get<IDeviceProperty>("Etu_IDENT_BREAKER_ORDER_ID");
                    // A device matches only if serial number, order number and error flag all
                    // agree, so one breaker can own two test data devices: one for records with
                    // errors and one for records without.
                    TestDataDevice correspondingTestDataDevice = testDataRoot.TestDataDevices.FirstOrDefault(dev => dev.SerialNumber.Equals(currentSerialNumber.Value.ToString()) && dev.OrderNumber.Equals(orderNumber.Value.ToString()) && dev.ContainsError == records[i].TestResultData.ResultStructure.HasError);
                    if (correspondingTestDataDevice == null)
                    {
                        // The new device is added to the root, so later records in the same loop
                        // can match it.
                        correspondingTestDataDevice = new TestDataDevice(currentSerialNumber.Value.ToString(), orderNumber.Value.ToString(), sentron3WASourceDevice, testDataRoot);
                        testDataRoot.TestDataDevices.Add(correspondingTestDataDevice);
                    }

                    // The arguments are passed in the order VisitTestDataDevice reads them:
                    // existing results, the record, the IM0 data, then the changed list.
                    correspondingTestDataDevice.AcceptVisitor(this, correspondingTestDataDevice.AllResults, records[i], IO.IM0DataOfSentron3WA, changedElements);
                }
            }
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice testDataDevice, params object[] parameters)
        {
            // With fewer than four arguments the device is left unchanged.
            if (parameters.Count() < 4)
            {
                return;
            }

            var existingResults = parameters[0] as Dictionary<uint, TestDataResult>;
            var newTestRecord = parameters[1] as TestRecord;
            var Sentron3WAIM0 = parameters[2] as IM0;
            var changedElements = parameters[3] as List<TestDataResult>;
            if (existingResults != null && newTestRecord != null && changedElements != null)
            {
                // The record is wrapped in a new report, named by the device's NextTestReportName,
                // before any decision about merging is made.
                var report = new TestDataReport(newTestRecord,testDataDevice,testDataDevice.NextTestReportName);
                MergeIntoDevice(testDataDevice, existingResults, report, Sentron3WAIM0, changedElements);
            }
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
        }

        /// <summary>
        /// current is the existing report chosen by FindReportToMergeInto. Each result of the new
        /// report is moved under current and its ParentReport repointed, so the new report itself
        /// is never added to the device.
        /// </summary>
        void ITestDataVisitor.VisitTestDataReport(TestDataReport current, params object[] parameters)
        {
            if (parameters.Count() < 2)
            {
                return;
            }

            var report = parameters[0] as TestDataReport;
            var changedElements = parameters[1] as List<TestDataResult>;
            
            if (report != null && changedElements != null)
            {
                report.TestDataResults.ForEach(x =>
                {
                    current.TestDataResults.Add(x);
                    x.ParentReport = current;
                });
            }
        }


        public void MergeIntoDevice(TestDataDevice testDataDevice, Dictionary<uint, TestDataResult> existingResults, TestDataReport newReport, IM0 Sentron3WAIM0, List<TestDataResult> changedElements)
        {
            var report = FindReportToMergeInto(testDataDevice, newReport, Sentron3WAIM0);
            if (report != null)
            {
                report.AcceptVisitor(this, newReport, changedElements);
                return;
            }
         
             AddReportAsNew(testDataDevice, newReport, changedElements);
        }

        static TestDataReport FindReportToMergeInto(TestDataDevice testDataDevice, TestDataReport newReport, IM0 tdim0)
        {
            if (testDataDevice.TestDataReports.Count == 0)
            {
                return null;
            }

            // Deleted reports are never merge targets; whether parameters match is decided by
            // TestDataReportParameters.Equals.
            return testDataDevice.TestDataReports.FirstOrDefault(r => !r.IsDeleted && r.Parameters.Equals(newReport.Parameters));
        }

        static void AddReportAsNew(TestDataDevice testDataDevice, TestDataReport newReport, List<TestDataResult> changedElements)
        {
            testDataDevice.TestDataReports.Add(newReport);
            // Every result of the added report is recorded in changedElements.
            newReport.TestDataResults.ForEach(x => changedElements.Add(x));
        }
    }
}
