/*
 * Supplies column definitions and cell values for exporting a test data device tree. Device,
 * report and result columns come from the elements' Details properties, leaving out internal or
 * filtered ones. IM0 columns come from an IM0ToLocalizedText helper, and a few fixed columns have
 * hand-written values. Each column list is computed on first use and then cached for the life of
 * the collector, so later changes to the device's reports or results are not picked up. GetData
 * then maps a list of column names to strings for one element, with IM0 names taking priority.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Properties = Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public class TestDataElementFieldCollector
    {
        private readonly TestDataDevice m_Device;
        private IEnumerable<TestDataProperty> m_DeviceFields;
        private IEnumerable<TestDataProperty> m_ReportFields;
        private IEnumerable<TestDataProperty> m_ResultFields;
        private IEnumerable<TestDataProperty> DeviceFields
        {
            get
            {
                if (m_DeviceFields == null)
                {
                    m_DeviceFields = CollectFieldsFromDetails(m_Device);
                }
                return m_DeviceFields;
            }
        }
        private IEnumerable<TestDataProperty> ReportFields
        {
            get
            {
                if (m_ReportFields == null)
                {
                    m_ReportFields = new List<TestDataProperty>();
                    // Columns are gathered across all non-deleted reports, passing the list built
                    // so far so that each name is added once; e.g. reports with X,Y and Y,Z give
                    // X,Y,Z.
                    foreach (var report in m_Device.TestDataReports.Where(x => !x.IsDeleted))
                    {
                        m_ReportFields = m_ReportFields.Concat(CollectFieldsFromDetails(report, m_ReportFields)).ToList();
                    }
                }
                return m_ReportFields;
            }
        }
        private IEnumerable<TestDataProperty> ResultFields
        {
            get
            {
                if (m_ResultFields == null)
                {
                    m_ResultFields = new List<TestDataProperty>();
                    // Uses the same accumulation over the non-deleted results of every non-deleted
                    // report.
                    foreach (var report in m_Device.TestDataReports.Where(x => !x.IsDeleted))
                    {
                        foreach (var result in report.TestDataResults.Where(x => !x.IsDeleted))
                        {
                            m_ResultFields = m_ResultFields.Concat(CollectFieldsFromDetails(result, m_ResultFields)).ToList();
                        }
                    }
                }
                return m_ResultFields;
            }
        }
        private IEnumerable<TestDataProperty> m_sentron3WAIm0Fields;
        private IEnumerable<TestDataProperty> Sentron3WAIm0Fields
        {
            get
            {
                if (m_sentron3WAIm0Fields == null)
                {
                    m_sentron3WAIm0Fields = m_Im0ToLocalizedText.GetFields().Select(x => new TestDataProperty(x));
                }

                return m_sentron3WAIm0Fields;
            }
        }

        /// <summary>
        /// Each collector has its own converter. GetData loads a device's IM0 data into it, so IM0
        /// values depend on the last TestDataDevice passed to GetData.
        /// </summary>
        private readonly IM0ToLocalizedText m_Im0ToLocalizedText =
            new IM0ToLocalizedText("Etu_IDENT_BREAKER_ORDER_ID", Sentron3WADevice.NewItem(), "Etu_IDENT_BREAKER_ORDER_ID");

        public TestDataElementFieldCollector(TestDataDevice device)
        {
            m_Device = device;
        }

        /// <summary>
        /// This name is one of the fixed names handled by GetDataFromProperty, which reads its
        /// value from a TestDataReport.
        /// </summary>
        public IEnumerable<TestDataProperty> GetTestFixedFields()
        {
            var fixedTestDataFields = new List<TestDataProperty>
                                          {
                                              new TestDataProperty("TestDataReportName", Properties.Resource.TestDataReportNameText)
                                          };
            return fixedTestDataFields;
        }

        /// <summary>
        /// Both names are handled in GetDataFromProperty and read from a TestDataResult.
        /// </summary>
        public IEnumerable<TestDataProperty> GetResultFixedFields()
        {
            List<TestDataProperty> fixedTestRecordFields = new List<TestDataProperty>
                                                               {
                                                                   new TestDataProperty("TestDataResultTestType", Properties.Resource.TestDataResultTestTypeText),
                                                                   new TestDataProperty("TestDataResultDate", Properties.Resource.TestDataResultDateText)
                                                               };
            return fixedTestRecordFields;
        }

        /// <summary>
        /// An empty prefix matches every field, because StartsWith with an empty string is always
        /// true; the same holds for the three getters below.
        /// </summary>
        public IEnumerable<TestDataProperty> GetSentron3WAIm0Fields(string prefix = "")
        {
            return Sentron3WAIm0Fields.Where(x => x.Name.StartsWith(prefix));
        }
        
        public IEnumerable<TestDataProperty> GetDeviceFields(string prefix = "")
        {
            return DeviceFields.Where(x => x.Name.StartsWith(prefix));
        }

        public IEnumerable<TestDataProperty> GetReportFields(string prefix = "")
        {
            return ReportFields.Where(x => x.Name.StartsWith(prefix));
        }

        public IEnumerable<TestDataProperty> GetResultFields(string prefix = "")
        {
            return ResultFields.Where(x => x.Name.StartsWith(prefix));
        }

        public IEnumerable<string> GetData(IVirtualTreeListDataForTestDataTree element, IEnumerable<string> fields)
        {
            List<string> list = new List<string>();
            var sentron3WaDevice = element as TestDataDevice;
            // Only a device carries IM0 data; for reports and results the converter keeps the IM0
            // data set by the last device.
            if (sentron3WaDevice != null)
            {
                m_Im0ToLocalizedText.SetIm0Data(sentron3WaDevice.Sentron3WAIm0);
            }

            IEnumerable<string> tdIm0Fileds = GetSentron3WAIm0Fields().Select(x => x.Name);
            IEnumerable<IProperty> properties = element.Details.GetAllItems<IProperty>();
            // One string is produced per requested field, in order, with an empty string for a
            // field the element lacks, so the output lines up with the column list.
            foreach (string field in fields)
            {
                if (tdIm0Fileds.Contains(field))
                {
                    list.Add(m_Im0ToLocalizedText.GetFieldValue(field, CsvExportFormatter.PropertyToCsvSaveString));
                }
                else
                {
                    list.Add(GetDataFromProperty(element, properties, field));
                }
            }
            return list;
        }
        /// <summary>
        /// Returns the element's properties whose names are neither hidden nor already in
        /// existingProperties. A property is hidden if it, or any ancestor up its Parent chain, is
        /// internal or filtered; the loop stops at the first such ancestor.
        /// </summary>
        private IEnumerable<TestDataProperty> CollectFieldsFromDetails(IVirtualTreeListDataForTestDataTree element, IEnumerable<TestDataProperty> existingProperties = null)
        {
            List<TestDataProperty> filteredProperties = new List<TestDataProperty>();
            if (existingProperties != null)
            {
                filteredProperties.AddRange(existingProperties);
            }

            var details = element.Details.GetAllItems<IProperty>().ToList();
            foreach (IProperty property in details)
            {
                bool process = (property.Internal || property.Filtered());
                for (IParameterSetItem parent = property.Parent; parent != null && !process; parent = parent.Parent)
                {
                    if (parent.Internal || parent.Filtered())
                    {
                        process = true;
                    }
                }
                if (process)
                {
                    filteredProperties.Add(new TestDataProperty(property));
                }
            }

            // The comparison is by name, so a property is dropped whenever any hidden or existing
            // entry shares its name.
            return details.Where(property => filteredProperties.All(filteredProperty => property.Name != filteredProperty.Name)).Select(x => new TestDataProperty(x));
        }

        private string GetDataFromProperty(IVirtualTreeListDataForTestDataTree element, IEnumerable<IProperty> properties, string field)
        {
            // The three fixed names match those from GetTestFixedFields and GetResultFixedFields;
            // each yields an empty string when the element is not of the expected type.
            switch (field)
            {
                    case "TestDataReportName":
                    TestDataReport testDataReport = element as TestDataReport;
                    return testDataReport == null
                               ? string.Empty
                               : testDataReport.Name;

                    case "TestDataResultTestType":
                    TestDataResult testDataRecord = element as TestDataResult;
                    return testDataRecord == null
                               ? string.Empty
                               : testDataRecord.TestTypeText;


                    case "TestDataResultDate":
                    testDataRecord = element as TestDataResult;
                    return testDataRecord == null
                               ? string.Empty
                               : testDataRecord.Time.ToString(Thread.CurrentThread.CurrentUICulture);
                default:
                    // Any other field is looked up by name among the element's properties and
                    // formatted by CsvExportFormatter.
                    IProperty property = properties.FirstOrDefault(x => x.Name == field);
                    return property == null
                               ? string.Empty
                               : CsvExportFormatter.PropertyToCsvSaveString(property);
            }
        }
    }
}
