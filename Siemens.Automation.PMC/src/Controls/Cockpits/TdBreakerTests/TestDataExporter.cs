/*
 * Exports the non-deleted test-data devices of a TD device to CSV, one file per device, inside a
 * new numbered subfolder of a folder the user picks. Export checks that there is something to
 * export, asks for the folder and creates the subfolder, then runs ExportDevice for each device
 * through a TaskRunnerProgressBar. ExportDevice writes two header rows and then one value row per
 * non-deleted result. GetFields defines the column groups by key, and both the header rows and
 * GetValueRows read from that one dictionary. Export sets m_DirectoryPath and
 * m_UnmappedDeviceCounter, and ExportDevice reads them, so ExportDevice writes nothing until
 * Export has produced an existing directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public class TestDataExporter
    {
        private readonly TestDataRoot m_Root;
        private readonly Project m_Project;
        private TaskRunnerProgressBar<TestDataDevice> m_ExportProgressBar;
        private string m_DirectoryPath;
        /// <summary>
        /// Numbers the fallback file names of devices that are not found in the project. It is
        /// reset at the start of each export and then incremented once for every exported device,
        /// whether or not that device is found.
        /// </summary>
        private int m_UnmappedDeviceCounter;
        /// <summary>
        /// Static, so the last chosen folder is offered again by every exporter in the process. It
        /// becomes empty when the user cancels the dialog.
        /// </summary>
        private static string m_LastSelectedFolder = "";

        /// <summary>
        /// Passed to the CSV exporter factory for every device file.
        /// </summary>
        private string m_Version = "V1.0";

        /// <summary>
        /// Builds a new three-item list on each call, such as "#", "V1.0", "de-DE": a marker, the
        /// format version and the current UI culture name.
        /// </summary>
        protected internal List<string> Format
        {
            get { return new List<string> { "#", m_Version, CultureInfo.CurrentUICulture.Name }; }
        }

        public ICsvExporterFactory CsvExporterFactory { get; protected set; }
        public ICsvExporter CsvExporter { get; protected set; }

        /// <summary>
        /// Only the factory is created here; CsvExporter stays unset until a device is exported.
        /// </summary>
        public TestDataExporter(TDDevice tdDevice, Project project)
        {
            m_Root = tdDevice.TestData;
            m_Project = project;

            CsvExporterFactory = new CsvExporterFactory();
        }

        public void Export(System.Windows.Forms.Control parentControl)
        {
            // With no devices, or only deleted ones, no folder dialog is shown at all.
            if (m_Root.TestDataDevices.Count == 0 || m_Root.TestDataDevices.All(x => x.IsDeleted))
                return;

            // A cancelled dialog yields "", which makes CreateUniqueFolderInDirectory return ""
            // and ends the export at the check below.
            m_LastSelectedFolder = UserSelectsFolder(m_LastSelectedFolder);
            m_DirectoryPath = CreateUniqueFolderInDirectory(m_LastSelectedFolder);
            if (string.IsNullOrEmpty(m_DirectoryPath))
                return;

            var deviceIdentifierSetXml = m_Root.TestDataDevices.Where(x => !x.IsDeleted).ToArray();
            // Restarting at 0 means fallback file names are numbered from 0 in each export folder.
            m_UnmappedDeviceCounter = 0;
            m_ExportProgressBar = new TaskRunnerProgressBar<TestDataDevice>(parentControl, deviceIdentifierSetXml, ExportAsync, Properties.Resource.ExportTestDataDeviceToCsv);
            // Clearing it keeps an exporter left over from an earlier Export call from counting as
            // an export in this one.
            CsvExporter = null;
            try
            {
                // An IOException escaping the task run shows an error and skips the open-folder
                // dialog.
                m_ExportProgressBar.RunTasks();
            }
            catch(IOException)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resource.ErrorMsgDuringTdTestDataExport_CAT_MESSAGE, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            
            // CsvExporter is set by ExportDevice, so the dialog is only offered when at least one
            // device has been exported.
            CsvExporter?.ShowOpenExportDialog();
        }

        /// <summary>
        /// Adapts ExportDevice to the callback shape the task runner expects; the integer argument
        /// is ignored.
        /// </summary>
        private void ExportAsync(TestDataDevice device, int unused)
        {
            ExportDevice(device);
        }

        /// <summary>
        /// Returns the chosen path, or "" for any dialog result other than OK.
        /// </summary>
        private string UserSelectsFolder(string lastSelectedFolder)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (!string.IsNullOrEmpty(lastSelectedFolder))
                dialog.SelectedPath = lastSelectedFolder;

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return "";

            return dialog.SelectedPath;
        }

        /// <summary>
        /// Tries the resource base name with suffixes _0, _1, … and creates the first one that does
        /// not exist yet; for example, if _0 and _1 exist, _2 is created. Returns "" for an empty
        /// input or after showing an error when creation fails.
        /// </summary>
        private string CreateUniqueFolderInDirectory(string directory)
        {
            if (string.IsNullOrEmpty(directory))
                return "";

            string currentDirectoryName;
            var folderCounter = 0;
            do
            {
                currentDirectoryName = $"{Properties.Resource.TdBreakerTestDataExportToCsv_FolderBase}_{folderCounter}";
                folderCounter++;
            } while (Directory.Exists(Path.Combine(directory, currentDirectoryName)));

            var fullDirectoryName = Path.Combine(directory, currentDirectoryName);
            try
            {
                Directory.CreateDirectory(fullDirectoryName);
            }
            catch (System.UnauthorizedAccessException)
            {
                System.Windows.Forms.MessageBox.Show(string.Format(Properties.Resource.ErrorMsgNotEnoughRightsToExportToDirectory_CAT_MESSAGE,directory), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }
            catch (IOException)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resource.ErrorMsgDuringTdTestDataExport_CAT_MESSAGE, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }
            return fullDirectoryName;
        }

        /// <summary>
        /// Uses the project item's name plus ".csv", or the resource base name with the counter
        /// when the device has no project item. Invalid file-name characters become '_'. If the
        /// file already exists, "_1", "_2", … is inserted before ".csv", always starting from the
        /// unsuffixed name; for example, if Q1.csv and Q1_1.csv exist, the result is Q1_2.csv.
        /// </summary>
        protected virtual string GetNextFileNameFullPath(string directory, TestDataDevice device, int unmappedDeviceCounter)
        {
            var devItem = m_Project.Index.Items.Get(ObjectId.FromGuid(device.DeviceId));
            string fileName = devItem != ProjectItemHandle.Empty
                                ? string.Format("{0}.csv", devItem.Name)
                                : string.Format("{0}_{1}.{2}", Properties.Resource.TdBreakerTestDataExportToCsv_FileNameBase, unmappedDeviceCounter, Properties.Resource.FileExtensionCsv);

            fileName = Path.GetInvalidFileNameChars()
                           .Aggregate(fileName, 
                                     (current, invalidFileNameChar) => current.Replace(invalidFileNameChar, '_'));
            
            string filePath = Path.Combine(directory, fileName);
            var counter = 1;
            while (File.Exists(filePath))
            {
                filePath = Path.Combine(directory, fileName.Replace(".csv", "_" + counter + ".csv"));
                counter++;
            }
            return filePath;
        }

        /// <summary>
        /// True only when the path is set and the directory exists.
        /// </summary>
        protected virtual bool CheckDirectory()
        {
            return !(string.IsNullOrEmpty(m_DirectoryPath) || !Directory.Exists(m_DirectoryPath));
        }

        /// <summary>
        /// A fresh exporter is created per device, so each file holds only that device's rows. The
        /// device is skipped if the export directory is missing or the device is deleted.
        /// </summary>
        protected internal void ExportDevice(TestDataDevice device)
        {
            if (!CheckDirectory() || device.IsDeleted)
                return;
            CsvExporter = CsvExporterFactory.Create(null, m_Version);

            var collector = new TestDataElementFieldCollector(device);
            var fieldCollection = GetFields(collector);
            var headerLine = new List<string>();
            // The first header row places each group title above the group's first column and
            // blanks under the rest, so a group of three fields gives title, "", "". A group with
            // no fields adds nothing, because the loop bound is then -1.
            foreach (var fields in fieldCollection.Values)
            {
                if (fields.Item2.Any())
                {
                    headerLine.Add(fields.Item1);                    
                }

                for (int i = 0; i < fields.Item2.Count() - 1; i++)
                {
                    headerLine.Add(string.Empty);
                }
            }
            CsvExporter.AddRow(headerLine);            

            var item = m_Project.Index.Items.Get(ObjectId.FromGuid(device.DeviceId));
            var fieldNameHeadersLine = new List<string>();
            foreach (var field in fieldCollection.Values)
            {
                // The second header row lists every field text, with sub- and superscript tags
                // removed, in the same group order as the first row.
                fieldNameHeadersLine.AddRange(field.Item2.Select(x => Macro.RemoveSubSuperscriptTags(x.Text)));
            }
            // Adds a column label for the breaker name that GetValueRows appends as the last value
            // of each row.
            fieldNameHeadersLine.Add(Properties.Resource.TestDataExportCategory3VAIndentification);
            CsvExporter.AddRow(fieldNameHeadersLine);

            foreach (var row in GetValueRows(device, collector, fieldCollection))
            {
                CsvExporter.AddRow(row);
            }

            // The counter is read and then incremented, so the next fallback name gets the next
            // number.
            CsvExporter.ExportSilent(GetNextFileNameFullPath(m_DirectoryPath, device, m_UnmappedDeviceCounter++));
        }

        /// <summary>
        /// Device-level values (TD500 Im0 and the five project-info groups) are read once and
        /// repeated in every row. Non-deleted reports are taken in ascending OID order. Each report
        /// adds its three report-level groups and expands into one row per non-deleted result, with
        /// results in descending OID order. For example, reports with 3 and 1 results give 4 rows,
        /// and a report with no results gives none. Each anonymous type wraps the previous one,
        /// which is why the final select reaches earlier values through repeated .report.
        /// </summary>
        private IEnumerable<IEnumerable<string>> GetValueRows(TestDataDevice device, TestDataElementFieldCollector collector, Dictionary<string, System.Tuple<string, IEnumerable<TestDataProperty>>> fieldCollection)
        {
            // An empty name is used when the device has no project item.
            string breakerName = m_Project.Index.Items.Get(ObjectId.FromGuid(device.DeviceId))?.Name ?? string.Empty;

            var td500Im0Values = collector.GetData(device, fieldCollection["TD500Im0"].Item2.Select(x=>x.Name));
            var projectInfoValues = collector.GetData(device, fieldCollection["ProjectInfoPlanner"].Item2.Select(x=>x.Name)).Concat(
                                    collector.GetData(device, fieldCollection["ProjectInfoRaiser"].Item2.Select(x => x.Name))).Concat(
                                    collector.GetData(device, fieldCollection["ProjectInfoUser"].Item2.Select(x => x.Name))).Concat(
                                    collector.GetData(device, fieldCollection["ProjectInfoExaminer"].Item2.Select(x => x.Name))).Concat(
                                    collector.GetData(device, fieldCollection["ProjectInfoInspection"].Item2.Select(x => x.Name)));
            
            return device.TestDataReports.Where(x => !x.IsDeleted).OrderBy(x => x.OID)
                .Select(report => new {
                    report,
                    mccbIm0Values = collector.GetData(report, fieldCollection["3VAIm0"].Item2.Select(x => x.Name))
                }).Select(x => new {
                    report = x,
                    testNameValues = collector.GetData(x.report, fieldCollection["TestName"].Item2.Select(y => y.Name))
                }).Select(x => new {
                    report = x,
                    reportRestValues = collector.GetData(x.report.report, fieldCollection["3VAParameter"].Item2.Select(y => y.Name))
                }).SelectMany(x => x.report.report.report.TestDataResults.Where(y => !y.IsDeleted).OrderBy(y => y.OID).Reverse(), (x, result) => new {
                    report = x,
                    result
                }).Select(x => new {
                    report = x,
                    resultValues = collector.GetData(x.result, fieldCollection["Result"].Item2.Select(y => y.Name))
                }).Select(x => (IEnumerable<string>) x.report.report.report.report.mccbIm0Values.Concat(x.report.report.report.testNameValues).Concat(x.resultValues).Concat(td500Im0Values).Concat(projectInfoValues).Concat(x.report.report.reportRestValues).Concat(new []{breakerName}));
        }

        /// <summary>
        /// Maps each group key to its header title and its fields. The keys are read by name in
        /// GetValueRows. The Result group has an empty title and lists the fixed result fields
        /// before the others. 3VAParameter holds all report fields except the identification ones,
        /// using LINQ Except, which also drops duplicates.
        /// </summary>
        protected internal static Dictionary<string, Tuple<string, IEnumerable<TestDataProperty>>> GetFields(TestDataElementFieldCollector elementFieldCollector)
        {
            return 
                new Dictionary<string, Tuple<string, IEnumerable<TestDataProperty>>>
                {
                    { 
                        "3VAIm0", 
                        new Tuple <string, IEnumerable<TestDataProperty>> (
                                Properties.Resource.TestDataExportCategory3VAIndentification, 
                                elementFieldCollector.GetReportFields("IDENT_BREAKER_IM0_DATA_ORIG")) 
                    },
                    { 
                        "TestName", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategoryTest,
                            elementFieldCollector.GetTestFixedFields())
                    },
                    { 
                        "Result", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            "",
                            elementFieldCollector.GetResultFixedFields().Concat(elementFieldCollector.GetResultFields("")))
                    },
                    { 
                        "TD500Im0", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategoryTd500Identification, 
                            elementFieldCollector.GetTd500Im0Fields("")) 
                    },
                    {   "ProjectInfoPlanner", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategoryProjectInfoPlanner, 
                            elementFieldCollector.GetDeviceFields("Planner")) 
                    },
                    { 
                        "ProjectInfoRaiser", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategoryProjectInfoRaiser, 
                            elementFieldCollector.GetDeviceFields("Raiser")) 
                    },
                    { 
                        "ProjectInfoUser", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategoryProjectInfoUser, 
                            elementFieldCollector.GetDeviceFields("User")) 
                    },
                    { 
                        "ProjectInfoExaminer", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategoryProjectInfoExaminer, 
                            elementFieldCollector.GetDeviceFields("Examiner")) 
                    },
                    { 
                        "ProjectInfoInspection", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategoryProjectInfoInspection, 
                            elementFieldCollector.GetDeviceFields("Inspection")) 
                    },
                    { 
                        "3VAParameter", 
                        new Tuple<string, IEnumerable<TestDataProperty>>(
                            Properties.Resource.TestDataExportCategory3VAParameter, 
                            elementFieldCollector.GetReportFields("").Except(elementFieldCollector.GetReportFields("IDENT_BREAKER_IM0_DATA_ORIG"))) 
                    }
                };
        }
    }
}
