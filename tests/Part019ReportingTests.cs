using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;
using Siemens.Automation.PMC.Base.Reporting.DataExportCA;
using Siemens.Automation.PMC.Base.Reporting.DataExportMA;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;
using Siemens.Automation.PMC.Base.Reporting.ReportCA;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part019ReportingTests
    {
        private static readonly DateTime From = new DateTime(2020, 3, 2, 0, 0, 0, DateTimeKind.Local);

        [Fact]
        public void CostCenterExportWritesFixedCostsAndTax()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPControl, "CC", "", dir);
            var cc = new Costcenter("Hall", "");
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, cc, null));
            cc.ValidFrom = new DateTime(2020, 1, 1);
            cc.ValidTo = new DateTime(2021, 1, 1);
            cc.FixedCosts = 365;
            cc.FixedCostsTimeFrame = Costcenter.FixedCostsTimeFrameEnum.oneYear;
            project.CostcenterRootElement.AddTax = true;
            project.CostcenterRootElement.Tax = 10;
            var task = new Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA.DataExportCATask("ca", "");
            task.OutputFormat = Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA.OutputFormatEnum.CSV;
            task.OutputFilePath = Path.Combine(dir, "costs");
            task.TimeFrame.TimeFrameEnum = TimeFrameEnum.UserDefined;
            task.TimeFrame.TimeFrameStart = From;
            task.TimeFrame.TimeFrameEnd = From.AddDays(10);
            task.AddCostcenter(cc);
            new RTDataExportCATask(task, DueTask.CreateManualDueTask(task, From.AddDays(11)), null).Execute();
            factory.CloseProject(project);

            string[] csv = File.ReadAllLines(Path.Combine(dir, "costs.csv"));
            Assert.Equal(new[] { ";Hall;C;;;", ";Tax;C;;;", ";Total cost including tax;C;;;" },
                csv.Skip(1).Select(l => l.Substring(0, l.LastIndexOf(';', l.LastIndexOf(';') - 1) + 1)).ToArray());
            Assert.Equal(new[] { 10.0, 1.0, 11.0 }, csv.Skip(1).Select(l => Math.Round(double.Parse(l.Substring(l.LastIndexOf(';') + 1)), 6)).ToArray());
        }

        private class MemoryArchive : IMeasurementsArchive
        {
            public List<MedianMeasurement> Items = new List<MedianMeasurement>();
            public MedianMeasurement[] GetMeasurements(IList<int> ids, MeasurementTypeEnum type, TimeRange tr, bool includeBorderValues)
            {
                return Items.Where(m => ids.Contains(m.SourceID) && m.Timestamp >= tr.Start && m.Timestamp < tr.End).ToArray();
            }
            public MedianMeasurement[] GetMeasurements(int id, MeasurementTypeEnum type, TimeRange tr, bool includeBorderValues)
            {
                return GetMeasurements(new[] { id }, type, tr, includeBorderValues);
            }
            public bool InsertMedianMeasurement(MedianMeasurement item) { Items.Add(item); return true; }
            public bool UpdateMedianMeasurement(MedianMeasurement item) { return false; }
        }

        private static string ExportMeasurements(OutputFormatEnum format, DateTime end)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPControl, "MP", "", dir);
            var task = new DataExportATask("export", "");
            var archive = new MemoryArchive();
            for (int i = 1; i <= 2; i++)
            {
                var mp = new MeasuringPoint(i == 1 ? "Feed" : "Pump", "");
                project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, mp, null));
                task.AddMeasuringPoint(mp);
                for (int h = 0; h < 3; h++)
                    archive.InsertMedianMeasurement(new MedianMeasurement(mp.ID, From.AddHours(h).ToUniversalTime(), QualityEnum.Valid,
                        10 * i + h, 0, 0, MeasurementTypeEnum.MedianRaster));
            }
            task.OutputFormat = format;
            task.OutputFilePath = Path.Combine(dir, "values");
            task.TimeFrame.TimeFrameEnum = TimeFrameEnum.UserDefined;
            task.TimeFrame.TimeFrameStart = From;
            task.TimeFrame.TimeFrameEnd = end;
            new RTDataExportATask(task, DueTask.CreateManualDueTask(task, From.AddDays(1)), archive, null).Execute();
            factory.CloseProject(project);
            return Path.Combine(dir, format == OutputFormatEnum.CSV ? "values.csv" : "values.xml");
        }

        [Fact]
        public void MeasurementsOfTwoPointsAreExportedAsCsvAndXml()
        {
            string[] csv = File.ReadAllLines(ExportMeasurements(OutputFormatEnum.CSV, From.AddHours(2)));
            Assert.Equal("Timestamp;Name;Value;Quality", csv[0]);
            var us = new CultureInfo("en-US");
            Assert.Equal(new[] { "Feed;10", "Feed;11", "Pump;20", "Pump;21" }.Select((v, k) =>
                From.AddHours(k % 2).ToUniversalTime().ToString(us) + ";" + v + ";good").ToArray(), csv.Skip(1).ToArray());

            XElement root = XElement.Load(ExportMeasurements(OutputFormatEnum.XML, From.AddHours(2)));
            Assert.Equal(2, root.Elements("Row").Count());
            XElement row = root.Elements("Row").First();
            Assert.Equal(new[] { "UniversalTime", "LocalTime", "Feed", "Pump" }, row.Elements().Select(e => (string)e.Attribute("Name")).ToArray());
            Assert.Equal(new[] { "10", "20" }, row.Elements().Skip(2).Select(e => (string)e.Attribute("Value")).ToArray());
        }

        [Fact]
        public void AnEmptyTimeRangeExportsTheCsvHeaderOnly()
        {
            Assert.Equal(new[] { "Timestamp;Name;Value;Quality" }, File.ReadAllLines(ExportMeasurements(OutputFormatEnum.CSV, From)));
        }

        [Fact]
        public void DeviceParameterReportIsExportedThroughTheReportEngine()
        {
            Directory.CreateDirectory("Templates");
            File.WriteAllText(Path.Combine("Templates", "ReportPconfA.rpt"), "");
            string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            var data = new PconfReportAData("Device: PAC", "t", "c", new Bitmap(20, 10), "", "", false, false, DateTime.Now,
                new List<string> { "Category", "Name", "Value" }, "PAC",
                new List<PconfReportAData.ParamValue> { new PconfReportAData.ParamValue("Comm", "IP address", "127.0.0.1") });
            IReportFormatter formatter = FormatterFactory.CreatePconfReportAFormatter(data);
            formatter.DoFormat();
            formatter.Export(ReportExportOptions.CreateOptions(new PconfReportAConfig("PAC", false, output, "P"), DateTime.Now));
            formatter.DisposeReport();
            string text = File.ReadAllText(output);
            Assert.Contains("ReportPconfA.rpt", text);
            Assert.Contains("IP address\t127.0.0.1", text);
        }

        [Fact]
        public void PrintOnlyReportWritesNoPdf()
        {
            Directory.CreateDirectory("Templates");
            File.WriteAllText(Path.Combine("Templates", "ReportPconfA.rpt"), "");
            var data = new PconfReportAData("Device: PAC", "t", "c", new Bitmap(20, 10), "", "", false, false, DateTime.Now,
                new List<string> { "Category", "Name", "Value" }, "PAC", new List<PconfReportAData.ParamValue>());
            IReportFormatter formatter = FormatterFactory.CreatePconfReportAFormatter(data);
            formatter.DoFormat();
            string[] before = Directory.GetFiles(".", "*.pdf");
            formatter.Export(ReportExportOptions.CreatePrintOutputOptions("P"));
            formatter.DisposeReport();
            Assert.Equal(before, Directory.GetFiles(".", "*.pdf"));
        }

        [Fact]
        public void CostReportRowsOfAMediumAreNormalRowsAndCostCentersGroupRows()
        {
            Assert.Equal(0, new ReportCADataRow(RowTypeEnum.Medium, "  Power [kWh]", "1", "1", "2", "2").RowType);
            Assert.Equal(1, new ReportCADataRow(RowTypeEnum.CostCenter, "Hall", "", "", "2", "2").RowType);
        }

        [Fact]
        public void ReportHeaderLogoIsCroppedToTwoToOne()
        {
            var data = new PconfReportAData("r", "t", "c", new Bitmap(300, 200), "", "", false, false, DateTime.Now,
                new List<string>(), "d", new List<PconfReportAData.ParamValue>());
            using (var logo = new Bitmap(new MemoryStream(data.CompanyLogo)))
                Assert.Equal(new Size(300, 150), logo.Size);
        }

        private static string RunPointReport(MPPrintableDataProcessTask task, string template, string[] points, Func<DueTask, IMeasurementsArchive, RuntimeTask> create)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory("Templates");
            File.WriteAllText(Path.Combine("Templates", template), "");
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPControl, "MP", "", dir);
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, task, null));
            var archive = new MemoryArchive();
            foreach (string name in points)
            {
                var mp = new MeasuringPoint(name, "");
                project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, mp, null));
                task.AddMeasuringPoint(mp);
                // Only "Pump" has values in the time frame.
                if (name == "Pump")
                    archive.InsertMedianMeasurement(new MedianMeasurement(mp.ID, From.AddHours(1).ToUniversalTime(), QualityEnum.Valid,
                        20, 0, 0, MeasurementTypeEnum.MedianRaster));
            }
            task.OutputFilePath = Path.Combine(dir, "report.pdf");
            task.TimeFrame.TimeFrameEnum = TimeFrameEnum.UserDefined;
            task.TimeFrame.TimeFrameStart = From;
            task.TimeFrame.TimeFrameEnd = From.AddDays(1);
            create(DueTask.CreateManualDueTask(task, From.AddDays(1)), archive).Execute();
            factory.CloseProject(project);
            return File.ReadAllText(task.OutputFilePath);
        }

        [Fact]
        public void SinglePointReportsAreProducedWhenTheirPointHasNoValues()
        {
            // The overlaid report takes the first point that has values.
            var a = new Siemens.Automation.PMC.Base.DOM.Tasks.ReportA.ReportATask("a", "");
            a.Plot = Siemens.Automation.PMC.Base.DOM.Tasks.ReportA.PlotEnum.Overlaid;
            a.Overlay = Siemens.Automation.PMC.Base.DOM.Tasks.ReportA.OverlayEnum.Daily;
            Assert.Contains("Pump (", RunPointReport(a, "ReportA.rpt", new[] { "Feed", "Pump" },
                (due, archive) => new Siemens.Automation.PMC.Base.Reporting.ReportA.RTReportATask(a, due, archive, null)));

            var b = new Siemens.Automation.PMC.Base.DOM.Tasks.ReportB.ReportBTask("b", "");
            Assert.Contains("Feed [", RunPointReport(b, "ReportB.rpt", new[] { "Feed" },
                (due, archive) => new Siemens.Automation.PMC.Base.Reporting.ReportB.RTReportBTask(b, due, archive, null)));

            var c = new Siemens.Automation.PMC.Base.DOM.Tasks.ReportC.ReportCTask("c", "");
            Assert.Contains("Report: ReportC.rpt", RunPointReport(c, "ReportC.rpt", new[] { "Feed" },
                (due, archive) => new Siemens.Automation.PMC.Base.Reporting.ReportC.RTReportCTask(c, due, archive, null)));
        }

        [Fact]
        public void DemandReportCountsEachMissingSlotOnce()
        {
            var e = new Siemens.Automation.PMC.Base.DOM.Tasks.ReportE.ReportETask("e", "");
            string report = RunPointReport(e, "ReportE.rpt", new[] { "Pump" },
                (due, archive) => new Siemens.Automation.PMC.Base.Reporting.ReportE.RTReportETask(e, due, archive, null));
            // One value in a day of 15-minute slots: the 96 other slots each get one zero.
            Assert.Contains("Report is incomplete: 96 samples is missing", report);
        }

        [Fact]
        public void DemandReportShowsTheStretchAboveTheMeanWhenOnePointHasNoValues()
        {
            var e = new Siemens.Automation.PMC.Base.DOM.Tasks.ReportE.ReportETask("e", "");
            e.MeanCapacity = 10;
            string report = RunPointReport(e, "ReportE.rpt", new[] { "Feed", "Pump" },
                (due, archive) => new Siemens.Automation.PMC.Base.Reporting.ReportE.RTReportETask(e, due, archive, null));
            // "Pump" is at 20 in the 01:00 slot; "Feed" has no values at all.
            Assert.Contains(e.SubChartTitle + " #1", report);
        }

        private class MessageArchive : IMessagesArchive
        {
            public MessageRuntime[] GetMessageRuntimesBySourceId(IList<int> sourcesIds, IDictionary<int, string> sourceNames, TimeRange tr, CultureInfo ci)
            {
                return new[] { new MessageRuntime(1, From.AddHours(1).ToUniversalTime(), QualityEnum.Valid, 7, "Feed; hall 2", "Overload \"L1\"", 0, MessageStateTypeEnum.CameIn, false) };
            }
            public MessageEvent[] GetLastMessageEventsBySourceId(IList<int> sourcesIds) { return new MessageEvent[0]; }
        }

        [Fact]
        public void MessageExportQuotesTextsHoldingTheDelimiterOrQuotes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var task = new Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA.DataExportMATask("messages", "");
            task.OutputFormat = Siemens.Automation.PMC.Base.DOM.Tasks.DataExportMA.OutputFormatEnum.CSV;
            task.OutputFilePath = Path.Combine(dir, "messages");
            task.TimeFrame.TimeFrameEnum = TimeFrameEnum.UserDefined;
            task.TimeFrame.TimeFrameStart = From;
            task.TimeFrame.TimeFrameEnd = From.AddDays(1);
            new RTDataExportMATask(task, DueTask.CreateManualDueTask(task, From.AddDays(1)), new MessageArchive()).Execute();

            string[] csv = File.ReadAllLines(Path.Combine(dir, "messages.csv"));
            Assert.Equal(2, csv.Length);
            Assert.EndsWith(";\"Feed; hall 2\";good;7;1;CameIn;\"Overload \"\"L1\"\"\"", csv[1]);
        }

        [Fact]
        public void FollowUpProgramGetsTheWrittenExportFileAsOneArgument()
        {
            string parent = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string dir = Path.Combine(parent, "cost export");
            Directory.CreateDirectory(dir);
            string script = Path.Combine(parent, "follow.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.txt\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPControl, "CC", "", dir);
            var cc = new Costcenter("Hall", "");
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, cc, null));
            var task = new Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA.DataExportCATask("ca", "");
            task.OutputFormat = Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA.OutputFormatEnum.CSV;
            task.OutputFilePath = Path.Combine(dir, "costs");
            task.ExecPath = script + " %1";
            task.TimeFrame.TimeFrameEnum = TimeFrameEnum.UserDefined;
            task.TimeFrame.TimeFrameStart = From;
            task.TimeFrame.TimeFrameEnd = From.AddDays(10);
            task.AddCostcenter(cc);
            new RTDataExportCATask(task, DueTask.CreateManualDueTask(task, From.AddDays(11)), null).Execute();
            factory.CloseProject(project);

            for (int i = 0; i < 100 && !File.Exists(script + ".txt"); i++)
                System.Threading.Thread.Sleep(50);
            Assert.Equal(Path.Combine(dir, "costs.csv"), File.ReadAllText(script + ".txt").Trim());
        }
    }
}
