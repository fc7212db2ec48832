using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Runtime;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PowerConfig.Tests
{
    /// <summary>The breaker test, status, current bar and channel views of the breaker families, opened in the workspace for a device at the Modbus stand-in on 127.0.0.1.</summary>
    public class Part009BreakerStatusViewsTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;
        private Form m_Form;
        private readonly TestFeedback m_Feedback = new TestFeedback();

        public Part009BreakerStatusViewsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            if (m_Form != null)
                WindowThread.Run(() => m_Form.Close());
            m_Handler.CloseProject();
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A device of the type added to the open project, reached over Ethernet at the stand-in answering from the map.</summary>
        private Device NewDevice(TypeId typeId, string map)
        {
            m_StandIn.Load(new StringReader(map));
            m_StandIn.Start();
            ICreatorCommand command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, null, "D1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return device;
        }

        /// <summary>The user picks the view (its topic) in the Views menu: the workspace shows the device's cockpit.</summary>
        private WorkspaceControl Open(Device device, string topic)
        {
            m_Form = new Form { Width = 1000, Height = 700 };
            var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
            m_Form.Controls.Add(workspace);
            m_Form.Show();
            ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = topic });
            return workspace;
        }

        /// <summary>
        /// The 3WA's breaker test view runs a self test without trip: the device gets the start command, the user closes
        /// the test box, and the test log read from the breaker (ETU error flags all clear) is listed as a passed test.
        /// </summary>
        [Fact]
        public void Sentron3WABreakerTestViewRunsASelfTest()
        {
            WithSentron3WASelfTest((device, tests) =>
            {
                Assert.Equal(0x815, m_StandIn.HoldingRegisters[720]);
                var result = device.TestData.TestDataDevices.Single().TestDataReports.Single().TestDataResults.Single();
                Assert.Equal(TestDataResult.ResultType.Pass, result.Result);
                Assert.Single(tests.GetChild<DevExpress.XtraTreeList.TreeList>().Nodes);
            });
        }

        /// <summary>
        /// The 3WA's test data row, mapped to no device ("---"), gets its Name cell's look-up by F2, though the window's menu
        /// has F2 too (the main window's Edit > Rename); the user picks the 3WA (D1) and presses Enter: the test data is D1's.
        /// </summary>
        [Fact]
        public void Sentron3WATestDataIsMappedToAProjectBreakerByItsNameCell()
        {
            WithSentron3WASelfTest((device, tests) =>
            {
                var rename = new ToolStripMenuItem("Rename") { ShortcutKeys = Keys.F2 };
                m_Form.MainMenuStrip = new MenuStrip();
                m_Form.MainMenuStrip.Items.Add(rename);
                m_Form.Controls.Add(m_Form.MainMenuStrip);
                var tree = tests.GetChild<DevExpress.XtraTreeList.TreeList>();
                var view = (TreeView)tree.Controls[0];
                Assert.StartsWith("---", view.Nodes[0].Text);
                tree.FocusedNode = tree.Nodes.FirstNode;
                var f2 = Message.Create(view.Handle, 0x100, (IntPtr)Keys.F2, IntPtr.Zero);
                Assert.True(view.PreProcessMessage(ref f2));
                var list = tree.ActiveEditor.Controls.OfType<ComboBox>().Single();
                list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(x => list.GetItemText(x) == "D1");
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(list, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.Equal(device.Handle.ObjectId.ToGuid(), device.TestData.TestDataDevices.Single().DeviceId);
                Assert.StartsWith("D1", view.Nodes[0].Text);
            });
        }

        /// <summary>A 3WA (device identification, its registers all 0: ETU error flags clear, the test log's breaker identification and settings) whose breaker test view ran a self test without trip, the user closing the test box.</summary>
        private void WithSentron3WASelfTest(Action<Sentron3WADevice, Sentron3WABreakerTestsDisplayControl> check)
        {
            WindowThread.Run(() =>
            {
                foreach (int register in Enumerable.Range(0, 1100).Concat(Enumerable.Range(41990, 2300)))
                    m_StandIn.HoldingRegisters[(ushort)register] = 0;
                var device = (Sentron3WADevice)NewDevice(TypeId.Sentron3WA, "unit any\ndevid Vendor\ndevid 3WA\ndevid V1.0\n");
                var tests = Open(device, "BreakerTest").CockpitControl.GetChild<Sentron3WABreakerTestsDisplayControl>();

                var user = new Timer { Interval = 200 };
                user.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.OfType<SelfTest>().FirstOrDefault();
                    if (box == null) return;
                    user.Stop();
                    ((Button)box.AcceptButton).PerformClick();
                };
                user.Start();
                var run = (DevExpress.XtraBars.BarItem)typeof(Sentron3WABreakerTestsDisplayControl).GetField("barButtonItemRunSelftestWithouttrip", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tests);
                run.PerformClick();
                user.Dispose();
                check(device, tests);
            });
        }

        /// <summary>
        /// The TD500's breaker test view loads a test log from a file (Load file, shown with the LoadSaveLogs feature): its
        /// record, a passed L test of a 3VA that tripped after 120 ms, is listed under the breaker with its result and time.
        /// </summary>
        [Fact]
        public void TdBreakerTestViewListsTheTestLogsResult()
        {
            WithTdTestLog((device, tests) =>
            {
                var testData = device.TestData.TestDataDevices.Single();
                var result = testData.TestDataReports.Single().TestDataResults.Single();
                Assert.Equal("3VA2110-5KQ32-0AA0", testData.OrderNumberEtu.Trim());
                Assert.Equal(Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataResult.ResultType.Pass, result.Result);
                Assert.Equal("120", result.TestLogDevice.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("TrippingTime").Value.ToString());
                Assert.Single(tests.GetChild<DevExpress.XtraTreeList.TreeList>().Nodes);
            });
        }

        /// <summary>
        /// The loaded test data's breaker row shows "---" (mapped to no device) in its Name cell; F2 opens the cell's look-up of
        /// the project's 3VAs, the user picks B1 and presses Enter: the test data is B1's, and the row shows its name.
        /// </summary>
        [Fact]
        public void TdTestDataIsMappedToAProjectBreakerByItsNameCell()
        {
            WithTdTestLog((device, tests) =>
            {
                var tree = tests.GetChild<DevExpress.XtraTreeList.TreeList>();
                var view = (TreeView)tree.Controls[0];
                Assert.StartsWith("---", view.Nodes[0].Text);
                tree.FocusedNode = tree.Nodes.FirstNode;
                Action<Control, Keys> key = (control, code) => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(code) });
                key(view, Keys.F2);
                var list = tree.ActiveEditor.Controls.OfType<ComboBox>().Single();
                list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(x => list.GetItemText(x) == "B1");
                key(list, Keys.Enter);
                Assert.Equal(m_Handler.Project.Index.Items.Single(x => x.Name == "B1").ObjectId.ToGuid(), device.TestData.TestDataDevices.Single().DeviceId);
                Assert.StartsWith("B1", view.Nodes[0].Text);
            });
        }

        /// <summary>A TD500 of a project that also holds a 3VA (B1), its breaker test view showing a test log loaded by Load file.</summary>
        private void WithTdTestLog(Action<Siemens.Automation.PMC.Business.Devices.TD.TDDevice, Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TdBreakerTestsDisplayControl> check)
        {
            // the test log as a TD500 writes it: its I&M 0 (16 bit numbers little endian), then a record: length, OID 1, type
            // L test (3), state and result 1 (pass), tripping time 120 ms, the breaker's I&M 0 (data point 1)
            var im0 = new byte[54];
            System.Text.Encoding.ASCII.GetBytes("TD500-TEST-01".PadRight(20) + "TD0001".PadRight(16)).CopyTo(im0, 2);
            var breaker = new byte[54];
            System.Text.Encoding.ASCII.GetBytes("3VA2110-5KQ32-0AA0".PadRight(20) + "SN0001".PadRight(16)).CopyTo(breaker, 2);
            var record = BitConverter.GetBytes(1u).Concat(BitConverter.GetBytes((ushort)3)).Concat(BitConverter.GetBytes(1u)).Concat(BitConverter.GetBytes(120f))
                .Concat(BitConverter.GetBytes((ushort)1)).Concat(BitConverter.GetBytes((ushort)0)).Concat(BitConverter.GetBytes((ushort)54)).Concat(breaker).ToArray();
            var file = Path.Combine(Path.GetTempPath(), "TD500_TestLog_" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(file, im0.Concat(BitConverter.GetBytes((ushort)record.Length)).Concat(record).ToArray());
            Siemens.Automation.PMC.Utils.FeatureToggle.LoadSaveLogs.IsActive = true;
            try
            {
                WindowThread.Run(() =>
                {
                    ((ICreatorCommand)new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, null, "B1", false)).Do();
                    var device = (Siemens.Automation.PMC.Business.Devices.TD.TDDevice)NewDevice(TypeId.TD500, "unit any\n");
                    var tests = Open(device, "BreakerTest").CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TdBreakerTestsDisplayControl>();

                    // the user picks the file in the open dialog
                    var user = new Timer { Interval = 300 };
                    user.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Controls.Cast<Control>().Any(c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown));
                        if (dialog == null) return;
                        user.Stop();
                        dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "&Open").PerformClick();
                    };
                    user.Start();
                    var load = (DevExpress.XtraBars.BarItem)typeof(Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TdBreakerTestsDisplayControl).GetField("barButtonItemLoadFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tests);
                    load.PerformClick();
                    user.Dispose();
                    check(device, tests);
                });
            }
            finally
            {
                Siemens.Automation.PMC.Utils.FeatureToggle.LoadSaveLogs.IsActive = false;
                File.Delete(file);
            }
        }

        /// <summary>Online, the channel's value comes in from the device as the runtime's poll brings it.</summary>
        private static void Poll(Device device, string channel)
        {
            var info = device.ParameterSetChannels.Get<IRuntimeInfo>(channel);
            info.UpdateData(info.GetChannelValue());
            Application.DoEvents();
        }

        /// <summary>A 3WL carrying 630 A on L1 with Ir at 1000 A: its overview's current bar shows the current, the phase and the limit.</summary>
        [Fact]
        public void Sentron3WLCurrentBarShowsTheCurrent()
        {
            WindowThread.Run(() =>
            {
                // set registers 131 (Ir) and 401-404 (status: closed and connected, max current, its phase, time to trip)
                var device = NewDevice(TypeId.Sentron3WL, "unit 126\nholding 130 1000\nholding 400 18\nholding 401 630\nholding 402 1\nholding 403 0\n");
                var bar = Open(device, "Overview").CockpitControl.GetChild<BreakerCurrentBarDisplayControl>();

                device.CommunicationChannel.Connect();
                foreach (string channel in new[] { "DS91/StatusBreaker", "DS91/MaxCurrent", "DS91/MaxCurrentPhase", "DS91/ParaIrA" })
                    Poll(device, channel);
                device.CommunicationChannel.Disconnect();

                var value = bar.GetChild<BreakerCurrentBarControl>().CBStatusValue;
                Assert.Equal(630, value.CurrentValue);
                Assert.Equal("L1", value.PhaseValue);
                Assert.Equal(1000, value.LimitValue);
            });
        }

        /// <summary>A 3WA in the connected position (0), its BSS reporting the main contacts open (or closed: bit 2 of the status's byte 3, the high byte of set register 712), no trip or warning: its overview shows the state in the 3WA's words.</summary>
        [Theory]
        [InlineData(0, CBStatus.StatusOpened, "Connected. Open.")]
        [InlineData(0x0400, CBStatus.StatusClosed, "Connected. Closed.")]
        public void Sentron3WAStatusViewShowsTheBreakerOpen(int bssStatusHigh, CBStatus expected, string text)
        {
            WindowThread.Run(() =>
            {
                // a 3WA (device identification) whose registers read 0 where the connection's device check reads them
                foreach (int register in Enumerable.Range(0, 1100).Concat(Enumerable.Range(41990, 2300)))
                    m_StandIn.HoldingRegisters[(ushort)register] = 0;
                var device = NewDevice(TypeId.Sentron3WA, "unit any\ndevid Vendor\ndevid 3WA\ndevid V1.0\nholding 711 " + bssStatusHigh + "\n");
                var status = Open(device, "Overview").CockpitControl.GetChild<BreakerStatusDisplayControl>();

                device.CommunicationChannel.Connect();
                foreach (string channel in new[] { "Overview/Status", "Overview/BssStatus", "Overview/PositionInFrame" })
                    Poll(device, channel);
                device.CommunicationChannel.Disconnect();

                var breaker = status.GetChild<BreakerControl>();
                Assert.Equal(expected, breaker.DisplayStatus & CBStatus.StatusAll);
                Assert.Equal(text, breaker.DisplayStatusText);
            });
        }

        /// <summary>
        /// A 3WA online, connected and open: its overview's breaker status bar offers Close breaker; a click, its question
        /// answered OK, writes the close command (set register 725).
        /// </summary>
        [Fact]
        public void Sentron3WAOverviewClosesTheBreaker()
        {
            WindowThread.Run(() =>
            {
                foreach (int register in Enumerable.Range(0, 1100).Concat(Enumerable.Range(41990, 2300)))
                    m_StandIn.HoldingRegisters[(ushort)register] = 0;
                var device = NewDevice(TypeId.Sentron3WA, "unit any\ndevid Vendor\ndevid 3WA\ndevid V1.0\n");
                var status = Open(device, "Overview").CockpitControl.GetChild<BreakerStatusDisplayControl>();
                var close = (DevExpress.XtraBars.BarItem)typeof(BreakerStatusDisplayControl).GetField("barButtonItemSwitchOn", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(status);

                Runtime.Instance.SetSelectedItems(new[] { device });
                Runtime.Instance.StartRuntime(true);
                try
                {
                    for (int i = 0; i < 1200 && !close.Enabled; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    Assert.True(close.Enabled);
                    Assert.Equal("Close breaker", close.Caption);
                    var user = new Timer { Interval = 200 };
                    user.Tick += (s, e) =>
                    {
                        var box = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && x.AcceptButton != null);
                        if (box == null) return;
                        user.Stop();
                        box.AcceptButton.PerformClick();
                    };
                    user.Start();
                    close.PerformClick();
                    user.Dispose();
                }
                finally
                {
                    Runtime.Instance.StartRuntime(false);
                }
                Assert.Equal(2069, m_StandIn.HoldingRegisters[724]);
            });
        }

        /// <summary>
        /// A 3WL on Ethernet with its COM35 module: Close of the old breakers' command executor, the take-over of the device's
        /// configuration answered Yes and the question answered OK, writes the close command (2048 at set register 41242).
        /// </summary>
        [Fact]
        public void OldBreakerCommandExecutorClosesTheBreaker()
        {
            WindowThread.Run(() =>
            {
                // what the device check reads (trip unit 4, COM35 module with firmware 4.1.0.0, write protection off), the
                // configuration it takes over and the command register
                foreach (int register in Enumerable.Range(0, 504).Append(41241))
                    m_StandIn.HoldingRegisters[(ushort)register] = 0;
                var device = NewDevice(TypeId.Sentron3WL, "unit any\nholding 1 4\nholding 12 1\nholding 13 1\nholding 14 13361\nholding 15 12336\n");
                m_Feedback.Answer = DialogResult.Yes;
                var user = new Timer { Interval = 200 };
                user.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && x.AcceptButton != null);
                    if (box != null) box.AcceptButton.PerformClick();
                };
                user.Start();
                new OldBreakerCommandExecutor(device).Close();
                user.Dispose();
                Assert.Equal(2048, m_StandIn.HoldingRegisters[41241]);
            });
        }

        /// <summary>The 3WA's overview watches its breaker health and remaining lifetime: the runtime polls those channels for the condition monitoring display.</summary>
        [Fact]
        public void Sentron3WAConditionMonitoringWatchesTheHealthChannels()
        {
            WindowThread.Run(() =>
            {
                var device = NewDevice(TypeId.Sentron3WA, "unit any\n");
                var display = Open(device, "Overview").CockpitControl.GetChild<ConditionMonitoringDisplayControl>();

                bool firstIsKeepAlive;
                Assert.Equal(new[] { "Overview/BreakerHealthIndicator", "Overview/BreakerRemainingLifetime" }, display.GetCheckedInChannels(out firstIsKeepAlive).Select(x => ((Siemens.Automation.PMC.Business.Properties.IChannel)x).Name));
            });
        }
    }
}
