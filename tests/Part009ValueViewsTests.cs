using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.DailyMonthlyEnergyCounter;
using Siemens.Automation.PMC.Controls.Cockpits.Value;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The measured-value and recorded-data views of the meter and breaker sets, opened as the main window opens them, against the device stand-in on 127.0.0.1: on the tests' window thread, where the runtime posts the values polled, as the main window's views are on its thread.</summary>
    [Collection("009 Runtime")]
    public class Part009ValueViewsTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;

        public Part009ValueViewsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 1000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(app);
        }

        public void Dispose()
        {
            Runtime.Instance.StartRuntime(false);
            m_Handler.Dispose();
            m_Device.Dispose();
        }

        /// <summary>The stand-in as a meter on Ethernet of the given type, its I&amp;M 0 (27 registers at 64522 of the set) with the order number and firmware V3.1, and the map's registers.</summary>
        private void StartDevice(string type, string orderId, string map)
        {
            m_Device.Load(new StringReader("unit any\ndevid SIEMENS\ndevid " + type + "\nholding 65298 0\nholding 65299 0\n" + map));
            byte[] text = System.Text.Encoding.ASCII.GetBytes(orderId.PadRight(20) + "SN1".PadRight(16));
            m_Device.HoldingRegisters[64521] = 42;
            for (int i = 0; i < 26; i++) m_Device.HoldingRegisters[(ushort)(64522 + i)] = i < 18 ? (ushort)(text[2 * i] << 8 | text[2 * i + 1]) : (ushort)0;
            m_Device.HoldingRegisters[64541] = 'V' << 8 | 3;
            m_Device.HoldingRegisters[64542] = 1 << 8;
            m_Device.Start();
        }

        private Device NewDevice(TypeId typeId)
        {
            var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "", false);
            CommandProcessor.Instance.Do(command);
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.First();
            handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            return handle.GetBody<Device>();
        }

        /// <summary>The view the Views menu item with this tag opens: the workspace goes to the topic of the set's cockpit of that tag.</summary>
        private static CockpitControl ShowView(Form form, Device device, string tag)
        {
            var workspace = new WorkspaceControl { Dock = DockStyle.Fill };
            form.Controls.Add(workspace);
            form.Show();
            string topic = device.GetParameterSet().GetCockpits().Values.Single(x => x.CompareId == tag).Topic;
            ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = topic });
            return workspace.CockpitControl;
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        /// <summary>Puts a register pair (high word first) into the stand-in at the set's register address.</summary>
        private void Put(int setRegister, uint value)
        {
            m_Device.HoldingRegisters[(ushort)(setRegister - 1)] = (ushort)(value >> 16);
            m_Device.HoldingRegisters[(ushort)setRegister] = (ushort)value;
        }

        private static uint Bits(float value)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// A PAC3220's daily and monthly energy view, once the device is online, reads the 64 daily and 25 monthly entries
        /// (time, tariff 1, tariff 2 in six registers from 3000 and 3400 of its set) and shows them in MWh, one day or month apart.
        /// </summary>
        [Fact]
        public void Pac3220DailyMonthlyEnergyViewShowsTheCountersRead()
        {
            WindowThread.Run(() =>
            {
                StartDevice("PAC3220", "7KM3220-0BA01-1DA0", "");
                for (int i = 0; i < 64 * 6; i++) m_Device.HoldingRegisters[(ushort)(2999 + i)] = 0;
                for (int i = 0; i < 25 * 6; i++) m_Device.HoldingRegisters[(ushort)(3399 + i)] = 0;
                // 2026-03-10 12:00 UTC; 12500 kWh and 2500 kWh; the entry before: 7000 kWh
                Put(3000, 1773144000); Put(3002, Bits(12500f)); Put(3004, Bits(2500f));
                Put(3006, 1773057600); Put(3008, Bits(7000f));
                Put(3400, 1773144000); Put(3402, Bits(300000f));
                Device device = NewDevice(TypeId.PAC3220);
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    CockpitControl page = ShowView(form, device, "CockpitDailyMonthlyEnergyCounter");
                    var view = Descendants(page).OfType<DailyMonthlyEnergyCounterDisplayControl>().Single();
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);

                    // the daily and the monthly chart are each filled when their read ends
                    WaitFor(() => (view.ChartMonthly.DataSource as BindingSource)?.DataSource is List<EnergyCounter> && (view.ChartDaily.DataSource as BindingSource)?.DataSource is List<EnergyCounter>);
                    var daily = (List<EnergyCounter>)((BindingSource)view.ChartDaily.DataSource).DataSource;
                    var monthly = (List<EnergyCounter>)((BindingSource)view.ChartMonthly.DataSource).DataSource;
                    Assert.Equal(64, daily.Count);
                    Assert.Equal(25, monthly.Count);
                    Assert.Equal(new[] { 12.5, 2.5, 7, 0 }, new[] { daily[0].WorkPortionTariff1, daily[0].WorkPortionTariff2, daily[1].WorkPortionTariff1, daily[1].WorkPortionTariff2 });
                    Assert.Equal(daily[0].Timestamp.AddDays(-1), daily[1].Timestamp);
                    Assert.Equal(300, monthly[0].WorkPortionTariff1);
                    Assert.Equal(1, monthly[0].Timestamp.Day);
                    // offline while the view is open, which stops its minute's reading (a view gone with its form would go on reading)
                    Runtime.Instance.StartRuntime(false);
                }
            });
        }

        /// <summary>
        /// The PAC3220's daily and monthly energy view online reads the counters again on its timer's thread: the read's progress
        /// dialog and the daily chart's refresh are done on the window's thread (Mono's windows and libgdiplus take one thread at a time).
        /// </summary>
        [Fact]
        public void Pac3220DailyMonthlyEnergyReReadDoesItsWindowWorkOnTheWindowThread()
        {
            WindowThread.Run(() =>
            {
                SynchronizationContext mainContext = CommandProcessor.Instance.MainContext;
                CommandProcessor.Instance.MainContext = SynchronizationContext.Current;
                StartDevice("PAC3220", "7KM3220-0BA01-1DA0", "");
                for (int i = 0; i < 64 * 6; i++) m_Device.HoldingRegisters[(ushort)(2999 + i)] = 0;
                for (int i = 0; i < 25 * 6; i++) m_Device.HoldingRegisters[(ushort)(3399 + i)] = 0;
                Device device = NewDevice(TypeId.PAC3220);
                // a second caller of the read command shares its action, whose progress asks on which thread its dialog is
                Command command = device.ParameterSet.CommandTree.Items.GetAllItems().OfType<Command>().First(x => x.CompareId == "ReadDailyMonthlyEnergyCounter");
                DeviceAction read = null;
                device.CommunicationChannel.Connect(command.Name, command.ActionText, x => read = x);
                var threads = new System.Collections.Concurrent.ConcurrentDictionary<string, Thread>();
                try
                {
                    using (var form = new Form { Width = 900, Height = 600 })
                    {
                        var view = Descendants(ShowView(form, device, "CockpitDailyMonthlyEnergyCounter")).OfType<DailyMonthlyEnergyCounterDisplayControl>().Single();
                        Runtime.Instance.SetSelectedItems(new[] { device });
                        Runtime.Instance.StartRuntime(true);
                        WaitFor(() => ((BindingSource)view.ChartMonthly.DataSource).DataSource is List<EnergyCounter>);

                        read.Progress += (s, e) => read.ProgressBarDialog.Invoke(() => threads.TryAdd("dialog", Thread.CurrentThread));
                        view.ChartDaily.BoundDataChanged += (s, e) => threads.TryAdd("chart", Thread.CurrentThread);
                        // the view's minute, once and sooner
                        var timer = (System.Timers.Timer)typeof(DailyMonthlyEnergyCounterDisplayControl).GetField("m_OnlineUpdateTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                        timer.AutoReset = false;
                        timer.Interval = 100;
                        WaitFor(() => threads.Count == 2);
                        Runtime.Instance.StartRuntime(false);
                    }
                }
                finally
                {
                    device.CommunicationChannel.Disconnect(command.Name);
                    CommandProcessor.Instance.MainContext = mainContext;
                }
                Assert.Equal(new[] { "chart", "dialog" }, threads.Where(x => x.Value == Thread.CurrentThread).Select(x => x.Key).OrderBy(x => x).ToArray());
            });
        }

        /// <summary>A PAC3200's voltage view, once the device is online, shows the three phase and three line voltages polled from the stand-in (floats from register 1 of its set on).</summary>
        [Fact]
        public void Pac3200VoltageViewShowsTheValuesOnline()
        {
            WindowThread.Run(() =>
            {
                StartDevice("PAC3200", "7KM2112-0BA00-3AA0", "");
                float[] volts = { 230.5f, 231f, 229.5f, 400f, 401f, 399.5f };
                for (int i = 0; i < volts.Length; i++) Put(1 + 2 * i, Bits(volts[i]));
                Device device = NewDevice(TypeId.PAC3200);
                using (var form = new Form { Width = 600, Height = 400 })
                {
                    CockpitControl page = ShowView(form, device, "CockpitVoltage");
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);

                    Cell[] values = Descendants(page).OfType<Cell>().Where(x => x.CellDefinition.CellInfoType == CellInfoType.ChannelValue).ToArray();
                    WaitFor(() => values.All(x => x.GetText().EndsWith(" V")));
                    Assert.Equal(new[] { "230.5 V", "231.0 V", "229.5 V", "400.0 V", "401.0 V", "399.5 V" }, values.Select(x => x.GetText()).ToArray());
                }
            });
        }

        /// <summary>
        /// The voltage views of the meters whose sets got them later, each reached at the stand-in: the serial-default PAC3100,
        /// PAC1020, PAC1500, PAC1600 and PAC3120 on RS485 behind a universal Modbus gateway (added below it as the project tree
        /// does, the gateway's Modbus port at the stand-in), the PAC2200 on Ethernet; each shows the voltages polled from register 1 on.
        /// </summary>
        [Fact]
        public void MeterFamiliesVoltageViewsShowTheValuesOnline()
        {
            WindowThread.Run(() =>
            {
                StartDevice("PAC3100", "7KM3133-0BA00-3AA0", "");
                for (int i = 0; i < 6; i++) Put(1 + 2 * i, Bits(230.5f + i));
                IProjectItemHandle gateway = NewDevice(TypeId.UMG).Handle;
                gateway.Communication.Tcp.GatewayPort = m_Device.Port;
                foreach (TypeId type in new[] { TypeId.PAC3100, TypeId.PAC1020, TypeId.PAC1500, TypeId.PAC1600, TypeId.PAC3120, TypeId.PAC2200 })
                {
                    Device device;
                    if (type == TypeId.PAC2200) device = NewDevice(type);
                    else
                    {
                        var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, type, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "", false);
                        CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(command, gateway));
                        device = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                    }
                    using (var form = new Form { Width = 600, Height = 400 })
                    {
                        CockpitControl page = ShowView(form, device, "CockpitVoltage");
                        Runtime.Instance.SetSelectedItems(new[] { device });
                        Runtime.Instance.StartRuntime(true);

                        Cell[] values = Descendants(page).OfType<Cell>().Where(x => x.CellDefinition.CellInfoType == CellInfoType.ChannelValue).ToArray();
                        WaitFor(() => values.All(x => x.GetText().EndsWith(" V")));
                        Assert.Equal(type + ": 230.5 V 235.5 V", type + ": " + values[0].GetText() + " " + values[5].GetText());
                        Runtime.Instance.StartRuntime(false);
                    }
                }
            });
        }

        /// <summary>
        /// A PAC4200's online values view (the value tree), once the device is online, asks for the channels of the rows it
        /// shows and shows their values polled from the stand-in (floats from register 1 of its set on).
        /// </summary>
        [Fact]
        public void Pac4200OnlineValuesShowTheValuesOfTheShownRows()
        {
            WindowThread.Run(() =>
            {
                StartDevice("PAC4200", "7KM4212-0BA00-3AA0", string.Concat(Enumerable.Range(0, 1024).Select(i => $"holding {i} 0\n")));
                Put(1, Bits(230.5f));
                Put(3, Bits(231.5f));
                Put(5, Bits(232.5f));
                // active energy import tariff 1: a double at set register 801
                byte[] energy = BitConverter.GetBytes(1234.5);
                for (int i = 0; i < 4; i++) m_Device.HoldingRegisters[(ushort)(800 + i)] = (ushort)(energy[7 - 2 * i] << 8 | energy[6 - 2 * i]);
                Device device = NewDevice(TypeId.PAC4200);
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "MeasuredValues" });
                    var view = Descendants(workspace).OfType<ValueTreeDisplayControl>().Single();
                    var rows = view.MeasuredValues.GetDataSource();
                    var shown = rows.Single(x => x.Name == "Energy/Active energy import tariff 1");
                    var voltages = rows.Where(x => x.Name.StartsWith("V_LN/Inst/Value/L")).ToArray();
                    WaitFor(() => shown.Content != "Offline");
                    // the rows shown first (the voltages lie below them) are asked for
                    Assert.Equal(new[] { "1.235 k", "Offline" }, new[] { shown.Content, voltages[0].Content });

                    // the user goes down to the voltages: the tree scrolls and asks for the values of the rows it shows then
                    var tree = Descendants(view).OfType<DevExpress.XtraTreeList.TreeList>().First(x => x.Name == "treeListMeasuredValues");
                    tree.FocusedNode = tree.FindNodeByFieldValue("Name", "V_LN/Inst/Value/L3N");
                    var scrolled = tree.ViewInfo.RowsInfo.Select(x => x.Node.GetItem<MeasuredValue>()).ToArray();
                    WaitFor(() => scrolled.All(x => x.Content != "Offline"));
                    Assert.DoesNotContain(shown, scrolled);
                    Assert.All(scrolled, x => Assert.NotEqual("Offline", x.Content));
                }
            });
        }

        /// <summary>
        /// A PAC4200's online values chart: once the user ticks a value in the tree (Space on its row), each time interval picked
        /// in the chart bar's list sets the chart's time axis to that span, ending now.
        /// </summary>
        [Fact]
        public void Pac4200OnlineValuesChartSpansThePickedTimeInterval()
        {
            WindowThread.Run(() =>
            {
                StartDevice("PAC4200", "7KM4212-0BA00-3AA0", string.Concat(Enumerable.Range(0, 1024).Select(i => $"holding {i} 0\n")));
                Device device = NewDevice(TypeId.PAC4200);
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "MeasuredValues" });
                    var view = Descendants(workspace).OfType<ValueTreeDisplayControl>().Single();
                    var tree = Descendants(view).OfType<DevExpress.XtraTreeList.TreeList>().First(x => x.Name == "treeListMeasuredValues");
                    tree.FocusedNode = tree.FindNodeByFieldValue("Name", "Energy/Active energy import tariff 1");
                    var rows = Descendants(tree).OfType<TreeView>().Single();
                    typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(rows, new object[] { new KeyEventArgs(Keys.Space) });
                    var axis = ((DevExpress.XtraCharts.SwiftPlotDiagram)Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().Single().Diagram).AxisX.VisualRange;
                    var list = Descendants(view).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripComboBox>()).Single();

                    var spans = new List<double>();
                    Func<double> span = () => axis.MaxValue is DateTime max && axis.MinValue is DateTime min ? (max - min).TotalSeconds : 0;
                    foreach (int seconds in new[] { 30, 60, 300, 600, 1800, 3600 })
                    {
                        list.SelectedIndex = spans.Count;
                        WaitFor(() => span() == seconds);
                        spans.Add(span());
                    }
                    Assert.Equal(new[] { "30 seconds", "1 minute", "5 minutes", "10 minutes", "30 minutes", "1 hour" }, list.Items.Cast<object>().Select(x => x.ToString()).ToArray());
                    Assert.Equal(new double[] { 30, 60, 300, 600, 1800, 3600 }, spans);
                }
            });
        }

        /// <summary>
        /// The PAC4200's online values chart: two channels ticked in the tree are charted, each in its pane; the pane menu of the
        /// first (a right click on it) lists the series by name, the other's ticked there is drawn in that pane, and unticking the
        /// pane's last series is refused.
        /// </summary>
        [Fact]
        public void Pac4200OnlineValuesPaneMenuGroupsTheSeriesTicked()
        {
            WindowThread.Run(() =>
            {
                StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "");
                Device device = NewDevice(TypeId.PAC4200);
                using (var form = new Form { Width = 900, Height = 900 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "MeasuredValues" });
                    var view = Descendants(workspace).OfType<ValueTreeDisplayControl>().Single();
                    var charted = view.MeasuredValues.GetDataSource().Where(x => x.IsAbleForCharting).Take(2).ToArray();
                    // a click on each channel's check box in the tree
                    var tree = Descendants(view).OfType<DevExpress.XtraTreeList.TreeList>().First(x => x.Name == "treeListMeasuredValues");
                    var rows = (TreeView)tree.Controls[0];
                    foreach (var channel in charted)
                    {
                        var row = AllNodes(rows.Nodes).Single(x => ((DevExpress.XtraTreeList.Nodes.TreeListNode)x.Tag).GetItem<MeasuredValue>() == channel);
                        row.Checked = true;
                        typeof(TreeView).GetMethod("OnAfterCheck", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(rows, new object[] { new TreeViewEventArgs(row, TreeViewAction.ByMouse) });
                    }
                    Application.DoEvents();
                    // a right click on the first pane opens its menu; its first entry holds a check editor per series
                    var chart = Descendants(view).OfType<DevExpress.XtraCharts.ChartControl>().Single();
                    typeof(Control).GetMethod("OnMouseUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0) });
                    var menu = (ContextMenuStrip)typeof(DevExpress.XtraBars.PopupMenu).GetField("m_Shown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .GetValue(typeof(ValueTreeDisplayControl).GetField("popupMenuPane", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view));
                    var boxes = ((ToolStripMenuItem)menu.Items[0]).DropDownItems.OfType<ToolStripControlHost>().Where(x => x.Available).Select(x => x.Control.Controls.OfType<CheckBox>().Single()).ToArray();
                    Func<string> ticks = () => string.Join(",", boxes.Select(x => x.Checked));
                    var result = string.Join(",", boxes.Select(x => x.Text)) + " " + ticks();
                    var panes = chart.Series.Cast<DevExpress.XtraCharts.Series>().Skip(1).Select(x => ((DevExpress.XtraCharts.SwiftPlotSeriesView)x.View).Pane).ToArray();
                    result += " " + (panes[0] == panes[1]);
                    boxes[1].Checked = true;
                    Application.DoEvents();
                    panes = chart.Series.Cast<DevExpress.XtraCharts.Series>().Skip(1).Select(x => ((DevExpress.XtraCharts.SwiftPlotSeriesView)x.View).Pane).ToArray();
                    result += " " + ticks() + " " + (panes[0] == panes[1]);
                    boxes[1].Checked = false;
                    boxes[0].Checked = false;
                    result += " " + ticks();
                    menu.Close();
                    Assert.Equal(charted[0].Text + "," + charted[1].Text + " True,False False True,True True True,False", result);
                }
            });
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(x => new[] { x }.Concat(AllNodes(x.Nodes)));
        }

        /// <summary>
        /// A PAC5100's online values view, entered while the device is online, gives its harmonic voltage channels the unit
        /// the device reports (VoltageHarmonicsUnit, text at set register 1360), read once the device check (type, order
        /// number, firmware and serial number as text from 1320 on) has passed.
        /// </summary>
        [Fact]
        public void Pac5100OnlineValuesTakeTheHarmonicsUnitFromTheDevice()
        {
            WindowThread.Run(() =>
            {
                string text = "SENTRON PAC".PadRight(12, '\0') + "7KM5412-6BA00-1EA2".PadRight(20, '\0') + "V3.1".PadRight(8, '\0') + "12345678".PadRight(16, '\0') + "%".PadRight(4, '\0');
                var registers = new[] { 1320, 1330, 1340, 1350, 1360 }.SelectMany((first, n) => Enumerable.Range(0, new[] { 6, 10, 4, 8, 2 }[n]).Select(i => first - 1 + i));
                StartDevice("PAC5100", "7KM5412-6BA00-1EA2", "holding 1299 0\nholding 1300 0\nholding 1310 0\n" + string.Concat(registers.Select((r, i) => $"holding {r} {text[2 * i] << 8 | text[2 * i + 1]}\n")));
                Device device = NewDevice(TypeId.PAC5100);
                using (var form = new Form { Width = 600, Height = 400 })
                {
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "MeasuredValues" });

                    Assert.Equal(new[] { "%", "%", "%" }, device.ParameterSetChannels.GetAll<IChannel>().Where(x => x.Name.StartsWith("HV_LN")).Select(x => x.Unit).ToArray());
                }
            });
        }

        /// <summary>
        /// A 3WL's harmonic voltage view (columns) and digital I/O view (LEDs), online over its COM35 on Ethernet, show the
        /// harmonics polled from register 451 on of its set and the input's state from register 471.
        /// </summary>
        [Fact]
        public void Sentron3WLHarmonicAndDigitalViewsShowTheValuesOnline()
        {
            WindowThread.Run(() =>
            {
                StartDevice("3WL", "3WL1116-2AA32-1AA2", "holding 470 1\nholding 471 0\n");
                Put(451, Bits(4.5f)); Put(453, Bits(2.5f)); Put(455, Bits(1.5f));
                Device device = NewDevice(TypeId.Sentron3WL);
                device.Handle.Communication.PCInterface = "Ethernet";
                device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
                using (var form = new Form { Width = 600, Height = 400 })
                {
                    var view = Descendants(ShowView(form, device, "CockpitHarmonicVoltage")).OfType<ColumnDisplayControl>().Single();
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);

                    ValueSpike[] spikes = view.Columns.Cast<ValueColumn>().Select(x => (ValueSpike)x.Items[0]).ToArray();
                    WaitFor(() => spikes.All(x => x.SpikeValue > 0));
                    Assert.Equal(new[] { 4.5, 2.5, 1.5 }, spikes.Select(x => Math.Round(x.SpikeValue, 1)).ToArray());
                    Runtime.Instance.StartRuntime(false);
                }
                using (var form = new Form { Width = 600, Height = 400 })
                {
                    CockpitControl page = ShowView(form, device, "CockpitDigitalIO");
                    Runtime.Instance.StartRuntime(true);

                    Cell[] leds = Descendants(page).OfType<Cell>().Where(x => x.CellDefinition.CellInfoType == CellInfoType.ChannelLed).ToArray();
                    WaitFor(() => leds[0].GetText() != leds[1].GetText());
                    Assert.Equal(new[] { "1.000", "0.000" }, leds.Select(x => x.GetText().Trim()).ToArray());
                }
            });
        }
    }
}
