using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Business.LoadProfile;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Controls.Cockpits.ITICCurve;
using Siemens.Automation.PMC.Controls.Cockpits.LoadProfile;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Controls.Cockpits.Value;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Controls.TreeExplorer;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The measured-value and recorded-data views of the meters, opened in the workspace by the Views menu's tag as the
    /// main window opens them, against the device stand-in on 127.0.0.1.
    /// </summary>
    [Collection("009 Runtime")]
    public class Part009RecordedDataViewsTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;
        private Form m_Form;
        private WorkspaceControl m_Workspace;

        public Part009RecordedDataViewsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(app);
        }

        public void Dispose()
        {
            // the form closes on the thread that made it, before the runtime's last values are sent to its cells there
            if (m_Form != null) Siemens.Automation.PMC.Controls.ControlExtensions.Invoke(m_Form, m_Form.Close);
            Runtime.Instance.StartRuntime(false);
            m_Handler.Dispose();
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>The stand-in as a meter of the type: identification, I&amp;M 0 (27 registers at 64522, order number and firmware V3.1), password, clock and time zone registers, and the map's.</summary>
        private void StartDevice(string type, string orderId, string map)
        {
            m_StandIn.Load(new StringReader("unit any\ndevid SIEMENS\ndevid " + type + "\n" + map));
            var im0 = new ushort[27];
            im0[0] = 42;
            byte[] order = Encoding.ASCII.GetBytes(orderId.PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = im0[i];
            foreach (ushort register in new ushort[] { 65298, 65299, 50099, 50100, 50231, 50232, 50235, 50236, 50237, 50238, 797, 798, 799, 800 })
                m_StandIn.HoldingRegisters[register] = 0;
            m_StandIn.Start();
        }

        /// <summary>A device of the type in the project, reached over Ethernet at the stand-in.</summary>
        private Device NewDevice(TypeId typeId)
        {
            var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter", false);
            CommandProcessor.Instance.Do(command);
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.First();
            handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return handle.GetBody<Device>();
        }

        /// <summary>Opens the device's view the Views menu tags with the compare id, as a click on it does: by the cockpit's topic.</summary>
        private T OpenView<T>(Device device, string tag) where T : Control
        {
            if (m_Form == null)
            {
                m_Form = new Form { Width = 900, Height = 600 };
                m_Workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                m_Form.Controls.Add(m_Workspace);
                m_Form.Show();
            }
            Cockpit view = device.GetParameterSet().GetCockpits().Values.Single(x => x.CompareId == tag && x.Name == tag);
            ((INavigationContext)m_Workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = view.Topic });
            Assert.Same(view, m_Workspace.CockpitControl.Cockpit);
            return Descendants(m_Workspace.CockpitControl).OfType<T>().First();
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 1200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>The PAC4200's voltage view, online, shows the three phase voltages read from the stand-in.</summary>
        [Fact]
        public void Pac4200VoltageViewShowsValuesOnline()
        {
            // on the tests' window thread, where the runtime posts the values polled, as the main window's views are on its thread
            WindowThread.Run(() =>
            {
                // V_LN L1N, L2N, L3N: floats in registers 1, 3 and 5 of the set (the stand-in's 0 to 5): 230.5, 231, 229.5 V
                StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 0 17254\nholding 1 32768\nholding 2 17255\nholding 3 0\nholding 4 17253\nholding 5 32768\n" +
                    "holding 6 0\nholding 7 0\nholding 8 0\nholding 9 0\nholding 10 0\nholding 11 0\n");
                Device device = NewDevice(TypeId.PAC4200);
                OpenView<Control>(device, "CockpitVoltage");
                Runtime.Instance.SetSelectedItems(new[] { device });
                Runtime.Instance.StartRuntime(true);

                Cell[] values = Descendants(m_Workspace.CockpitControl).OfType<Cell>().Where(x => x.CellDefinition.CellInfoType == CellInfoType.ChannelValue).ToArray();
                WaitFor(() => values[2].GetText() == "229.5 V");
                Assert.Equal(new[] { "230.5 V", "231.0 V", "229.5 V" }, values.Take(3).Select(x => x.GetText()).ToArray());
            });
        }

        /// <summary>A load profile record as the device keeps it: time (seconds since 1970 and four bytes), its oid, the number of values given (a PAC4200's 96-byte record holds 18: 16 powers and two power factors), then three words (the period length 900 s, 60 and flags 0).</summary>
        private static string LoadProfileRecord(DateTime time, uint oid, float power, int values) => LoadProfileRecord(time, oid, Enumerable.Repeat(power, values).ToArray());

        private static string LoadProfileRecord(DateTime time, uint oid, float[] values)
        {
            var bytes = new List<byte>();
            bytes.AddRange(Enumerable.Reverse(BitConverter.GetBytes((uint)(time - new DateTime(1970, 1, 1)).TotalSeconds)));
            bytes.AddRange(new byte[4]);
            bytes.AddRange(Enumerable.Reverse(BitConverter.GetBytes(oid)));
            foreach (float value in values) bytes.AddRange(Enumerable.Reverse(BitConverter.GetBytes(value)));
            bytes.AddRange(new byte[] { 0, 0, 3, 132, 0, 0, 0, 60, 0, 0, 0, 0 });
            return "event " + BitConverter.ToString(bytes.ToArray()).Replace("-", " ") + "\n";
        }

        /// <summary>A load profile record's local time is its UTC time in the device's time zone (here UTC+05:45), not in the PC's.</summary>
        [Fact]
        public void LoadProfileRecordTimeIsInTheDeviceTimeZone()
        {
            var zone = TimeZoneInfo.CreateCustomTimeZone("Device", new TimeSpan(5, 45, 0), "Device", "Device");
            var record = Siemens.Automation.PMC.Business.LoadProfile.LoadProfile.Create(new byte[96], LoadProfileDataVersion.PAC4200_1_3, zone);
            record.UTCTimeStamp = new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc);
            Assert.Equal(new DateTime(2024, 3, 1, 17, 45, 0), record.TimeStamp);
        }

        /// <summary>The PAC4200's load profile view reads the device's four records (the last oid in its load profile counter, the records by function 100, two to a frame) and charts them one beside the other in time order, each labelled with its time.</summary>
        [Fact]
        public void Pac4200LoadProfileViewReadsAndShowsRecords()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(12);
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 414 0\nholding 415 3\n" + LoadProfileRecord(day, 0, 1500, 18) + LoadProfileRecord(day.AddMinutes(15), 1, 2500, 18) + LoadProfileRecord(day.AddMinutes(30), 2, 1800, 18) + LoadProfileRecord(day.AddMinutes(45), 3, 3200, 18));
            Device device = NewDevice(TypeId.PAC4200);
            var view = OpenView<LoadProfileDisplayControl>(device, "CockpitLoadProfile");

            ((BarButtonItem)typeof(LoadProfileDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var profiles = (LoadProfiles)typeof(LoadProfileDisplayControl).GetField("m_LoadProfiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(new[] { 1500.0, 2500.0, 1800.0, 3200.0 }, profiles.Select(x => (double)x.CumulatedActivePowerImportActivePeriod).ToArray());
            var chart = Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().Single();
            WaitFor(() => XLabels(chart).Length == 4);
            Assert.Equal(profiles.OrderBy(x => x.TimeStamp).Select(x => x.TimeStamp.ToString()), XLabels(chart).Select(x => x.AxisValue));
            Assert.All(XLabels(chart), x => Assert.EndsWith(day.ToLocalTime().ToShortDateString(), x.Text));
        }

        /// <summary>A PAC4200 record of export only (1200 W, between -1500 W and -800 W): the load profile chart stacks its max, value and min segments below zero, the max segment drawn as a bar, not a dash.</summary>
        [Fact]
        public void Pac4200LoadProfileChartShowsExportBars()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(12);
            var export = new float[] { 0, 1200, 0, 0, 1300, 0, 1200, 0, 0, 1300, -800, -1500, 0, 0, 1500, 1000, 0, 0.9f };
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 414 0\nholding 415 0\n" + LoadProfileRecord(day, 0, export));
            var view = OpenView<LoadProfileDisplayControl>(NewDevice(TypeId.PAC4200), "CockpitLoadProfile");

            ((BarButtonItem)typeof(LoadProfileDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var chart = Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().Single();
            WaitFor(() => XLabels(chart).Length == 1);
            Assert.NotEmpty(BarColumns(chart, chart.Series.Single(x => (string)x.Tag == "CumulatedMaxValueActivePowerExport").View.Color));
        }

        /// <summary>A PAC4200 record of apparent power 2000 VA, between 1500 VA and 2600 VA: with the crosshair over each segment of its apparent power bar
        /// (min, value and max, the segment's point as the chart hands it to the view), the label shows the height of the segment's top: 1500, 2000 and 2600 VA.</summary>
        [Fact]
        public void Pac4200LoadProfileCrosshairShowsTheApparentPowerBarTops()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(12);
            var record = new float[] { 1000, 0, 0, 0, 2000, 1000, 0, 0, 0, 2000, 1200, 800, 0, 0, 2600, 1500, 0.5f, 0 };
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 414 0\nholding 415 0\n" + LoadProfileRecord(day, 0, record));
            var view = OpenView<LoadProfileDisplayControl>(NewDevice(TypeId.PAC4200), "CockpitLoadProfile");
            ((BarButtonItem)typeof(LoadProfileDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            var chart = Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().Single();
            WaitFor(() => XLabels(chart).Length == 1);

            var bar = ((BindingSource)chart.DataSource).Cast<object>().Single();
            var draw = (DevExpress.XtraCharts.CustomDrawCrosshairEventHandler)typeof(DevExpress.XtraCharts.ChartControl).GetField("CustomDrawCrosshair", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            Func<string, string> label = segment =>
            {
                var series = chart.Series.Single(x => (string)x.Tag == segment);
                var args = new DevExpress.XtraCharts.CustomDrawCrosshairEventArgs();
                args.CrosshairElements.Add(new DevExpress.XtraCharts.CrosshairElement { Series = series, SeriesPoint = new DevExpress.XtraCharts.SeriesPoint(day, Convert.ToDouble(bar.GetType().GetProperty(segment).GetValue(bar))) { Tag = bar } });
                draw(chart, args);
                return args.CrosshairElements.Single().LabelElement.Text.Substring(series.Name.Length + 2).Split(' ')[0];
            };

            Assert.Equal(new[] { 1500.0, 2000.0, 2600.0 }.Select(x => x.ToString("F2")), new[] { "CumulatedMinValueApparentPower", "CumulatedApparentPower", "CumulatedMaxValueApparentPower" }.Select(label));
        }

        /// <summary>193 load profile records of 10 kWh each, shown with the default limit of 96 bars: at most 96 bars, three records to a bar, each bar
        /// showing 10 kWh (the mean of its records), not the first record's energy shared out over the bar.</summary>
        [Fact]
        public void LoadProfileBarsKeepTheirLimitAndEnergy()
        {
            var profiles = new LoadProfiles(null, LoadProfileSourceType.None, LoadProfileType.LoadProfileEnergy);
            DateTime day = new DateTime(2026, 12, 1, 0, 0, 0, DateTimeKind.Utc);
            for (int i = 0; i < 193; i++)
                typeof(LoadProfiles).GetMethod("AddLoadProfile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(profiles, new object[] { new Siemens.Automation.PMC.Business.LoadProfile.LoadProfile { UTCTimeStamp = day.AddMinutes(15 * i), Oid = (uint)i, ActiveEnergyImport = 10 } });
            var bars = new LoadProfileDisplayDataCollection();
            bars.Load(profiles);

            Assert.Equal(65, bars.Count);
            Assert.All(bars, x => Assert.Equal(10f, x.ActiveEnergyImport));
        }

        /// <summary>The columns of the chart, drawn to a bitmap, that hold more than ten pixels of the colour one above the other: the bars drawn in it.</summary>
        private static int[] BarColumns(DevExpress.XtraCharts.ChartControl chart, Color color)
        {
            using (var bitmap = new Bitmap(chart.Width, chart.Height))
            {
                chart.DrawToBitmap(bitmap, chart.ClientRectangle);
                return Enumerable.Range(0, bitmap.Width).Where(x => Enumerable.Range(0, bitmap.Height).Count(y => bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) > 10).ToArray();
            }
        }

        /// <summary>The X axis labels the chart draws, left to right, as its view's handlers leave them.</summary>
        private static DevExpress.XtraCharts.AxisLabelItem[] XLabels(DevExpress.XtraCharts.ChartControl chart)
        {
            var labels = new List<DevExpress.XtraCharts.AxisLabelItem>();
            DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler drawn = (s, e) => { if (e.Item.Axis is DevExpress.XtraCharts.AxisX) labels.Add(e.Item); };
            chart.CustomDrawAxisLabel += drawn;
            using (var bitmap = new Bitmap(chart.Width, chart.Height)) chart.DrawToBitmap(bitmap, chart.ClientRectangle);
            chart.CustomDrawAxisLabel -= drawn;
            return labels.ToArray();
        }

        /// <summary>Clicks the view's toolbar item and answers the save dialog it shows (the program's own, not the feedback handler's) with the file.</summary>
        private static void SaveAs(Control view, string item, string file)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (dialog == null) return;
                timer.Stop();
                Descendants(dialog).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                Descendants(dialog).OfType<Button>().First(x => x.Text.Replace("&", "") == "Save").PerformClick();
            };
            timer.Start();
            ((BarButtonItem)view.GetType().GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            timer.Dispose();
        }

        /// <summary>The PAC4200's load profile read is saved to a CSV file (Export to CSV) and opened from it again (Load file): the view shows the same records, from the file.</summary>
        [Fact]
        public void Pac4200LoadProfileSavedAndOpenedFromFile()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(12);
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 414 0\nholding 415 1\n" + LoadProfileRecord(day, 0, 1500, 18) + LoadProfileRecord(day.AddMinutes(15), 1, 2500, 18));
            // the serial number in its I&M 0, which the file's first row names with the order number and firmware
            m_StandIn.HoldingRegisters[64532] = 'S' << 8 | 'N';
            Device device = NewDevice(TypeId.PAC4200);
            var view = OpenView<LoadProfileDisplayControl>(device, "CockpitLoadProfile");
            ((BarButtonItem)typeof(LoadProfileDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                SaveAs(view, "barButtonItemExportToCsv", file);
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback(file));
                ((BarButtonItem)typeof(LoadProfileDisplayControl).GetField("barButtonItemLoadFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            }
            finally
            {
                File.Delete(file);
            }

            var profiles = (LoadProfiles)typeof(LoadProfileDisplayControl).GetField("m_LoadProfiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(LoadProfileSourceType.Csv, profiles.Source);
            Assert.Equal(new[] { "0 1500", "1 2500" }, profiles.Select(x => x.Oid + " " + x.CumulatedActivePowerImportActivePeriod).ToArray());
        }

        /// <summary>A PAC2200's load profile view reads its energy records (60 bytes each) the same way.</summary>
        [Fact]
        public void Pac2200LoadProfileViewReads()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(12);
            StartDevice("PAC2200", "7KM2200-2EA30-1EA1", "holding 414 0\nholding 415 1\n" + LoadProfileRecord(day, 0, 1500, 9) + LoadProfileRecord(day.AddMinutes(15), 1, 2500, 9));
            Device device = NewDevice(TypeId.PAC2200);
            var view = OpenView<LoadProfileDisplayControl>(device, "CockpitLoadProfile");

            ((BarButtonItem)typeof(LoadProfileDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var profiles = (LoadProfiles)typeof(LoadProfileDisplayControl).GetField("m_LoadProfiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(new uint[] { 0, 1 }, profiles.Select(x => x.Oid).ToArray());
            Assert.Equal(new[] { 1.5, 2.5 }, profiles.Select(x => (double)x.ActiveEnergyImport).ToArray());
        }

        /// <summary>A 3VA behind a COM100: its load profile view reads the breaker's records through the gateway (the last oid at set registers 551-552, the records by function 100) after the breaker's check.</summary>
        [Fact]
        public void Sentron3VaLoadProfileViewReadsThroughTheGateway()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(12);
            // as in the trip log view's test: the breaker's identification (1101-1106), its ETU's I&M 0 (1001, firmware V4.1) and COM state (531)
            var im0 = new ushort[27];
            byte[] order = Encoding.ASCII.GetBytes("3VA2110-5KQ32-0AA0".PadRight(20) + "SN0001".PadRight(16));
            for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 4;
            im0[21] = 1 << 8;
            m_StandIn.Load(new StringReader("unit any\nholding 530 0\nholding 550 0\nholding 551 1\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\n" +
                string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")) + LoadProfileRecord(day, 0, 1500, 18) + LoadProfileRecord(day.AddMinutes(15), 1, 2500, 18)));
            m_StandIn.Start();
            Device com100 = NewDevice(TypeId.COM100);
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "3VA", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, com100.Handle));
            var view = OpenView<LoadProfileDisplayControl>(((ICreatorCommand)create).Handles.Single().GetBody<Device>(), "CockpitLoadProfile");

            var loadToPc = (BarButtonItem)typeof(LoadProfileDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.True(loadToPc.Enabled);
            loadToPc.PerformClick();

            var profiles = (LoadProfiles)typeof(LoadProfileDisplayControl).GetField("m_LoadProfiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(new uint[] { 0, 1 }, profiles.Select(x => x.Oid).ToArray());
            Assert.Equal(new[] { 1500.0, 2500.0 }, profiles.Select(x => (double)x.CumulatedActivePowerImportActivePeriod).ToArray());
        }

        /// <summary>The PAC4200's daily/monthly energy view reads the day entries and the month sums (function 100, data log 2) and shows them.</summary>
        [Fact]
        public void Pac4200DailyMonthlyEnergyViewShowsCountersRead()
        {
            // today's counters: 12500 kWh on tariff 1 and 3000 kWh on tariff 2 of channel 1
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "daily " + DateTime.Today.ToString("yyyy-MM-dd") + " 12500 3000 1 1 1 1 1 1 1 1\n");
            Device device = NewDevice(TypeId.PAC4200);
            var view = OpenView<DailyMonthlyEnergyCounterDisplayControl>(device, "CockpitDailyMonthlyEnergyCounter");

            ((BarButtonItem)typeof(DailyMonthlyEnergyCounterDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var counters = (DailyMonthlyEnergyCounters)typeof(DailyMonthlyEnergyCounterDisplayControl).GetField("m_DailyMonthlyEnergyCounters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            EnergyCounter today = counters.DailyEnergyCounters.Single(x => x.Timestamp.Date == DateTime.Today);
            EnergyCounter month = counters.MonthlyEnergyCounters.Single(x => x.Timestamp.Date == new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1));
            Assert.Equal(new[] { 12500.0, 3000.0, 12500.0, 3000.0 }, new[] { today.WorkPortionTariff1, today.WorkPortionTariff2, month.WorkPortionTariff1, month.WorkPortionTariff2 });
            Assert.Equal(0, counters.DailyEnergyCounters.Where(x => x != today).Sum(x => x.WorkPortionTariff1));
            // the axes show the days and the months by their text patterns ({A:d}, {A:y}), today's and this month's last
            var charts = Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().ToArray();
            Assert.Equal(new[] { DateTime.Today.ToString("d"), DateTime.Today.ToString("y") }, charts.Select(x => XLabels(x).Last().Text).ToArray());
        }

        /// <summary>A day whose tariff 2 (12500 kWh) exceeds its tariff 1 (3000 kWh): the daily chart draws both bars, tariff 1's left of tariff 2's.</summary>
        [Fact]
        public void Pac4200DailyEnergyTariffBarsStandSideBySide()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "daily " + DateTime.Today.ToString("yyyy-MM-dd") + " 3000 12500 1 1 1 1 1 1 1 1\n");
            var view = OpenView<DailyMonthlyEnergyCounterDisplayControl>(NewDevice(TypeId.PAC4200), "CockpitDailyMonthlyEnergyCounter");

            ((BarButtonItem)typeof(DailyMonthlyEnergyCounterDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var daily = Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().First();
            int[] tariff1 = BarColumns(daily, daily.Series[0].View.Color), tariff2 = BarColumns(daily, daily.Series[1].View.Color);
            Assert.NotEmpty(tariff1);
            Assert.True(tariff1.Max() < tariff2.Min());
        }

        /// <summary>The PAC4200's daily/monthly energy counters read are saved to a CSV file and opened from it again: the charts show the same counters, from the file.</summary>
        [Fact]
        public void Pac4200DailyMonthlyEnergySavedAndOpenedFromFile()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "daily " + DateTime.Today.ToString("yyyy-MM-dd") + " 12500 3000 1 1 1 1 1 1 1 1\n");
            Device device = NewDevice(TypeId.PAC4200);
            var view = OpenView<DailyMonthlyEnergyCounterDisplayControl>(device, "CockpitDailyMonthlyEnergyCounter");
            ((BarButtonItem)typeof(DailyMonthlyEnergyCounterDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                SaveAs(view, "barButtonItemExportToCsv", file);
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback(file));
                ((BarButtonItem)typeof(DailyMonthlyEnergyCounterDisplayControl).GetField("barButtonItemLoadFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            }
            finally
            {
                File.Delete(file);
            }

            var counters = (DailyMonthlyEnergyCounters)typeof(DailyMonthlyEnergyCounterDisplayControl).GetField("m_DailyMonthlyEnergyCounters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(12500.0, counters.DailyEnergyCounters.Single(x => x.Timestamp.Date == DateTime.Today).WorkPortionTariff1);
            Assert.Equal(3000.0, counters.MonthlyEnergyCounters.Single(x => x.Timestamp.Date == new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1)).WorkPortionTariff2);
            Assert.Equal("Daily energy from the file " + file, Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().First().Titles[0].Text);
        }

        /// <summary>An event memory record as the PAC4200 keeps a voltage event: oid, time, event type (38 dip, 39 swell, 40 interruption), duration in s, residual voltage, phases, nominal voltage.</summary>
        private static string VoltageEvent(uint oid, DateTime time, ushort type, float seconds, float volts)
        {
            var bytes = new List<byte>();
            bytes.AddRange(Enumerable.Reverse(BitConverter.GetBytes(oid)));
            bytes.AddRange(Enumerable.Reverse(BitConverter.GetBytes((uint)(time - new DateTime(1970, 1, 1)).TotalSeconds)));
            bytes.AddRange(new byte[] { (byte)(type >> 8), (byte)type, 0, 0, 0, 0, 0, 0 });
            foreach (float value in new[] { seconds, volts, BitConverter.ToSingle(BitConverter.GetBytes(1u), 0), 230f })
                bytes.AddRange(Enumerable.Reverse(BitConverter.GetBytes(value)));
            return "event " + BitConverter.ToString(bytes.ToArray()).Replace("-", " ") + "\n";
        }

        /// <summary>The PAC4200's ITIC curve view reads the dip, swell and interruption events of its event memory and the three counters, and shows the counts.</summary>
        [Fact]
        public void Pac4200IticCurveViewReadsTheVoltageEvents()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(8);
            // event counter (last oid) 2 at register 413, dip, swell and interrupt counters 4, 2, 1 at 417, 419, 421
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 412 0\nholding 413 2\nholding 416 0\nholding 417 4\nholding 418 0\nholding 419 2\nholding 420 0\nholding 421 1\n"
                + VoltageEvent(0, day, 38, 0.1f, 161f) + VoltageEvent(1, day.AddHours(1), 39, 0.02f, 276f) + VoltageEvent(2, day.AddHours(2), 40, 2f, 0f));
            Device device = NewDevice(TypeId.PAC4200);
            var view = OpenView<ITICCurveDisplayControl>(device, "CockpitITICCurve");

            ((BarButtonItem)typeof(ITICCurveDisplayControl).GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var events = (List<m_PqData>)typeof(ITICCurveDisplayControl).GetField("m_pqDataList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(new[] { "38 100 70", "39 20 120", "40 2000 0" }, events.Select(x => x.m_eventID + " " + Math.Round(x.m_duration) + " " + Math.Round(x.m_voltage)).ToArray());
            Assert.Equal(new[] { "Dips: 4", "Swells: 2", "Interruptions: 1" }, new[] { "SagLabel", "SwellLabel", "InterruptionLabel" }
                .Select(x => ((Control)typeof(ITICCurveDisplayControl).GetField(x, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).Text).ToArray());
            // the phase check boxes show the phases' names
            Assert.Equal(new[] { "L1N", "L12", "Combination" }, new[] { "checkEditL1N", "checkEditL12", "checkEditCombination" }
                .Select(x => Descendants((Control)typeof(ITICCurveDisplayControl).GetField(x, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).OfType<CheckBox>().Single().Text).ToArray());
            // the events are charted at their duration (ms) and voltage (%), on their phase's (L1N's) series
            Assert.Equal(new[] { "100 70", "20 120", "2000 0" }, Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().Single().Series[2].Points.Select(x => x.Argument + " " + Math.Round(x.Values[0])).ToArray());
        }

        /// <summary>The PAC4200's message log view reads its event memory (Load to PC) and lists the events, each typed by its event's warning level in the set.</summary>
        [Fact]
        public void Pac4200MessageLogViewListsTheEvents()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(8);
            // event 22 (settings changed) from interface 0 names the interface through the device's boilerplate macros
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 412 0\nholding 413 3\n"
                + VoltageEvent(0, day, 38, 0.1f, 161f) + VoltageEvent(1, day.AddHours(1), 39, 0.02f, 276f) + VoltageEvent(2, day.AddHours(2), 40, 2f, 0f) + VoltageEvent(3, day.AddHours(3), 22, 0f, 0f));
            Device device = NewDevice(TypeId.PAC4200);
            var view = OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog");

            ((BarButtonItem)typeof(MessageLogDisplayControl).GetField("barButtonItemUpload", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var rows = ((System.Collections.IEnumerable)Descendants(view).OfType<DevExpress.XtraGrid.GridControl>().First().DataSource).Cast<IMessageLogEntry>();
            Assert.Equal(new[] { 22, 38, 39, 40 }, rows.Select(x => (int)x.EventID).OrderBy(x => x).ToArray());
            Assert.Contains(Rows(view), x => x.EndsWith("| Settings changed (PMD)"));
        }

        /// <summary>The PAC4200's message log, its power quality filter on and only dips ticked in its drop-down list of event kinds, shows only the dips.</summary>
        [Fact]
        public void Pac4200MessageLogShowsOnlyTheEventKindsTicked()
        {
            DateTime day = DateTime.Today.ToUniversalTime().AddHours(8);
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 412 0\nholding 413 4\n"
                + VoltageEvent(0, day.AddDays(-2), 38, 0.1f, 161f) + VoltageEvent(1, day.AddDays(-2).AddHours(1), 39, 0.02f, 276f) + VoltageEvent(2, day.AddDays(-1), 38, 0.2f, 150f)
                + VoltageEvent(3, day.AddDays(-1).AddHours(2), 40, 2f, 0f) + VoltageEvent(4, day, 22, 0f, 0f));
            Device device = NewDevice(TypeId.PAC4200);
            var view = OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog");
            ((BarButtonItem)typeof(MessageLogDisplayControl).GetField("barButtonItemUpload", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            // the bar's Power quality events button turns the filter on, its arrow drops down the event kinds, dips are ticked
            var caption = ((BarItem)typeof(MessageLogDisplayControl).GetField("barButtonItemPowerQualityvents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).Caption;
            var button = Descendants(view).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripSplitButton>()).Single(x => x.Text == caption);
            button.PerformButtonClick();
            button.ShowDropDown();
            var kinds = (CheckedListBox)typeof(MessageLogDisplayControl).GetField("checkedListBoxControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.True(kinds.Visible && kinds.Enabled);
            kinds.SetItemChecked(0, true);
            WaitFor(() => ((System.Collections.IEnumerable)Descendants(view).OfType<DevExpress.XtraGrid.GridControl>().First().DataSource).Cast<object>().Count() == 2);

            var rows = ((System.Collections.IEnumerable)Descendants(view).OfType<DevExpress.XtraGrid.GridControl>().First().DataSource).Cast<IMessageLogEntry>();
            Assert.Equal(new[] { 38, 38 }, rows.Select(x => (int)x.EventID).ToArray());
        }

        /// <summary>
        /// The PAC4200's message log with 5 records over 3 days, the time range applied: Start of data's one-day range shows that
        /// day's record only, Now moves the range to today (today's records), and the Month view widens it to today's month.
        /// </summary>
        [Fact]
        public void Pac4200MessageLogTimeRangeShowsItsRecords()
        {
            DateTime today = DateTime.Today.ToUniversalTime().AddHours(8);
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 412 0\nholding 413 4\n" + VoltageEvent(0, today.AddDays(-2), 38, 0.1f, 161f)
                + VoltageEvent(1, today.AddDays(-1), 39, 0.02f, 276f) + VoltageEvent(2, today.AddDays(-1).AddHours(2), 40, 2f, 0f)
                + VoltageEvent(3, today, 38, 0.1f, 161f) + VoltageEvent(4, today.AddHours(1), 22, 0f, 0f));
            var view = OpenView<MessageLogDisplayControl>(NewDevice(TypeId.PAC4200), "CockpitMessageLog");
            Func<string, object> field = name => typeof(MessageLogDisplayControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Func<string> shown = () => string.Join(" ", Rows(view).Select(x => x.Split('|')[0].Trim()));
            var range = (DevExpress.XtraEditors.RangeControl)field("rangeControl");
            Assert.Equal(5, LoadMessages(view).Length);

            ((BarItem)field("barCheckItemApplyCalendarFilter")).PerformClick();
            ((BarItem)field("barButtonItemBegin")).PerformClick();
            Assert.Equal("0", shown());
            ((BarItem)field("barButtonItemNow")).PerformClick();
            Assert.Equal(new object[] { DateTime.Today, DateTime.Today.AddDays(1) }, new[] { range.SelectedRange.Minimum, range.SelectedRange.Maximum });
            Assert.Equal("3 4", shown());
            Descendants(view).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripComboBox>()).Single(x => x.Items.Cast<object>().Any(i => i.ToString() == "Month")).SelectedIndex = 1;
            var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Assert.Equal(new object[] { month, month.AddMonths(1) }, new[] { range.SelectedRange.Minimum, range.SelectedRange.Maximum });
            Assert.Equal(Enumerable.Range(0, 5).Where(i => (i == 0 ? today.AddDays(-2) : i < 3 ? today.AddDays(-1) : today).ToLocalTime() >= month).Count(), Rows(view).Length);

            // a click on yesterday in the month calendar shows yesterday's records
            var calendar = (MonthCalendar)field("dateNavigator");
            calendar.SetDate(DateTime.Today.AddDays(-1));
            Point cell = Enumerable.Range(0, calendar.Width * calendar.Height).Select(i => new Point(i % calendar.Width, i / calendar.Width))
                .First(p => calendar.HitTest(p).HitArea == MonthCalendar.HitArea.Date && calendar.HitTest(p).Time == DateTime.Today.AddDays(-1));
            foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(calendar, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X, cell.Y, 0) });
            Assert.Equal("1 2", shown());
        }

        /// <summary>
        /// A 3WL10's measure history view reads the breaker's history (Load to PC; input registers, each entry 37 on from set register 1001,
        /// an entry whose validity marker is 0 skipped) after the breaker's check (its name, ETU, poles, rating and modules) and lists the
        /// entries newest first, numbered down from the count read.
        /// </summary>
        [Fact]
        public void Sentron3WL10MeasureHistoryViewReadsTheEntries()
        {
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            // the breaker is read by a serial master over Modbus TCP, with the serial timeout the main window sets from its settings
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            var map = new StringBuilder("unit any\n");
            var registers = new Dictionary<int, int>();
            byte[] name = Encoding.ASCII.GetBytes("3WL1006-2AA1".PadRight(20, (char)0));
            for (int i = 0; i < 10; i++) registers[2001 + i] = name[2 * i] << 8 | name[2 * i + 1];
            for (int i = 2011; i <= 2045; i++) registers[i] = 0;
            registers[2019] = 141;
            registers[2021] = 3;
            registers[2022] = 400;
            for (int i = 1001; i < 1001 + 25 * 37; i++) registers[i] = 0;
            long time = new DateTimeOffset(2026, 12, 1, 10, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();
            // two entries (validity marker, type, length 300 s, time (low register first), current min/max with phases, voltage max, active power max)
            foreach (int entry in new[] { 0, 1 })
            {
                int at = 1001 + 37 * entry;
                long ts = time - 300 * entry;
                registers[at] = 1; registers[at + 1] = 1; registers[at + 2] = 300; registers[at + 3] = (int)(ts & 0xFFFF); registers[at + 4] = (int)(ts >> 16);
                registers[at + 6] = 1; registers[at + 8] = 120 + entry; registers[at + 9] = 2; registers[at + 11] = 250 + entry;
                registers[at + 17] = 400;
                registers[at + 21] = 9000;
            }
            foreach (var register in registers) map.Append($"input {register.Key - 1} {register.Value}\n");
            m_StandIn.Load(new StringReader(map.ToString()));
            m_StandIn.Start();
            Device device = NewDevice(TypeId.Sentron3WL10);
            // the breaker's PC interface, device interface and port as the user sets them in its communication view
            typeof(CommunicationParameters).GetProperty("PCInterface", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            var view = OpenView<Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory.MeasureHistoryDisplayControl>(device, "CockpitMeasureHistory");

            try { ((BarButtonItem)view.GetType().GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick(); }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }

            var history = (Siemens.Automation.PMC.Business.MeasureHistory.IMeasureHistoryRepository)view.GetType().GetField("m_MeasureHistoryRepository", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(new[] { "2 2026-12-01 10:00 120 250 400 9000", "1 2026-12-01 09:55 121 251 400 9000" },
                history.Entries.Select(x => $"{x.ItemNumber} {x.Period.Timestamp.ToUniversalTime():yyyy-MM-dd HH:mm} {x.Current.MinValue} {x.Current.MaxValue} {x.Voltage.MaxValue} {x.Power.MaxActivePower}").ToArray());
            // the view shows them: the entries' grid lies in the view with their numbers, the tree the first entry's values by their texts
            var grid = Descendants(view).OfType<DevExpress.XtraGrid.GridControl>().Single();
            Rectangle shown = grid.ClientRectangle;
            for (Control control = grid; control != view; control = control.Parent) { shown.Offset(control.Location); shown.Intersect(control.Parent.ClientRectangle); }
            Assert.True(shown.Width > 50 && shown.Height > 50, shown.ToString());
            var rows = (DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView;
            Assert.Equal(new[] { "2", "1" }, Enumerable.Range(0, rows.RowCount).Select(x => rows.GetRowCellDisplayText(x, rows.VisibleColumns[0])).ToArray());
            var tree = Descendants(view).OfType<DevExpress.XtraTreeList.TreeList>().Single();
            Assert.Contains("Max. current", tree.GetAllNodes().Select(x => Convert.ToString(x.GetValue(tree.Columns.First(c => c.Visible)))));
            // the values stand under their groups
            Assert.Equal(4, tree.FindNodeByFieldValue("Text", "Current").Nodes.Count);
            // its visible columns: the value's name and the entry's value
            Assert.Equal(new[] { "Max. current", "250.0 A" }, tree.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => Convert.ToString(tree.FindNodeByFieldValue("Text", "Max. current").GetValue(c))).ToArray());
            // ticked, a value is charted over the entries
            typeof(DevExpress.XtraTreeList.TreeList).GetMethod("CheckByUser", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { tree.FindNodeByFieldValue("Text", "Max. current"), CheckState.Checked });
            var chart = ((Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory.MeasureHistoryDisplayControl)view).MeasuredValuesChart;
            Assert.Equal(new[] { 250.0, 251.0 }, chart.Series.Cast<DevExpress.XtraCharts.Series>().Where(x => x.Points.Count > 0).SelectMany(x => x.Points.Cast<DevExpress.XtraCharts.SeriesPoint>()).Select(x => x.Values[0]).ToArray());
        }

        /// <summary>
        /// A 3WL10 (ETU650 with an RS485 module, bit 1 of its accessory status) below a universal Modbus gateway: its measure history is
        /// read through the gateway's IP and gateway port, each register 4000 up, and the breaker check keeps it below the gateway.
        /// </summary>
        [Fact]
        public void Sentron3WL10MeasureHistoryThroughItsGateway()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            var registers = new Dictionary<int, int>();
            byte[] name = Encoding.ASCII.GetBytes("3WL1006-2AE1".PadRight(20, (char)0));
            for (int i = 0; i < 10; i++) registers[2001 + i] = name[2 * i] << 8 | name[2 * i + 1];
            for (int i = 2011; i <= 2045; i++) registers[i] = 0;
            registers[2019] = 142; registers[2020] = 1; registers[2021] = 3; registers[2022] = 400; registers[2031] = 2;
            for (int i = 1001; i < 1001 + 25 * 37; i++) registers[i] = 0;
            long time = new DateTimeOffset(2026, 12, 1, 10, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();
            registers[1001] = 1; registers[1002] = 1; registers[1003] = 300; registers[1004] = (int)(time & 0xFFFF); registers[1005] = (int)(time >> 16);
            var map = new StringBuilder("unit any\n");
            foreach (var register in registers) map.Append($"input {register.Key + 3999} {register.Value}\n");
            m_StandIn.Load(new StringReader(map.ToString()));
            m_StandIn.Start();
            Device gateway = NewDevice(TypeId.UMG);
            gateway.Handle.Communication.Tcp.GatewayPort = (ushort)m_StandIn.Port;
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WL10, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "W1", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, gateway.Handle));
            var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
            device.ParameterSetProperties.Get<IProperty>("MLFB").SetValue("3WL1006-2AE1");
            var view = OpenView<Siemens.Automation.PMC.Controls.Cockpits.MeasureHistory.MeasureHistoryDisplayControl>(device, "CockpitMeasureHistory");

            try { ((BarButtonItem)view.GetType().GetField("barButtonItemLoadToPc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick(); }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }

            var history = (Siemens.Automation.PMC.Business.MeasureHistory.IMeasureHistoryRepository)view.GetType().GetField("m_MeasureHistoryRepository", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.Equal(new[] { "1 2026-12-01 10:00" }, history.Entries.Select(x => $"{x.ItemNumber} {x.Period.Timestamp.ToUniversalTime():yyyy-MM-dd HH:mm}").ToArray());
            Assert.Same(gateway.Handle, device.Handle.GetGatewayParent());
        }

        /// <summary>
        /// A 3WL10's message log view (Load to PC; input registers, after the breaker check) reads its event log (4 registers an
        /// event on from set register 3001: type, time) and trip log (17 registers a trip on from 4001: number, type, time, ...), each
        /// up to a zero type or number, and lists both.
        /// </summary>
        [Fact]
        public void Sentron3WL10MessageLogViewListsItsEvents()
        {
            // the user answers the differences question Yes
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            var registers = new Dictionary<int, int>();
            byte[] name = Encoding.ASCII.GetBytes("3WL1006-2AA1".PadRight(20, (char)0));
            for (int i = 0; i < 10; i++) registers[2001 + i] = name[2 * i] << 8 | name[2 * i + 1];
            for (int i = 2011; i <= 2045; i++) registers[i] = 0;
            registers[2019] = 141;
            registers[2021] = 3;
            registers[2022] = 400;
            for (int i = 3001; i < 3013; i++) registers[i] = 0;
            for (int i = 4001; i < 4035; i++) registers[i] = 0;
            long time = new DateTimeOffset(2026, 12, 1, 10, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();
            // events 1 (closed, off) and 10033 (parameter changed, on), newest first; one trip of type 1 (L) in between
            registers[3001] = 1; registers[3002] = (int)(time >> 16); registers[3003] = (int)(time & 0xFFFF);
            registers[3005] = 10033; registers[3006] = (int)((time - 600) >> 16); registers[3007] = (int)((time - 600) & 0xFFFF);
            registers[4001] = 1; registers[4002] = 1; registers[4003] = (int)((time - 300) >> 16); registers[4004] = (int)((time - 300) & 0xFFFF);
            var map = new StringBuilder("unit any\n");
            foreach (var register in registers) map.Append($"input {register.Key - 1} {register.Value}\n");
            m_StandIn.Load(new StringReader(map.ToString()));
            m_StandIn.Start();
            Device device = NewDevice(TypeId.Sentron3WL10);
            typeof(CommunicationParameters).GetProperty("PCInterface", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            var view = OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog");

            string[] rows;
            try { rows = LoadMessages(view); }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }

            Assert.Equal(new[] { "Alarm | 12/01/2026 09:55:00 | Overload (L)", "Information | 12/01/2026 09:50:00 | Parameter changed",
                "Information | 12/01/2026 10:00:00 | Circuit breaker closed (off)" }, rows.Select(x => x.Substring(x.IndexOf(" | ") + 3)).OrderBy(x => x).ToArray());
        }

        /// <summary>A 3WL10 event number its message log has no text for is listed by its number.</summary>
        [Fact]
        public void Sentron3WL10UnknownEventIsListedByItsNumber()
        {
            Assert.Contains("4711", Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Sentron3WL10EventInst.GetEventText(4711));
        }

        /// <summary>
        /// The PAC5100's message log view reads its ten dip, swell and interruption slots (Load to PC) and lists the events whose
        /// start time is valid, with voltage, duration and the phases they hit.
        /// </summary>
        [Fact]
        public void Pac5100MessageLogViewListsTheVoltageEvents()
        {
            // a slot: start time (seconds since 1970, milliseconds), flags (bit 0 start time invalid, bits 1-6 phases L1..L3-L1), voltage and duration as floats
            var slots = new Dictionary<int, ushort[]>();
            foreach (int first in new[] { 999, 1099, 1199 })
                for (int slot = first; slot < first + 80; slot += 8) slots[slot] = new ushort[] { 0, 0, 0, 1, 0, 0, 0, 0 };
            Func<DateTime, ushort, float, float, ushort[]> event5100 = (time, flags, volts, seconds) =>
            {
                uint epoch = (uint)(time - new DateTime(1970, 1, 1)).TotalSeconds, v = BitConverter.ToUInt32(BitConverter.GetBytes(volts), 0), s = BitConverter.ToUInt32(BitConverter.GetBytes(seconds), 0);
                return new[] { (ushort)(epoch >> 16), (ushort)epoch, (ushort)0, flags, (ushort)(v >> 16), (ushort)v, (ushort)(s >> 16), (ushort)s };
            };
            slots[999] = event5100(new DateTime(2026, 1, 5, 8, 0, 0), 1 << 1, 161f, 0.1f);
            slots[1099] = event5100(new DateTime(2026, 1, 5, 9, 0, 0), 1 << 2 | 1 << 3, 276f, 0.02f);
            // type, order number, firmware and serial number as text at set registers 1320, 1330, 1340 and 1350; time zone 0, no daylight saving
            foreach (var text in new[] { Tuple.Create(1319, "SENTRON PAC", 6), Tuple.Create(1329, "7KM5412-6BA00-1EA2", 10), Tuple.Create(1339, "V3.1", 4), Tuple.Create(1349, "12345678", 8) })
                slots[text.Item1] = Enumerable.Range(0, text.Item3).Select(i => (ushort)((text.Item2.PadRight(2 * text.Item3, '\0')[2 * i] << 8) | text.Item2.PadRight(2 * text.Item3, '\0')[2 * i + 1])).ToArray();
            var map = new StringBuilder("holding 1299 0\nholding 1300 0\nholding 1310 0\n");
            foreach (var slot in slots)
                for (int i = 0; i < slot.Value.Length; i++) map.Append("holding " + (slot.Key + i) + " " + slot.Value[i] + "\n");
            StartDevice("PAC5100", "7KM5412-6BA00-1EA2", map.ToString());
            Device device = NewDevice(TypeId.PAC5100);
            var view = OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog");

            ((BarButtonItem)typeof(MessageLogDisplayControl).GetField("barButtonItemUpload", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();

            var rows = ((System.Collections.IEnumerable)Descendants(view).OfType<DevExpress.XtraGrid.GridControl>().First().DataSource).Cast<Siemens.Automation.PMC.Business.Devices.PAC5100.PAC5100Message>();
            Assert.Equal(new[] { "Voltage dip 1 161.00 V 00:00:00.100 L1", "Voltage swell 1 276.00 V 00:00:00.020 L2, L3" },
                rows.OrderBy(x => x.Timestamp).Select(x => x.Text + " " + x.Voltage() + " " + x.TimeDuration() + " " + string.Join(", ", x.InfluencedPhases)).ToArray());
        }

        /// <summary>
        /// A PAC5100 event lasting just under a minute (59.9996 s) is shown rounded to the millisecond, carried into the minute.
        /// </summary>
        [Fact]
        public void Pac5100EventDurationIsCarriedIntoTheMinute()
        {
            uint s = BitConverter.ToUInt32(BitConverter.GetBytes(59.9996f), 0);
            var method = typeof(Siemens.Automation.PMC.Business.Devices.PAC5100.Action.ReadMessageLog).GetMethod("GetTimeDuration", BindingFlags.NonPublic | BindingFlags.Static);

            Assert.Equal("00:01:00.000", method.Invoke(null, new object[] { new ushort[] { 0, 0, 0, 0, 0, 0, (ushort)(s >> 16), (ushort)s } }));
        }

        /// <summary>
        /// A 3WL10's trip of type 1 (L), read into the set's last-trip items and made a message as its message log read makes it: its row,
        /// expanded in the view, shows the trip's number, currents and parameters, the second the thermal memory (bit 8 of parameter 2).
        /// </summary>
        [Fact]
        public void Sentron3WL10TripDetailsShowTheThermalMemory()
        {
            Device device = NewDevice(TypeId.Sentron3WL10);
            Func<string, IDeviceProperty> item = x => device.ParameterSetProperties.Get<IDeviceProperty>("LastTrip" + x);
            item("Number").SetValueRaw(1);
            item("Parameter2").SetValueRaw(0x0100);

            IMessageLogEntry trip = Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Sentron3WL10EventFactory.CreateTripMessage(DateTime.UtcNow, 1,
                item("Number"), item("L1"), item("L2"), item("L3"), item("Ne"), item("ContactWear"), item("Parameter1"), item("Parameter2"), item("Parameter3"), device);

            Assert.Contains(trip.Details.Cast<Siemens.Automation.PMC.Controls.PropertyGridProperty>(), x => x.DisplayName == "Thermal memory" && Convert.ToString(x.GetValue(x)) == "Enabled");
        }

        /// <summary>
        /// 3WL10 trips are named by their type as the trip details number it (5 directional forward, 7 I); a directional trip's details show
        /// its time (parameter 2, in ms).
        /// </summary>
        [Fact]
        public void Sentron3WL10TripsAreNamedByTheirType()
        {
            Device device = NewDevice(TypeId.Sentron3WL10);
            Func<string, IDeviceProperty> item = x => device.ParameterSetProperties.Get<IDeviceProperty>("LastTrip" + x);
            item("Parameter2").SetValueRaw(250);
            Func<int, IMessageLogEntry> trip = type => Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Sentron3WL10EventFactory.CreateTripMessage(DateTime.UtcNow, type,
                item("Number"), item("L1"), item("L2"), item("L3"), item("Ne"), item("ContactWear"), item("Parameter1"), item("Parameter2"), item("Parameter3"), device);

            Assert.Equal(new[] { "Directional forward (D)", "Instantaneous short circuit (I)" }, new[] { trip(5).Text, trip(7).Text });
            Assert.Contains(trip(5).Details.Cast<Siemens.Automation.PMC.Controls.PropertyGridProperty>(), x => x.DisplayName == "td forward" && Convert.ToString(x.GetValue(x)) == "0.25");
        }

        /// <summary>Clicks the message log view's Load to PC and returns the grid's rows as shown: OID, type, time and text.</summary>
        private static string[] LoadMessages(MessageLogDisplayControl view)
        {
            ((BarButtonItem)typeof(MessageLogDisplayControl).GetField("barButtonItemUpload", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            return Rows(view);
        }

        /// <summary>The message log view's rows as shown: OID, type, time and text.</summary>
        private static string[] Rows(MessageLogDisplayControl view)
        {
            var grid = (DevExpress.XtraGrid.Views.Grid.GridView)Descendants(view).OfType<DevExpress.XtraGrid.GridControl>().First().MainView;
            return Enumerable.Range(0, grid.RowCount).Select(row => string.Join(" | ", new[] { "OID", "Type", "DateTime", "Text" }.Select(x => grid.GetRowCellDisplayText(row, x)))).OrderBy(x => x).ToArray();
        }

        /// <summary>
        /// The COM800's message log view (Load to PC) checks the device (not in update mode) and reads its event log up to the last
        /// event oid; each row shows its OID, type, time and text.
        /// </summary>
        [Fact]
        public void Com800MessageLogViewListsItsEvents()
        {
            // global state 511 (no update mode), last event oid 521-522; two "communication established" events (oid, reference,
            // time, flags, context, event id 199, source, escort length)
            StartDevice("COM800", "3VW9011-0AB80", "holding 510 0\nholding 520 0\nholding 521 2\n" +
                "event 00 00 00 05 00 00 00 00 69 2A 40 00 00 00 00 00 00 00 00 00 00 C7 01 00\n" +
                "event 00 00 00 06 00 00 00 00 69 2A 41 00 00 00 00 00 00 00 00 00 00 C7 01 00\n");
            // firmware V3.1 (the project's) in its I&M 0
            m_StandIn.HoldingRegisters[64541] = 'V' << 8 | 3;
            m_StandIn.HoldingRegisters[64542] = 1 << 8;
            // slot 1 empty: its module's I&M 0 (set registers 1601-1627) reads zeros
            for (ushort register = 1600; register < 1627; register++) m_StandIn.HoldingRegisters[register] = 0;
            Device device = NewDevice(TypeId.COM800);
            var rows = LoadMessages(OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog"));

            Assert.Equal(new[] { "5 | Information | ", "6 | Information | " }, rows.Select(x => x.Substring(0, x.IndexOf('|', x.IndexOf('|') + 1) + 2)).ToArray());
            Assert.All(rows, x => Assert.DoesNotContain("|  |", x));
        }

        /// <summary>
        /// A CDC's map for its message log: the last message oid (set register 1501), the records as its data log (function 100), the
        /// delayed acknowledge's status 2 (success, register 0x107B) and the data log reply in the registers from 0x1002 on (function
        /// code, byte count, data log, selector, start oid, number of records, each record after its length).
        /// </summary>
        private static string CdcMessageLog(uint startOid, params string[] records)
        {
            var reply = new List<byte> { 0x64, 0, 5, 0 };
            reply.AddRange(Enumerable.Reverse(BitConverter.GetBytes(startOid)));
            reply.Add((byte)records.Length);
            foreach (byte[] record in records.Select(x => x.Split(' ').Select(b => Convert.ToByte(b, 16)).ToArray()))
            {
                reply.Add((byte)(record.Length + 1));
                reply.AddRange(record);
            }
            reply[1] = (byte)(reply.Count - 2);
            reply.AddRange(new byte[242 - reply.Count]);
            uint last = startOid + (uint)records.Length - 1;
            return $"holding 1500 {last >> 16}\nholding 1501 {last & 0xFFFF}\nholding 4218 2\nholding 4219 2\n" + string.Concat(records.Select(x => "event " + x + "\n")) +
                string.Concat(Enumerable.Range(0, 121).Select(i => $"holding {4097 + i} {reply[2 * i] << 8 | reply[2 * i + 1]}\n"));
        }

        /// <summary>
        /// The CDC's message log view (Load to PC) checks the controller, has it read its data log up to the last message oid, waits for
        /// its delayed acknowledge and takes the records from its registers; each row shows its OID, type and time.
        /// </summary>
        [Fact]
        public void CdcMessageLogViewListsItsEvents()
        {
            // two "communication established" events (oid, reference, time, flags, context, event id 199, source, escort length)
            StartDevice("7KN Powercenter 1000", "7KN1000-0MC00-0AA0", CdcMessageLog(1, "00 00 00 01 00 00 00 00 69 2A 40 00 00 00 00 00 00 00 00 00 00 C7 01 00",
                "00 00 00 02 00 00 00 00 69 2A 41 00 00 00 00 00 00 00 00 00 00 C7 01 00"));
            Device device = NewDevice(TypeId.CDC);
            var rows = LoadMessages(OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog"));

            Assert.Equal(new[] { "1 | Information | ", "2 | Information | " }, rows.Select(x => x.Substring(0, x.IndexOf('|', x.IndexOf('|') + 1) + 2)).ToArray());
            Assert.All(rows, x => Assert.DoesNotContain("|  |", x));
        }

        /// <summary>
        /// An AUXCOM behind a CDC: its message log view (Load to PC) checks the end device (its order number among its variants) and
        /// reads its log through the CDC as the CDC reads its own, waiting for the CDC's delayed acknowledge.
        /// </summary>
        [Fact]
        public void AuxcomMessageLogViewReadsThroughTheCdc()
        {
            // the AUXCOM's I&M 0 (set register 1001) with its order number
            byte[] order = Encoding.ASCII.GetBytes("AUXCOM".PadRight(20));
            StartDevice("7KN Powercenter 1000", "7KN1000-0MC00-0AA0", string.Concat(Enumerable.Range(0, 27).Select(i => $"holding {1000 + i} {(i >= 1 && i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0)}\n")) +
                CdcMessageLog(7, "00 00 00 07 00 00 00 00 69 2A 40 00 00 00 00 00 00 00 00 00 00 C7 01 00"));
            Device cdc = NewDevice(TypeId.CDC);
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.AUXCOM, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "A1", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, cdc.Handle));

            var rows = LoadMessages(OpenView<MessageLogDisplayControl>(((ICreatorCommand)create).Handles.Single().GetBody<Device>(), "CockpitMessageLog"));

            Assert.Equal(new[] { "7" }, rows.Select(x => x.Split(' ')[0]).ToArray());
        }

        /// <summary>
        /// A 3WA's message log view (Load to PC) checks the breaker and reads its event log up to the ETU's last trip log oid.
        /// </summary>
        [Fact]
        public void Sentron3WaMessageLogViewListsItsEvents()
        {
            // a 3WA (device identification), its registers 0 but the last oid (set registers 521-522) 2; one "communication established" event (id 199)
            foreach (int register in Enumerable.Range(0, 1100).Concat(Enumerable.Range(41990, 2300)))
                m_StandIn.HoldingRegisters[(ushort)register] = 0;
            m_StandIn.Load(new StringReader("unit any\ndevid Vendor\ndevid 3WA\ndevid V1.0\nholding 521 2\n" +
                "event 00 00 00 07 00 00 00 00 69 2A 40 00 00 00 00 00 00 00 00 00 00 C7 01 00\n"));
            m_StandIn.Start();
            Device device = NewDevice(TypeId.Sentron3WA);

            var rows = LoadMessages(OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog"));

            Assert.Equal(new[] { "7" }, rows.Select(x => x.Split(' ')[0]).ToArray());
        }

        /// <summary>
        /// An ATC6300's message log view (Load to PC) checks the controller (order number, expansion modules) and reads its event
        /// records: the number of events, the read pointer set, then one record of 43 registers in ASCII.
        /// </summary>
        [Fact]
        public void Atc6300MessageLogViewListsItsEvents()
        {
            // expansion module trigger 8433 and slots 32782/32784/32786 (none), no password (set register 20524), the read
            // pointer (set register 20528), one event at most recent offset 1 (set registers 20526-20527)
            StartDevice("ATC6300", "3KC9000-8TL40", "holding 8432 0\nholding 32781 0\nholding 32783 0\nholding 32785 0\n" +
                "holding 20523 0\nholding 20527 0\nholding 20525 1\nholding 20526 1\n");
            byte[] record = Encoding.ASCII.GetBytes("2026/12/01;10:00:00;E1200".PadRight(86));
            for (int i = 0; i < 43; i++) m_StandIn.HoldingRegisters[(ushort)(20529 + i)] = (ushort)(record[2 * i] << 8 | record[2 * i + 1]);
            Device device = NewDevice(TypeId.ATC6300);

            var rows = LoadMessages(OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog"));

            Assert.Equal(new[] { "1 | Information | 12/01/2026 10:00:00 | Line 1 OK (instantaneous)" }, rows);
        }

        /// <summary>A UDC's message log view, online, sees the last message oid (a data point) and reads the messages of the UDC stand-in's item, listed with their severity.</summary>
        [Fact]
        public void UdcMessageLogViewListsTheMessages()
        {
            // on the tests' window thread, where the runtime posts the values polled, as the main window's views are on its thread
            WindowThread.Run(() =>
            {
                const string udcId = "5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71";
                var data = Newtonsoft.Json.Linq.JObject.Parse("{ 'items': [ { 'id': '" + udcId + "', 'type_name': 'powercenter3000', 'name': 'UDC' } ], " +
                    "'parameters': { '" + udcId + "': [ { 'id': '8', 'internal_name': 'OrderNumber', 'value': '7KN1310-0MC00-0AA8' }, { 'id': '17', 'internal_name': 'Firmware', 'value': '2.1.0' } ] }, " +
                    "'datapoints': { '" + udcId + "': [ { 'id': '401', 'internal_name': 'LastMessagesOid', 'value': '2' } ] }, " +
                    "'messages': { '" + udcId + "': [ { 'oid': 1, 'severity': 'warning', 'display_time': '2026-12-01T10:00:00Z', 'display_text': 'Archive full' }, " +
                    "{ 'oid': 2, 'severity': 'alarm', 'display_time': '2026-12-01T11:00:00Z', 'display_text': 'Device lost' } ] } }");
                var port = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                port.Start();
                using (var standIn = new UdcDeviceStandIn.UdcDevice(data, ((IPEndPoint)port.LocalEndpoint).Port))
                {
                    port.Stop();
                    standIn.Start();
                    Device device = NewDevice(TypeId.UDC);
                    device.Handle.Communication.Tcp.HttpPort = (ushort)standIn.BaseAddress.Port;
                    // the project's differences from the device (its order number and firmware) are taken over
                    ((TestFeedback)AppDomain.CurrentDomain.GetData("FeedbackHandler")).Answer = DialogResult.Yes;

                    var view = OpenView<MessageLogDisplayControl>(device, "CockpitMessageLog");
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);

                    WaitFor(() => Rows(view).Length == 2);
                    var rows = Rows(view);
                    Assert.Equal(new[] { "1 | Warning", "2 | Alarm" }, rows.Select(x => x.Substring(0, x.IndexOf(" | ", 4))).ToArray());
                }
            });
        }

        /// <summary>
        /// A PAC3220's cloud data view lists the device's cloud data groups with their sampling period (the text of the UDC set's
        /// SamplingTimes drop-down) and channels; the view closes again (the tree keeps its nodes' state by record).
        /// </summary>
        [Fact]
        public void Pac3220CloudViewListsTheCloudDataGroups()
        {
            StartDevice("PAC3220", "7KM3220-0BA01-1DA0", "");
            Device device = NewDevice(TypeId.PAC3220);
            ((ICloudDataProvider)device).CloudData.Groups.Add(new CloudDataGroup { Name = "Voltages", SamplingPeriod = 5, ChannelNames = new List<string> { "V_LN/Inst/Value/L1N" } });
            var view = OpenView<ValueTreeDisplayControl>(device, "CockpitCloud");

            var groups = (System.ComponentModel.BindingList<CloudDataGroupElement>)((BindingSource)typeof(ValueTreeDisplayControl).GetField("bindingSourceCloudGroups", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).DataSource;
            Assert.Equal(new[] { "Voltages 5 s True", "Voltage L1-N 1 s False" }, groups.Select(x => x.Content + " " + x.SamplingPeriod + " " + x.IsGroup).ToArray());
        }

        /// <summary>A 3WA's cloud view: a group's sampling time chosen by its text (the UDC set's SamplingTimes) reaches the device's cloud data.</summary>
        [Fact]
        public void Sentron3WaCloudGroupTakesTheSamplingTimeChosen()
        {
            Device device = NewDevice(TypeId.Sentron3WA);
            ICloudData cloud = ((ICloudDataProvider)device).CloudData;
            cloud.Groups.Add(new CloudDataGroup { Name = "Trips", SamplingPeriod = 1, ChannelNames = new List<string> { "Etu_ETU_ERROR_FLAGS" } });
            var view = OpenView<ValueTreeDisplayControl>(device, "CockpitCloud");

            var groups = (DevExpress.XtraTreeList.TreeList)typeof(ValueTreeDisplayControl).GetField("treeListCloudGroups", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            groups.FindNodeByFieldValue("Name", "Trips").SetValue(groups.Columns["SamplingPeriod"], "15 min");
            Assert.Equal(900, cloud.Groups.Single().SamplingPeriod);
        }

        /// <summary>
        /// A PAC4200's cloud view names its channels; a press on a channel's check box makes a cloud group whose name editor
        /// (the tree's in-place edit box) opens and keeps the focus; the name typed, ended as Enter ends it, is the group's on the device.
        /// </summary>
        [Fact]
        public void Pac4200CloudGroupMadeByATickKeepsTheNameTyped()
        {
            Device device = NewDevice(TypeId.PAC4200);
            ICloudData cloud = ((ICloudDataProvider)device).CloudData;
            var view = OpenView<ValueTreeDisplayControl>(device, "CockpitCloud");

            var channels = (DevExpress.XtraTreeList.TreeList)typeof(ValueTreeDisplayControl).GetField("treeListMeasuredValues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            Assert.DoesNotContain(channels.GetAllNodes(), x => string.IsNullOrEmpty(x.GetItem<Siemens.Automation.PMC.Controls.MeasuredValue>().Text));
            // the left button pressed on the check box of the channel's row, as the window gets it
            var channelTree = channels.Controls.OfType<TreeView>().Single();
            TreeNode row = channelTree.Nodes.Cast<TreeNode>().Single(x => x.Text == "Active energy import tariff 1");
            int x0 = (int)typeof(TreeView).GetMethod("CheckBoxLeft", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(channelTree, new object[] { row }) + 5;
            foreach (int message in new[] { 0x0201, 0x0202 })
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(channelTree, new object[] { Message.Create(channelTree.Handle, message, (IntPtr)(message == 0x0201 ? 1 : 0), (IntPtr)((row.Bounds.Top + 2) << 16 | x0)) });
            var groups = (DevExpress.XtraTreeList.TreeList)typeof(ValueTreeDisplayControl).GetField("treeListCloudGroups", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            var tree = groups.Controls.OfType<TreeView>().Single();
            Assert.Equal("---", ((TreeNode)typeof(TreeView).GetField("edit_node", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree))?.Text);
            ((TextBox)typeof(TreeView).GetField("edit_text_box", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree)).Text = "Energy";
            tree.SelectedNode.EndEdit(false);
            Assert.Equal("Energy", cloud.Groups.Single().Name);
        }
    }
}
