/*
 * Collects the breaker test data of a 3WA cockpit into a plain object tree of Root, Device, Report
 * and Test for a report. The constructor looks for the breaker tests display control and, if there
 * is one, runs GetDataFromDevice for its non-deleted test data devices behind a progress bar. For
 * each device, report and result, one shared ItemGrid is loaded with that item's details and
 * expanded. Its node container is then handed to the matching nested class. Without the display
 * control, Data stays a Root with an empty device list.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
using Siemens.Automation.PMC.Properties;
using System.Globalization;
using System;

namespace Siemens.Automation.PMC.Controls.Reports
{
    public class Cockpit3WAReportData
    {
        public Root Data { get; set; }

        /// <summary>
        /// Shared by every device, report and test. Each SetParameterSetItems call replaces what
        /// the grid held, so its container has to be handed on before the next load.
        /// </summary>
        readonly ItemGrid m_ItemGrid;
        readonly Business.Project m_Project;

        public Cockpit3WAReportData(WorkspaceControl workspaceControl)
        {
            Data = new Root();

            m_Project = workspaceControl.Project;
            m_ItemGrid = new ItemGrid();

            var sentron3WaBreakerTestsWorkspaceControl = workspaceControl.CockpitControl.GetChild<Sentron3WABreakerTestsDisplayControl>();
            if (sentron3WaBreakerTestsWorkspaceControl != null)
            {
                // Deleted entries are filtered out here and again for reports and results, so they
                // never appear in the report.
                TestDataDevice[] testDataDevices = sentron3WaBreakerTestsWorkspaceControl.Device.TestData.TestDataDevices.Where(x => !x.IsDeleted).ToArray();
                var progressBar = new TaskRunnerProgressBar<TestDataDevice>(workspaceControl, testDataDevices, GetDataFromDevice, Resource.PreparingReport);
                progressBar.RunTasks();
            }
        }

        void GetDataFromDevice(TestDataDevice testDataDevice, int i)
        {
            // If the stored body is null, the device is listed under the name "---".
            var device = m_Project.Index.Items.Get(Business.ObjectId.FromGuid(testDataDevice.DeviceId)).GetBody<Business.Devices.Device>();

            m_ItemGrid.SetParameterSetItems(((IVirtualTreeListDataForTestDataTree)testDataDevice).Details);
            m_ItemGrid.ExpandNoExpandAll(true);
            var deviceTestData = new Device(m_ItemGrid.ItemNodeContainer)
            {
                Name = device != null ? device.Name : "---",
                OrderNumberEtu = testDataDevice.OrderNumberEtu
            };
            Data.Devices.Add(deviceTestData);

            // Reports, and below them results, are taken highest OID first. Each one is added to
            // the entry built just before it, which gives the device, report and test nesting.
            foreach (var testDataReport in testDataDevice.TestDataReports.Where(x => !x.IsDeleted).OrderByDescending(x => x.OID))
            {
                m_ItemGrid.SetParameterSetItems(((IVirtualTreeListDataForTestDataTree)testDataReport).Details);
                m_ItemGrid.ExpandNoExpandAll(true);
                var report = new Report(m_ItemGrid.ItemNodeContainer)
                {
                    Name = testDataReport.Name
                };
                deviceTestData.Reports.Add(report);

                foreach (var testDataResult in testDataReport.TestDataResults.Where(x => !x.IsDeleted).OrderByDescending(x => x.OID))
                {
                    m_ItemGrid.SetParameterSetItems(((IVirtualTreeListDataForTestDataTree)testDataResult).Details);
                    m_ItemGrid.ExpandNoExpandAll(true);
                    // Result and time become strings here. The time is formatted with the current
                    // UI culture, so the date text follows the user's interface language.
                    var test = new Test(m_ItemGrid.ItemNodeContainer)
                    {
                        Name = testDataResult.TestTypeText,
                        Result = testDataResult.Result.ToString(),
                        Date = testDataResult.Time.ToString(CultureInfo.CurrentUICulture)
                    };
                    report.Tests.Add(test);
                }
            }
        }

        /// <summary>
        /// Devices starts empty so that GetDataFromDevice can add to it. It stays empty when no
        /// breaker tests control is found.
        /// </summary>
        public class Root
        {
            public List<Device> Devices { get; set; }

            public Root()
            {
                Devices = new List<Device>();
            }
        }

        public class Device
        {
            public string Name { get; set; }
            public string OrderNumberEtu { get; set; }
            public List<MasterDataCategory> Parameters { get; set; }
            public List<Report> Reports { get; set; }

            /// <summary>
            /// Builds one category per level-0 line, whose children are the lines that follow it up
            /// to the next level-0 line. For example, lines A(0), a1(1), a2(2), B(0), b1(1) give A
            /// with a1 and a2, and B with b1. Lines before the first level-0 line belong to no
            /// category.
            /// </summary>
            public Device(ItemNodeContainer itemNodeContainer)
            {
                Parameters = new List<MasterDataCategory>();

                var lines = itemNodeContainer.GetPotentialVisibleLines();
                foreach (var categoryLine in lines.Where(l => l.Level == 0))
                {
                    // The category line is located by reference, so two categories with the same
                    // text still each get their own children. Value is the first cell's content
                    // with trailing whitespace removed.
                    var category = new MasterDataCategory
                    {
                        CategoryName = categoryLine.Text,
                        Children = lines
                            .SkipWhile(l => !ReferenceEquals(l, categoryLine))
                            .Skip(1)
                            .TakeWhile(l => l.Level != 0)
                            .Select(line => new MasterDataLine
                            {
                                Level = line.Level,
                                Name = line.Text,
                                Value = line[0].Content.TrimEnd(),
                                HasChildren = line.Children.Any()
                            }).ToList()
                    };
                    Parameters.Add(category);
                }

                Reports = new List<Report>();
            }

            public class MasterDataCategory
            {
                public string CategoryName { get; set; }
                public List<MasterDataLine> Children { get; set; }
            }

            public class MasterDataLine
            {
                public string Name { get; set; }
                public string Value { get; set; }
                public int Level { get; set; }
                public bool HasChildren { get; set; }
            }
        }

        public class Report
        {
            public string Name { get; set; }
            public CockpitPropertiesReportData Parameters { get; set; }
            public List<Test> Tests { get; set; }

            /// <summary>
            /// Receives the container while the shared grid still holds this report's details.
            /// Tests starts empty and is filled by GetDataFromDevice.
            /// </summary>
            public Report(ItemNodeContainer itemNodeContainer)
            {
                Parameters = new CockpitPropertiesReportData(itemNodeContainer);
                Tests = new List<Test>();
            }
        }

        public class Test
        {
            public string Name { get; set; }
            public string Result { get; set; }
            public string Date { get; set; }
            public CockpitPropertiesReportData Parameters { get; set; }

            /// <summary>
            /// Receives the container while the shared grid holds this result's details. Name,
            /// Result and Date are set afterwards by the object initializer.
            /// </summary>
            public Test(ItemNodeContainer itemNodeContainer)
            {
                Parameters = new CockpitPropertiesReportData(itemNodeContainer);
            }
        }
    }
}
