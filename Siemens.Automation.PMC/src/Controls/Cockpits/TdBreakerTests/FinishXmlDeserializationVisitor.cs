using System.Linq;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    /// <summary>
    /// Rebuilds runtime links after XML loading: it copies persisted lists into live lists, sets
    /// parent references and walks down from root to device, report and result.
    /// </summary>
    public class FinishXmlDeserializationVisitor : ITestDataVisitor
    {
        void ITestDataVisitor.VisitTestDataRoot(TestDataRoot root, params object[] parameters)
        {
            // Restores the id counter first so that objects created later do not reuse loaded ids.
            root.MaxOid.AfterDeserialization();

            // we set this, due to rootVisitor will now iterate the devices from the data structure
            // as in old versions of PST the devices are contained as list inside the root
            root.TestDataDevices = root.TestDataDevicesPersistence;
            // All loaded devices share one anonymous device instead of a real device instance.
            var anonymousDevice = TestDataDevice.CreateAnonymousDevice(null);
            foreach (var testDataDevice in root.TestDataDevices)
            {
                testDataDevice.Parent = root;
                testDataDevice.Device = anonymousDevice;
                
            }

            // Children are visited only after their parents are assigned, because the device visit
            // reads Parent.
            root.TestDataDevices.ForEach(x=>x.AcceptVisitor(this, parameters));
        }

        void ITestDataVisitor.VisitTestDataDevice(TestDataDevice device, params object[] parameters)
        {
            // Master data must exist before the persister fills it.
            device.MasterData = device.CreateMasterData(device.Parent);
            DeviceSerializationHelper.AfterDeserialization(device.MasterDataPersister, device.MasterData);

            // we set this, due to reportVisitor will now iterate the reports from the data structure
            // as in old versions of PST the reports not existed as own class.
            device.TestDataReports = device.TestDataReportsPersistence;
            // ElementAt inside the loop rescans the sequence, so this is quadratic on non-indexed
            // collections.
            for (var i = 0; i < device.TestDataReports.Count(); i++)
            {
                device.TestDataReports.ElementAt(i).ParentDevice = device;
            }

            device.TestDataReports.ForEach(x=>x.AcceptVisitor(this, parameters));
        }

        void ITestDataVisitor.VisitTestDataReport(TestDataReport report, params object[] parameters)
        {
            report.Parameters.AcceptVisitor(this, parameters);
            // we set this,
            // due to resultVisitor will now iterate the results from the data structure
            // as in old versions of PST the results not existed as own class.
            report.TestDataResults = report.TestDataResultsPersistence;
            for (var i = 0; i < report.TestDataResults.Count(); i++)
            {
                report.TestDataResults.ElementAt(i).ParentReport = report;
            }

            report.TestDataResults.ForEach(x=>x.AcceptVisitor(this,parameters));
        }

        void ITestDataVisitor.VisitTestDataReportParameters(TestDataReportParameters reportParameter, params object[] parameters)
        {
            reportParameter.ShownParameters = ReadSerializationList(reportParameter.ShownParameterListForSerialization);
            reportParameter.Parameters = ReadSerializationList(reportParameter.ParameterListForSerialization);
        }

        void ITestDataVisitor.VisitTestDataResult(TestDataResult result, params object[] parameters)
        {
            // Creates a new test-log device and fills it from persisted data. The tags added next
            // copy type and result in upper case, matching tags on freshly created devices.
            result.TestLogDevice = Business.Devices.TestLog.NewItem();
            DeviceSerializationHelper.AfterDeserialization(result.TestLogDataPersister, result.TestLogDevice);
            //Setz die Tags am deserialisierten Device identisch
            result.TestLogDevice.Tags.Add(result.Type.ToString().ToUpper());
            result.TestLogDevice.Tags.Add(result.Result.ToString().ToUpper());
        }

        /// <summary>
        /// Turns the serialized list into a map by SourceId; for a duplicate id the last entry
        /// wins, and a null list gives an empty map.
        /// </summary>
        private System.Collections.Generic.Dictionary<ushort, TestDataReportParameter> ReadSerializationList(System.Collections.Generic.List<TestDataReportParameters.TupleOfIdAndParameter> serializedList)
        {
            var parameters = new System.Collections.Generic.Dictionary<ushort, TestDataReportParameter>();
            if(serializedList != null)
                serializedList.ForEach(x=> parameters[x.SourceId] = x.Parameter);

            return parameters;
        }
    }
}
