/*
 * Prepares the test data tree for XML serialization and mirrors the deserialization visitor. It
 * walks the root, devices, reports, parameters and results, and fills each persistence property
 * from the live data, leaving out reports and results marked deleted. Master data and test logs
 * are snapshotted through DeviceSerializationHelper, and parameter dictionaries are flattened into
 * id/parameter lists.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    using System.Collections.Generic;
    using System.Linq;

    using Siemens.Automation.PMC.Business.Devices;

    public class PrepareXmlSerializationVisitor : ITestDataVisitor
    {
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            root.TestDataDevicesPersistence = root.TestDataDevices;
            foreach (TestDataDevice device in root.TestDataDevices)
            {
                device.AcceptVisitor(this, parameters);
            }
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            device.MasterDataPersister = DeviceSerializationHelper.PrepareXmlSerialization(device.MasterData);
            // Deleted reports are dropped here, and only the kept reports are visited, so deleted
            // ones are neither stored nor prepared.
            device.TestDataReportsPersistence = device.TestDataReports.Where(x => !x.IsDeleted).ToList();

            foreach (var report in device.TestDataReportsPersistence)
            {
                report.AcceptVisitor(this, parameters);
            }
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            report.Parameters.AcceptVisitor(this, parameters);
            // Results are filtered the same way: only non-deleted results are stored and visited.
            report.TestDataResultsPersistence = report.TestDataResults.Where(x => !x.IsDeleted).ToList();

            foreach (var record in report.TestDataResultsPersistence)
            {
                record.AcceptVisitor(this, parameters);
            }
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
            reportParameter.ShownParameterListForSerialization = FillSerializationList(reportParameter.ShownParameters);
            reportParameter.ParameterListForSerialization = FillSerializationList(reportParameter.Parameters);
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            result.TestLogDataPersister = DeviceSerializationHelper.PrepareXmlSerialization(result.TestLogDevice);
        }

        /// <summary>
        /// Builds one SourceId/Parameter pair per dictionary entry, e.g. {3: A, 7: B} becomes
        /// (3,A),(7,B); ReadSerializationList in the deserialization visitor turns the list back
        /// into a dictionary.
        /// </summary>
        private List<TestDataReportParameters.TupleOfIdAndParameter> FillSerializationList(Dictionary<ushort, TestDataReportParameter> parameterDictionary)
        {
            List<TestDataReportParameters.TupleOfIdAndParameter> parameters = new List<TestDataReportParameters.TupleOfIdAndParameter>();
            foreach (KeyValuePair<ushort, TestDataReportParameter> keyValuePair in parameterDictionary)
            {
                parameters.Add(new TestDataReportParameters.TupleOfIdAndParameter { SourceId = keyValuePair.Key, Parameter = keyValuePair.Value });
            }

            return parameters;
        }
    }
}
