/*
 * Restores the in-memory test data tree after it has been read back from XML. It walks the root,
 * then devices, reports, report parameters and results, in that order. At each level it copies the
 * persisted collection into the live one, sets each child's back-reference to its parent, and only
 * then visits the child, because later steps read those parents. Master data and test logs are
 * rebuilt from their persister objects through DeviceSerializationHelper, and parameter
 * dictionaries are rebuilt from their serialized id/parameter lists.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    using System.Collections.Generic;
    using System.Linq;

    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.Sentron3WA;

    public class FinishXmlDeserializationVisitor : ITestDataVisitor
    {
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            root.TestDataDevices = root.TestDataDevicesPersistence;
            // One anonymous device is created here and shared by every test data device under this
            // root.
            Sentron3WADevice device = TestDataDevice.CreateAnonymousDevice(null);
            foreach (var testDataDevice in root.TestDataDevices)
            {
                // Parent must be set before the visit below, since VisitTestDataDevice passes
                // device.Parent to CreateMasterData.
                testDataDevice.Parent = root;
                testDataDevice.Device = device;
            }

            root.TestDataDevices.ForEach(x => x.AcceptVisitor(this, parameters));
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            // Master data is created first and then filled from MasterDataPersister; the reverse
            // order would leave nothing to fill.
            device.MasterData = device.CreateMasterData(device.Parent);
            DeviceSerializationHelper.AfterDeserialization(device.MasterDataPersister, device.MasterData);

            device.TestDataReports = device.TestDataReportsPersistence;
            for (int i = 0; i < device.TestDataReports.Count(); i++)
            {
                // ParentDevice is set on every report before any report is visited.
                device.TestDataReports.ElementAt(i).ParentDevice = device;
            }

            device.TestDataReports.ForEach(x => x.AcceptVisitor(this, parameters));
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            report.Parameters.AcceptVisitor(this, parameters);

            report.TestDataResults = report.TestDataResultsPersistence;
            for (int i = 0; i < report.TestDataResults.Count(); i++)
            {
                report.TestDataResults.ElementAt(i).ParentReport = report;
            }

            report.TestDataResults.ForEach(x => x.AcceptVisitor(this, parameters));
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
            reportParameter.ShownParameters = ReadSerializationList(reportParameter.ShownParameterListForSerialization);
            reportParameter.Parameters = ReadSerializationList(reportParameter.ParameterListForSerialization);
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            // Each result gets a fresh test log item, which is filled from TestLogDataPersister
            // and then tagged with the upper-cased text of its Type and its Result.
            result.TestLogDevice = Business.Devices.TestLog.NewItem();
            DeviceSerializationHelper.AfterDeserialization(result.TestLogDataPersister, result.TestLogDevice);
            result.TestLogDevice.Tags.Add(result.Type.ToString().ToUpper());
            result.TestLogDevice.Tags.Add(result.Result.ToString().ToUpper());
        }

        /// <summary>
        /// Turns the serialized list back into a dictionary keyed by SourceId. A null list gives an
        /// empty dictionary, and when a SourceId appears twice the later entry wins, e.g.
        /// (5,A),(5,B) yields {5: B}.
        /// </summary>
        private Dictionary<ushort, TestDataReportParameter> ReadSerializationList(List<TestDataReportParameters.TupleOfIdAndParameter> serializedList)
        {
            Dictionary<ushort, TestDataReportParameter> parameters = new Dictionary<ushort, TestDataReportParameter>();
            if (serializedList != null)
            {
                serializedList.ForEach(x => parameters[x.SourceId] = x.Parameter);
            }

            return parameters;
        }
    }
}
