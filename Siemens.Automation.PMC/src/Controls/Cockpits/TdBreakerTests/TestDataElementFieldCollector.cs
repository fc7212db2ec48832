/*
 * Collects the selectable field names for a test data device, its non-deleted reports and their
 * non-deleted results, plus fixed and IM0 fields. It also turns a chosen field list into one
 * CSV-formatted string per field for a given tree element. Device, report, result and IM0 field
 * lists are built on first access and then reused for the collector's lifetime, so reports or
 * results added later are not picked up. Field collection and value lookup both go through each
 * element's Details properties. IM0 values instead come from one shared IM0ToLocalizedText
 * instance that GetData refreshes whenever it is given a TestDataDevice.
 */
using System.Collections.Generic;
using System.Linq;
using CultureInfo = System.Threading.Thread;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public class TestDataElementFieldCollector
    {
        private readonly TestDataDevice m_Device;
        private IEnumerable<TestDataProperty> m_DeviceFields;
        private IEnumerable<TestDataProperty> m_ReportFields;
        private IEnumerable<TestDataProperty> m_ResultFields;
        private IEnumerable<TestDataProperty> m_TD500Im0Fields;

        private readonly IM0ToLocalizedText m_Im0ToLocalizedText = new IM0ToLocalizedText("TD_IM0_DATA_", TDDevice.NewItem(), "TD_IM0_DATA");

        private IEnumerable<TestDataProperty> DeviceFields
        {
            get
            {
                // Computed once; every later call returns the stored sequence.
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

                    // Passing the fields gathered so far as existing properties drops names
                    // already seen, so each name is added once across reports: if report 1 offers
                    // A and B and report 2 offers B and C, the list becomes A, B, C.
                    foreach (var report in m_Device.TestDataReports.Where(x => !x.IsDeleted))
                    {
                        // ToList materialises the list before the next report is processed, so the
                        // next call sees a fixed set of existing names.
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

                    foreach (var report in m_Device.TestDataReports.Where(x => !x.IsDeleted))
                    {
                        // Same name deduplication as for reports, applied over the results of all
                        // non-deleted reports in turn.
                        foreach (var result in report.TestDataResults.Where(x => !x.IsDeleted))
                        {
                            m_ResultFields = m_ResultFields.Concat(CollectFieldsFromDetails(result, m_ResultFields)).ToList();
                        }
                    }
                }

                return m_ResultFields;
            }
        }

        /// <summary>
        /// These are the Im0 properties for Td500. As they are needed several times, they are cached here.
        /// </summary>
        private IEnumerable<TestDataProperty> TD500Im0Fields
        {
            get
            {
                if (m_TD500Im0Fields == null)
                {
                    m_TD500Im0Fields = m_Im0ToLocalizedText.GetFields().Select(x => new TestDataProperty(x));
                }

                return m_TD500Im0Fields;
            }
        }



        public TestDataElementFieldCollector(TestDataDevice device)
        {
            m_Device = device;
        }

        public IEnumerable<TestDataProperty> GetTestFixedFields()
        {
            return new List<TestDataProperty>
            {
                new TestDataProperty("TestDataReportName", Resource.TestDataReportNameText),
            };
        }

        public IEnumerable<TestDataProperty> GetResultFixedFields()
        {
            return new List<TestDataProperty>
            {
                new TestDataProperty("TestDataResultTestType", Resource.TestDataResultTestTypeText),
                new TestDataProperty("TestDataResultDate", Resource.TestDataResultDateText),
            };
        }

        /// <summary>
        /// prefix is needed, because we want to get "TD_IM0_DATA/TestLog..." instead of only "TestLog..." inside the column selector
        /// </summary>
        public IEnumerable<TestDataProperty> GetTd500Im0Fields(string prefix = "")
        {
            // StartsWith with the default empty prefix matches every name.
            return TD500Im0Fields.Where(x => x.Name.StartsWith(prefix));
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

        /// <summary>
        /// Returns one string per requested field, in the same order, with an empty string for
        /// fields the element does not have. IM0 field names take precedence over same-named detail
        /// properties.
        /// </summary>
        public IEnumerable<string> GetData(IVirtualTreeListDataForTestDataTree element, IEnumerable<string> fields)
        {
            var data = new List<string>();

            var tdDeviceForIm0Fields = element as TestDataDevice;
            // Only devices carry IM0 data. For reports and results, the IM0 data set by the most
            // recent device call stays in place and is what gets read.
            if (tdDeviceForIm0Fields != null)
            {
                m_Im0ToLocalizedText.SetIm0Data(tdDeviceForIm0Fields.TDIm0);
            }

            // Empty prefix, so this is every IM0 field name.
            var im0Fields = GetTd500Im0Fields().Select(x => x.Name);
            var allProperties = element.Details.GetAllItems<IProperty>();

            foreach (var field in fields)
            {
                if (im0Fields.Contains(field))
                {
                    data.Add(m_Im0ToLocalizedText.GetFieldValue(field, CsvExportFormatter.PropertyToCsvSaveString));
                    continue;
                }

                var value = GetDataFromProperty(element, allProperties, field);
                data.Add(value);
            }

            return data;
        }

        /// <summary>
        /// Returns the element's properties except those that are internal or filtered, those under
        /// an internal or filtered ancestor, and any whose name matches an existing property.
        /// Exclusion works by name, so a property sharing a name with an excluded one is dropped as
        /// well.
        /// </summary>
        private IEnumerable<TestDataProperty> CollectFieldsFromDetails(IVirtualTreeListDataForTestDataTree element, IEnumerable<TestDataProperty> existingProperties = null)
        {
            var filteredProperties = new List<TestDataProperty>();

            if (existingProperties != null)
                filteredProperties.AddRange(existingProperties);

            var allProperties = element.Details.GetAllItems<IProperty>().ToList();

            foreach (var property in allProperties)
            {
                var addProperty = property.Internal || property.Filtered();
                var parent = property.Parent;

                // Walks up the parent chain until an internal or filtered ancestor is found or the
                // top is passed. The loop is skipped when the property itself already qualifies.
                while (parent != null && !addProperty)
                {
                    if (parent.Internal || parent.Filtered())
                    {
                        addProperty = true;
                        break;
                    }

                    parent = parent.Parent;
                }

                if (addProperty)
                {
                    filteredProperties.Add(new TestDataProperty(property));
                }
            }

            // filteredProperties here holds the names to leave out: the existing ones plus the
            // excluded ones gathered above.
            return allProperties.Where(property => filteredProperties.All(filteredProperty => property.Name != filteredProperty.Name)).Select(x => new TestDataProperty(x));
        }

        private string GetDataFromProperty(IVirtualTreeListDataForTestDataTree element, IEnumerable<IProperty> properties, string field)
        {
            // These names match the fixed fields from GetTestFixedFields and GetResultFixedFields.
            // Each yields an empty string when the element is not of the matching type, for
            // example TestDataReportName asked of a result.
            switch (field)
            {
                case "TestDataReportName":
                    var report = element as TestDataReport;
                    return report != null ? report.Name : string.Empty;
                case "TestDataResultTestType":
                    var result = element as TestDataResult;
                    return result != null ? result.TestTypeText : string.Empty;
                case "TestDataResultDate":
                    var date = element as TestDataResult;
                    // CultureInfo is the alias for Thread here, so the date is formatted with
                    // Thread.CurrentThread.CurrentUICulture and its text follows the current
                    // display language.
                    return date != null ? date.Time.ToString(CultureInfo.CurrentThread.CurrentUICulture) : string.Empty;
            }

            // The first property with the exact name is used; no match yields an empty string.
            var property = properties.FirstOrDefault(x => x.Name == field);
            if (property != null)
            {
                return CsvExportFormatter.PropertyToCsvSaveString(property);
            }

            return string.Empty;
        }
    }
}
