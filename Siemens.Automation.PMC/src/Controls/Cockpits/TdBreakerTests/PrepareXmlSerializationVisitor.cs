/*
 * Walks the test-data tree from the root down to each result and, before XML serialization, copies
 * live data into the persistence properties. It stores the visible devices, the non-deleted
 * reports and results, the parameter dictionaries flattened to id/parameter lists, and device data
 * converted by DeviceSerializationHelper. Below the root, each visit fills a node's persistence
 * list first and then forwards the visitor only to that list's entries, so deleted reports and
 * results are neither persisted nor prepared. The visitor parameters are passed along unchanged
 * and never read.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public class PrepareXmlSerializationVisitor : ITestDataVisitor
    {
        #region Implementation of ITestDataVisitor

        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            root.MaxOid.PrepareXmlSerialization();
            root.TestDataDevicesPersistence = root.VisibleTestDataDevices;
            // Every entry in TestDataDevices is visited here, not just the visible ones stored for
            // persistence on the line above.
            foreach (var testDataDevice in root.TestDataDevices)
                testDataDevice.AcceptVisitor(this, parameters);
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            device.MasterDataPersister = DeviceSerializationHelper.PrepareXmlSerialization(device.MasterData);

            // ToList takes a snapshot, so the persisted list does not follow later changes to
            // TestDataReports.
            device.TestDataReportsPersistence = device.TestDataReports.Where(x => !x.IsDeleted).ToList();
            foreach (var report in device.TestDataReportsPersistence)
                report.AcceptVisitor(this, parameters);
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            // Parameters are prepared once per visited report, before its results are filtered the
            // same way the reports were.
            report.Parameters.AcceptVisitor(this, parameters);

            report.TestDataResultsPersistence = report.TestDataResults.Where(x => !x.IsDeleted).ToList();
            foreach (var testDataResult in report.TestDataResultsPersistence)
                testDataResult.AcceptVisitor(this, parameters);
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
            reportParameter.ShownParameterListForSerialization = FillSerializationList(reportParameter.ShownParameters);
            reportParameter.ParameterListForSerialization = FillSerializationList(reportParameter.Parameters);
        }

        /// <summary>
        /// Flattens the dictionary into SourceId/Parameter pairs in the dictionary's enumeration
        /// order; an empty dictionary gives an empty list.
        /// </summary>
        private List<TestDataReportParameters.TupleOfIdAndParameter> FillSerializationList(Dictionary<ushort, TestDataReportParameter> parameterDictionary)
        {
            var parameterSerialization = new List<TestDataReportParameters.TupleOfIdAndParameter>();
            foreach (var parameter in parameterDictionary)
                parameterSerialization.Add(new TestDataReportParameters.TupleOfIdAndParameter { SourceId = parameter.Key, Parameter = parameter.Value });
            return parameterSerialization;
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            // Results have no children, so this conversion is the last step of the walk.
            result.TestLogDataPersister = DeviceSerializationHelper.PrepareXmlSerialization(result.TestLogDevice);
        }

        #endregion
    }
}
