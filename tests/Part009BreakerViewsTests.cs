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
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Controls.Cockpits.TripCurve;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Runtime;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PowerConfig.Tests
{
    /// <summary>The breaker, gateway and transfer-switch views of the main window's Views menu, opened in the workspace for a device at the Modbus stand-in on 127.0.0.1.</summary>
    [Collection("009 Runtime")]
    public class Part009BreakerViewsTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private Form m_Form;
        private ProjectHandler m_Handler;
        private readonly int m_Timeout = KernelSettings.Default.TimeoutForModbusTcp;

        public Part009BreakerViewsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        public void Dispose()
        {
            if (m_Form != null)
                WindowThread.Run(() => m_Form.Close());
            m_Handler?.CloseProject();
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            KernelSettings.Default.TimeoutForModbusTcp = m_Timeout;
        }

        /// <summary>A device of the type added to a new project, reached over Ethernet at the stand-in answering from the map.</summary>
        private Device NewDevice(TypeId typeId, string map)
        {
            m_StandIn.Load(new StringReader(map));
            m_StandIn.Start();
            var project = m_Handler?.Project ?? Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, null, "D1", false);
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

        /// <summary>Online, the channel's value comes in from the device as the runtime's poll brings it.</summary>
        private static void Poll(Device device, string channel)
        {
            var info = device.ParameterSetChannels.Get<IRuntimeInfo>(channel);
            info.UpdateData(info.GetChannelValue());
            Application.DoEvents();
        }

        [Fact]
        public void BreakerStatusViewShowsTheBreakersState()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                // the breaker's status register: closed (2 in bits 0-3), in the connected position (1 in bits 4-5) of its low byte
                var device = NewDevice(TypeId.Sentron3WL, "unit 126\nholding 400 18\nholding 401 630\nholding 402 1\nholding 130 1000\n");
                var status = Open(device, "Overview").CockpitControl.GetChild<BreakerStatusDisplayControl>();

                device.CommunicationChannel.Connect();
                Poll(device, "DS91/StatusBreaker");

                var breaker = status.GetChild<BreakerControl>();
                Assert.Equal(CBStatus.StatusClosed, breaker.DisplayStatus & CBStatus.StatusAll);
                Assert.Equal("Closed", breaker.DisplayStatusText);
                device.CommunicationChannel.Disconnect();
            });
        }
    
        /// <summary>A 3VA behind a COM800: online, its overview shows the breaker's state from its status register, read through the gateway (closed, connected).</summary>
        [Fact]
        public void StatusViewThroughTheGatewayShowsTheBreakersState()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var com800 = NewDevice(TypeId.COM800, "unit any\nholding 400 18\n");
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "B1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, com800.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                var status = Open(device, "Overview").CockpitControl.GetChild<BreakerStatusDisplayControl>();

                device.CommunicationChannel.Connect();
                Poll(device, "Overview/Status");
                device.CommunicationChannel.Disconnect();

                var breaker = status.GetChild<BreakerControl>();
                Assert.Equal(CBStatus.StatusClosed, breaker.DisplayStatus & CBStatus.StatusAll);
            });
        }

        /// <summary>An AUXCOM behind a CDC: online, its overview shows the breaker's switching state (2, closed, as the CDC's end devices report it), read through the CDC.</summary>
        [Fact]
        public void AuxcomStatusViewThroughTheCdcShowsTheBreakersState()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var cdc = NewDevice(TypeId.CDC, "unit any\nholding 400 0\nholding 401 2\n");
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.AUXCOM, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "A1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, cdc.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                var status = Open(device, "Overview").CockpitControl.GetChild<BreakerStatusDisplayControl>();

                device.CommunicationChannel.Connect();
                Poll(device, "Overview/Status");
                Poll(device, "Overview/SwitchingState");
                device.CommunicationChannel.Disconnect();

                var breaker = status.GetChild<BreakerControl>();
                Assert.Equal(CBStatus.StatusClosed, breaker.DisplayStatus & CBStatus.StatusAll);
            });
        }

        /// <summary>A 3VL on RS485 below a universal Modbus gateway: online, its overview shows the breaker closed and connected and its current bar the current and Ir.</summary>
        [Fact]
        public void Sentron3VLOverviewThroughTheGatewayShowsTheBreaker()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // status 401 (closed, connected), max current 402 (400 A), its phase 403 (L2), Ir 405 (630 A)
                var gateway = NewDevice(TypeId.UMG, "unit any\nholding 400 18\nholding 401 400\nholding 402 2\nholding 403 0\nholding 404 630\n");
                gateway.Handle.Communication.Tcp.GatewayPort = (ushort)m_StandIn.Port;
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VL, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "L1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, gateway.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                var cockpit = Open(device, "Overview").CockpitControl;

                device.CommunicationChannel.Connect();
                foreach (string channel in new[] { "Overview/Status", "Overview/MaxCurrent", "Overview/MaxCurrentPhase", "Overview/ParaIrA" })
                    Poll(device, channel);
                device.CommunicationChannel.Disconnect();

                Assert.Equal(CBStatus.StatusClosed, cockpit.GetChild<BreakerStatusDisplayControl>().GetChild<BreakerControl>().DisplayStatus & CBStatus.StatusAll);
                var value = cockpit.GetChild<BreakerCurrentBarDisplayControl>().GetChild<BreakerCurrentBarControl>().CBStatusValue;
                Assert.Equal(new object[] { 400.0, "L2", 630.0 }, new object[] { (double)value.CurrentValue, value.PhaseValue, (double)value.LimitValue });
            });
        }

        /// <summary>A 3WL below a universal Modbus gateway: the gateway port typed in the gateway area of its Communication view is where it is asked; online, its overview shows the breaker closed.</summary>
        [Fact]
        public void Sentron3WLOverviewThroughTheGatewayPortSetInItsCommunicationView()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var gateway = NewDevice(TypeId.UMG, "unit any\nholding 400 18\n");
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WL, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "W1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, gateway.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                var workspace = Open(device, "Communication");
                var port = workspace.CockpitControl.Controls.Find("gatewayParameter", true).Single().Controls.Find("spinEditPort", true).Single();
                Assert.True(port.Visible && port.Parent.ClientRectangle.Contains(port.Bounds));
                port.Text = m_StandIn.Port.ToString();
                typeof(Control).GetMethod("OnValidated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(port, new object[] { EventArgs.Empty });
                ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Overview" });

                device.CommunicationChannel.Connect();
                Poll(device, "DS91/StatusBreaker");
                device.CommunicationChannel.Disconnect();

                Assert.Equal(CBStatus.StatusClosed, workspace.CockpitControl.GetChild<BreakerStatusDisplayControl>().GetChild<BreakerControl>().DisplayStatus & CBStatus.StatusAll);
            });
        }

        /// <summary>
        /// A 3VL below the gateway, its COM set to COM10: Load to PC in its message log view checks the breaker (type "SENTRON VL" at 21,
        /// COM11 as the COM21 read fails, trip unit name 27 at 2: an ETU10; Yes to the question takes COM and ETU over) and lists its five
        /// trips (codes at 201-221) and ten warnings (301-346), each with its S7 time.
        /// </summary>
        [Fact]
        public void Sentron3VLMessageLogViewListsItsTrips()
        {
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var map = new System.Text.StringBuilder("unit any\nholding 1 27\nholding 7 0\nholding 10 0\nholding 11 0\n");
                byte[] type = System.Text.Encoding.ASCII.GetBytes("SENTRON VL".PadRight(20, (char)0));
                for (int i = 0; i < 10; i++) map.Append($"holding {20 + i} {type[2 * i] << 8 | type[2 * i + 1]}\nholding {30 + i} 0\n");
                // code 1..10 and 12/01/2026 10:mm:00 as S7 DATE_AND_TIME (BCD), minute mm the slot's number
                for (int slot = 0; slot < 15; slot++)
                {
                    int first = slot < 5 ? 200 + 5 * slot : 300 + 5 * (slot - 5), minute = slot / 10 * 16 + slot % 10;
                    map.Append($"holding {first} {slot % 5 + 1}\nholding {first + 1} {0x2612}\nholding {first + 2} {0x0110}\nholding {first + 3} {minute << 8}\nholding {first + 4} 2\n");
                }
                var gateway = NewDevice(TypeId.UMG, map.ToString());
                gateway.Handle.Communication.Tcp.GatewayPort = (ushort)m_StandIn.Port;
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VL, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "L1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, gateway.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                device.ParameterSetProperties.Get<IProperty>("COM").SetValueRaw(0);
                var view = Open(device, "Message").CockpitControl.GetChild<MessageLogDisplayControl>();

                ((DevExpress.XtraBars.BarButtonItem)typeof(MessageLogDisplayControl).GetField("barButtonItemUpload", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view)).PerformClick();

                var grid = (DevExpress.XtraGrid.Views.Grid.GridView)view.GetChild<DevExpress.XtraGrid.GridControl>().MainView;
                var times = Enumerable.Range(0, grid.RowCount).Select(row => grid.GetRowCellDisplayText(row, "DateTime")).OrderBy(x => x);
                Assert.Equal(Enumerable.Range(0, 15).Select(x => $"12/01/2026 10:{x:00}:00"), times);
                Assert.Equal(new[] { "COM_COM11", "ETU10" }, new[] { "COM", "ETU" }.Select(x => device.ParameterSetProperties.Get<IProperty>(x)).Select(x => x.DropDownCollection.FindItemByValueMember(x.Value.ToString()).Name));
            });
        }

        /// <summary>
        /// A 3VL with a COM21 below the gateway: Ping checks the breaker at the COM21 registers (trip unit name 27 in the high byte at 3,
        /// modules at 8, 11 and 13); Yes to the question takes COM21 over.
        /// </summary>
        [Fact]
        public void Sentron3VLWithCom21AnswersPing()
        {
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var gateway = NewDevice(TypeId.UMG, "unit any\nholding 2 6912\nholding 7 0\nholding 10 0\nholding 12 0\n");
                gateway.Handle.Communication.Tcp.GatewayPort = (ushort)m_StandIn.Port;
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VL, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "L1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, gateway.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                DeviceAction action = null;
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["Ping"], x =>
                {
                    x.DisableProgressBar = true;
                    action = x;
                });

                Assert.False(action.Status.IsProblematic, action.Status.ToString());
                var com = device.ParameterSetProperties.Get<IProperty>("COM");
                Assert.Equal("COM_COM21", com.DropDownCollection.FindItemByValueMember(com.Value.ToString()).Name);
            });
        }

        /// <summary>A new 3WL (ETU45WT) of the open project: its trip curve view draws the curve from its protection parameters (Ir 1000 A, Isd 3000 A, Ii 8000 A).</summary>
        [Fact]
        public void TripCurveViewDrawsFromTheParameters()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3WL, "unit any\n");

                var chart = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>().TripCurveChart;

                // the L, S and I parts' pickups and the I part's end (15 Ii)
                var currents = chart.Series[0].GetPoints(chart.DataSource).Select(p => p.NumericalArgument).Distinct();
                Assert.Equal(new double[] { 1000, 3000, 8000, 120000 }, currents);
            });
        }

        /// <summary>A new 3WL with an ETU776 (any trip unit of its list has its variant): its trip curve view draws the curve from its parameters, and an Ir typed draws it again.</summary>
        [Fact]
        public void TripCurveViewOfA3WLWithAnotherTripUnitFollowsItsIr()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3WL, "unit any\n");
                device.ParameterSetProperties.Get<IProperty>("ETU").SetValue(7);
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();
                double[] Currents() => view.TripCurveChart.Series[0].GetPoints(view.TripCurveChart.DataSource).Select(p => p.NumericalArgument).Distinct().ToArray();

                Assert.Equal(new double[] { 1000, 3000, 8000, 120000 }, Currents());
                ((SiemensFloatSpinControl)typeof(TripCurveDisplayControl).GetField("spinControlIr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view)).EditValueReal = 2000;
                Assert.Equal(new double[] { 2000, 3000, 8000, 120000 }, Currents());
            });
        }

        /// <summary>A new 3VA (ETU860) in its trip curve view: each parameter field has its name, and the ETU shows below its caption (the caption is on top).</summary>
        [Fact]
        public void TripCurveViewNamesItsFields()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3VA, "unit any\n");
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();
                T Field<T>(string name) => (T)typeof(TripCurveDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);

                Assert.Equal(new[] { "Ir", "tr", "Isd", "tsd", "Ii" }, new[] { "Ir", "tr", "Isd", "tsd", "Ii" }.Select(x => Field<DevExpress.XtraLayout.LayoutControlItem>("layoutControlItem" + x).Text));
                // the ETU's caption takes its item's top row, above its value, which starts at the item's left edge as the order number's does
                Control order = Field<Control>("labelControlOrderNumber"), etu = Field<Control>("labelControlETU");
                Assert.Equal("ETU860", etu.Text);
                Assert.Equal(order.Left, etu.Left);
                Assert.True(etu.Top - order.Bottom >= Field<DevExpress.XtraLayout.LayoutControlItem>("layoutControlItemETU").TextSize.Height, $"{etu.Bounds} below {order.Bounds}");
            });
        }

        /// <summary>A new 3VA with its extended function box (xfb 2): arc flash reduction picked in its trip curve view shows Ii (ARC) in place of Ii,
        /// at its default, and the curve is drawn to it.</summary>
        [Fact]
        public void TripCurveViewTakesTheArcFlashReductionPicked()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3VA, "unit any\n");
                device.ParameterSetProperties.Get<IProperty>("Configuration/xfb").SetValue(2);
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();
                T Field<T>(string name) => (T)typeof(TripCurveDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);

                Field<DevExpress.XtraEditors.RadioGroup>("radioGroupMMB300").SelectedIndex = 1;
                Application.DoEvents();
                Assert.Equal(new[] { DevExpress.XtraLayout.Utils.LayoutVisibility.Always, DevExpress.XtraLayout.Utils.LayoutVisibility.Never },
                    new[] { "layoutControlItemIiARC", "layoutControlItemIi" }.Select(x => Field<DevExpress.XtraLayout.LayoutControlItem>(x).Visibility).ToArray());
                // Ii (ARC) shows its default (1500 A) and the curve is drawn to it
                Assert.Equal(1500, Field<SiemensFloatSpinControl>("spinControlIiARC").EditValueReal);
                Assert.Contains(1500, view.TripCurveChart.Series[0].GetPoints(view.TripCurveChart.DataSource).Select(p => p.NumericalArgument).ToArray());
            });
        }

        /// <summary>
        /// A 3VA (ETU 4.2, no EFB, market value 1) behind a COM800 4.2 with its COM060 at 4.2: Upload configuration reads the arc flash box
        /// (AFB_AVAILABLE, set register 1107) and the device has it (xfb 2, MMB), so its trip curve offers arc flash reduction; Ii (ARC) is read
        /// with the other protection parameters (set registers 131-138).
        /// </summary>
        [Fact]
        public void UploadFindsTheArcFlashBox()
        {
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // the ETU's and the COM060's I&M 0 (1001-1027, 1201-1227): order and serial number, firmware V4.2
                string Im0(int address, string order, int hardware)
                {
                    var text = System.Text.Encoding.ASCII.GetBytes(order.PadRight(20) + "SN0001".PadRight(16));
                    return string.Concat(Enumerable.Range(0, 27).Select(i => $"holding {address + i} 0\n")) + string.Concat(Enumerable.Range(0, 18).Select(i => $"holding {address + 1 + i} {text[2 * i] << 8 | text[2 * i + 1]}\n")) +
                        $"holding {address + 19} {hardware}\nholding {address + 20} {'V' << 8 | 4}\nholding {address + 21} {2 << 8}\n";
                }
                var map = "unit any\nholding 530 0\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\nholding 1106 1\n" +
                    Im0(1000, "3VA2110-5KQ32-0AA0", 0) + Im0(1200, "3VA9987-0TB10", 1) +
                    "holding 130 250\nholding 131 10\nholding 132 0\nholding 133 1250\nholding 134 15820\nholding 135 52429\nholding 136 3000\nholding 137 2500\nholding 510 0\n";
                var com800 = NewDevice(TypeId.COM800, map);
                com800.ParameterSetProperties.Get<IProperty>("Firmware").SetValue("4.2");
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "3VA", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, com800.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                DeviceAction upload = null;
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["UploadConfiguration"], x =>
                {
                    x.DisableProgressBar = true;
                    x.IsQuiet = true;
                    upload = x;
                });

                Assert.False(upload.Status.IsProblematic || upload.Status.IsCancelled, upload.Status.ToString());
                Assert.Equal(2, device.ParameterSetProperties.Get<IProperty>("Configuration/xfb").Value.ToInt());
                // the ETU's firmware 4.2 is its variant's, not taken over as another
                Assert.Equal("4.2", device.ParameterSetProperties.Get<IProperty>("Firmware").Value.ToString());
                Assert.Equal(2500, device.ParameterSetProperties.Get<IProperty>("INST_II_ARC_A").Value.ToInt());
            });
        }

        /// <summary>A 3VA's trip curve view with arc flash reduction picked: the field entered shows its name beside its range in the status line, and the Ii (ARC) field leaves room for its whole caption.</summary>
        [Fact]
        public void TripCurveViewShowsTheFieldsNameBesideItsRange()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3VA, "unit any\n");
                device.ParameterSetProperties.Get<IProperty>("Configuration/xfb").SetValue(2);
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();
                T Field<T>(string name) => (T)typeof(TripCurveDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                Field<DevExpress.XtraEditors.RadioGroup>("radioGroupMMB300").SelectedIndex = 1;
                Application.DoEvents();

                var spin = Field<SiemensFloatSpinControl>("spinControlIiARC");
                spin.Focus();
                Application.DoEvents();
                Control title = Field<Control>("lblPropertyTitle"), range = Field<Control>("lblPropertyDescription");
                Assert.Equal("IiARC", title.Text);
                Assert.True(title.Right < range.Left, $"{title.Bounds} {range.Bounds}");
                // the group's items start where the arc flash picker (its caption on top) starts
                var caption = Field<DevExpress.XtraLayout.LayoutControlItem>("layoutControlItemIiARC").Text;
                Assert.True(spin.Left - Field<Control>("radioGroupMMB300").Left >= TextRenderer.MeasureText(caption, spin.Parent.Font).Width, $"{spin.Left} {caption}");
            });
        }

        /// <summary>A new 3WL's trip curve view shows tr (s) and tsd (ms) within their limits, and its Sync writes them into the project as shown.</summary>
        [Fact]
        public void TripCurveViewKeepsTheTimesItSyncs()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3WL, "unit any\n");
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();

                ((DevExpress.XtraBars.BarButtonItem)typeof(TripCurveDisplayControl).GetField("barButtonItemSync", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view)).PerformClick();

                var shown = view.TripCurveParameter;
                Assert.Equal(new double[] { 10, 2, 30, 100, 100, 400 }, new[] { shown.LParam.Tr, shown.LParam.TrMin, shown.LParam.TrMax, shown.SParam.Tsd, shown.SParam.TsdMin, shown.SParam.TsdMax });
                Assert.Equal(new double[] { 10, 100 }, new[] { "ParatrA", "ParatsdA" }.Select(x => device.ParameterSetProperties.Get<IProperty>(x).Value.ToDouble()));
            });
        }

        /// <summary>A trip time of 50 µs, as the trip curve view's labels show it: 0.050 ms.</summary>
        [Fact]
        public void TripCurveTimeUnderAMillisecondShowsItsMicroseconds()
        {
            Assert.Matches(@"^0\D050 ms$", StringFormatter.FormatTime(0.00005));
        }

        /// <summary>A long-time part with the EI curve (Ir 1000 A, tr 1 s): the current it gives for its own trip time at 3000 A is 3000 A.</summary>
        [Fact]
        public void TripCurveLongTimeEICurveGivesTheCurrentOfItsTime()
        {
            var l = new LParams(new BasicParameters { In = 1000, Ir = 1000 }) { Tr = 1, TripCurve = TripCurveExponent.EI };

            Assert.Equal(3000, l.GetCurrent(l.GetTime(3000)), 6);
        }

        /// <summary>A 3VA with a motor protection trip unit whose tripping class is picked (class 20 of 10, 20 and 30): its trip curve names that class.</summary>
        [Fact]
        public void TripCurveOfAMotorProtectionNamesItsTrippingClass()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3VA, "unit any\n");
                device.ParameterSetProperties.Get<IProperty>("ParatrA").SetValue(20);
                var strategy = new MotorTcStrategy((Siemens.Automation.PMC.Business.Devices.MCCB.MCCBDevice)device);
                typeof(TripCurveStrategy).GetField("m_Device", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(strategy, device);
                var parameters = new TripCurveParameters("");

                parameters.Init(strategy, TripCurveParameterSet.A);

                Assert.Equal("20", parameters.GetTrippingClassName());
            });
        }

        /// <summary>A 3VA's rules for a motor protection trip unit with its tripping class picked; the class and tp are read from tr's property.</summary>
        private class MotorTcStrategy : TripCurveStrategy3VA
        {
            public MotorTcStrategy(Siemens.Automation.PMC.Business.Devices.MCCB.MCCBDevice device) : base(device) { }
            public override bool IsMotorProtectionEtu => true;
            public override bool IsMotorProtectionTcSelected => true;
            public override TripCurveProperty GetProperty(string compareId) => compareId.StartsWith("MP_") ? new TrippingClasses(base.GetProperty("ParatrA")) : base.GetProperty(compareId);

            /// <summary>tr's property offering the tripping classes 10, 20 and 30.</summary>
            private class TrippingClasses : TripCurveProperty
            {
                private readonly TripCurveProperty m_Tr;
                public TrippingClasses(TripCurveProperty tr) { m_Tr = tr; }
                public override double Min => m_Tr.Min;
                public override double Max => m_Tr.Max;
                public override double Step => m_Tr.Step;
                public override MotorProtectionTrippingClasses MotorProtectionTrippingClasses => Siemens.Automation.PMC.MotorProtectionTrippingClasses.CreateFromArray(new[] { 10, 20, 30 });
                public override double[] RotarySwitchValues => m_Tr.RotarySwitchValues;
                public override string[] RotarySwitchValuesDisplay => m_Tr.RotarySwitchValuesDisplay;
                public override bool IsVisible => m_Tr.IsVisible;
                public override string Text => m_Tr.Text;
                public override string Unit => m_Tr.Unit;
                public override IParameterSetItemValue Value => m_Tr.Value;
                public override IProperty ToProperty() => m_Tr.ToProperty();
                public override IDeviceProperty ToDeviceProperty() => m_Tr.ToDeviceProperty();
            }
        }

        /// <summary>
        /// A 3WL on Modbus TCP: its trip curve view's Load to device (after the device validation) writes the parameters as shown into
        /// the breaker (set registers 131-137: Ir, tr, I4t switch, Isd, tsd, I2t switch, Ii).
        /// </summary>
        [Fact]
        public void TripCurveViewLoadsTheParametersToTheDevice()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // set registers 1-17 as the device validation reads them (see the waveform view's test), the parameters at 131-137
                var device = NewDevice(TypeId.Sentron3WL, string.Concat(Enumerable.Range(0, 17).Concat(Enumerable.Range(130, 7)).Select(r => $"holding {r} 0\n")) +
                    "unit any\nholding 1 4\nholding 10 1\nholding 12 1\nholding 13 1\nholding 14 13361\nholding 15 12336\n");
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();

                // the user confirms the download (OK in the message box that asks)
                var user = new Timer { Interval = 200 };
                user.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(x => x.Text == device.Text).SelectMany(x => x.Controls.OfType<Button>()).FirstOrDefault(x => x.Text == "OK")?.PerformClick();
                user.Start();
                ((DevExpress.XtraBars.BarButtonItem)typeof(TripCurveDisplayControl).GetField("barButtonItemLoadToDevice", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view)).PerformClick();
                user.Dispose();

                Assert.Equal(new ushort[] { 1000, 10, 0, 3000, 100, 0, 8000 }, Enumerable.Range(130, 7).Select(r => m_StandIn.HoldingRegisters[(ushort)r]).ToArray());
            });
        }

        /// <summary>
        /// A new 3WL's trip curve view: Ir typed beyond its range (99999, range 400...4000 A) reads its limit once the user tabs on, and
        /// the curve is drawn from it; an emptied Isd shows its value again.
        /// </summary>
        [Fact]
        public void TripCurveViewBringsTypedValuesIntoTheirLimits()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3WL, "unit any\n");
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();
                T Field<T>(string name) => (T)typeof(TripCurveDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                // the user types into the field's box, then the focus goes on
                void Type(string field, string text)
                {
                    var box = Field<Control>(field).Controls.OfType<TextBox>().Single();
                    box.Focus();
                    box.Text = text;
                    view.TripCurveChart.Focus();
                    Application.DoEvents();
                }

                Type("spinControlIr", "99999");
                Type("spinControlIsd", "");

                Assert.Equal(new[] { "4000", "3000" }, new[] { "spinControlIr", "spinControlIsd" }.Select(x => Field<Control>(x).Controls.OfType<TextBox>().Single().Text).ToArray());
                Assert.Equal(new double[] { 4000, 3000 }, new[] { view.TripCurveParameter.LParam.Ir, view.TripCurveParameter.SParam.Isd });
                // Ir at 4000 A lies beyond Isd: the curve runs from the S part's pickup (3000 A) through the I part's (8000 A) to its end
                Assert.Equal(new double[] { 3000, 8000, 120000 }, view.TripCurveChart.Series[0].GetPoints(view.TripCurveChart.DataSource).Select(p => p.NumericalArgument).Distinct().ToArray());
            });
        }

        /// <summary>A new 3VA's trip curve view keeps the Ir typed (250 A to 400 A) when the user goes to its Communication view and back, and draws the curve from it.</summary>
        [Fact]
        public void TripCurveViewKeepsItsEditsWhenShownAgain()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3VA, "unit any\n");
                var workspace = Open(device, "TripCurve");
                var view = workspace.CockpitControl.GetChild<TripCurveDisplayControl>();
                var box = ((Control)typeof(TripCurveDisplayControl).GetField("spinControlIr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view)).Controls.OfType<TextBox>().Single();
                box.Focus();
                box.Text = "400";
                view.TripCurveChart.Focus();
                Application.DoEvents();

                ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Communication" });
                ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "TripCurve" });

                view = workspace.CockpitControl.GetChild<TripCurveDisplayControl>();
                Assert.Equal(400, view.TripCurveParameter.LParam.Ir);
                Assert.Equal(400, view.TripCurveChart.Series[0].GetPoints(view.TripCurveChart.DataSource).First().NumericalArgument);
            });
        }

        /// <summary>A new 3WL's trip curve view: I4t ticked and synced into the project reads back ticked after a Reset and draws I⁴t; unticked, I²t.</summary>
        [Fact]
        public void TripCurveViewOfA3WLKeepsItsI4tSwitch()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3WL, "unit any\n");
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();
                T Field<T>(string name) => (T)typeof(TripCurveDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                var i4t = Field<DevExpress.XtraEditors.CheckEdit>("checkEditI4t");

                foreach (var ticked in new[] { true, false })
                {
                    i4t.Checked = ticked;
                    Field<DevExpress.XtraBars.BarButtonItem>("barButtonItemSync").PerformClick();
                    Field<DevExpress.XtraBars.BarButtonItem>("barButtonItemReset").PerformClick();

                    Assert.Equal(ticked, i4t.Checked);
                    Assert.Equal(ticked ? TripCurveExponent.I4T : TripCurveExponent.I2T, view.TripCurveParameter.LParam.TripCurve);
                }
            });
        }

        /// <summary>
        /// A 3WL10 (ETU650) on Modbus TCP, read from input registers after the breaker's check: online, its overview shows the breaker
        /// closed and connected (status 401: switching state in bits 0-5, connected bit 9; supply present 403, open/close enabled 405).
        /// </summary>
        [Fact]
        public void Sentron3WL10StatusViewShowsTheBreakersState()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                // the breaker is read by a serial master over Modbus TCP, with the serial timeout the main window sets from its settings
                int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
                KernelSettings.Default.TimeoutForModbusRtu = 10000;
                // the breaker check: its name (set registers 2001-2010), slave id 142 and execution 1 (an ETU650), 3 poles, 400 A
                byte[] name = System.Text.Encoding.ASCII.GetBytes("3WL1006-2AE1".PadRight(20, (char)0));
                var map = string.Concat(Enumerable.Range(0, 10).Select(i => $"input {2000 + i} {name[2 * i] << 8 | name[2 * i + 1]}\n")) +
                    string.Concat(Enumerable.Range(2010, 35).Select(i => $"input {i} {(i == 2018 ? 142 : i == 2019 ? 1 : i == 2020 ? 3 : i == 2021 ? 400 : 0)}\n")) +
                    "unit any\ninput 400 514\ninput 401 0\ninput 402 1\ninput 403 0\ninput 404 0\n";
                var device = NewDevice(TypeId.Sentron3WL10, map);
                // the device interface as the user sets it in the breaker's communication view (it takes the default port)
                device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
                device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
                var status = Open(device, "Overview").CockpitControl.GetChild<BreakerStatusDisplayControl>();

                try
                {
                    device.CommunicationChannel.Connect();
                    foreach (string channel in new[] { "STATUS_GLOBAL_1_DLOG", "STATUS_FLAGS_1_DLOG", "UnitConfigurationChannel" })
                        Poll(device, channel);
                    device.CommunicationChannel.Disconnect();
                }
                finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }

                var breaker = status.GetChild<BreakerControl>();
                Assert.Equal(CBStatus.StatusClosed | CBStatus.PositionConnected, breaker.DisplayStatus);
                Assert.Equal("Connected. Closed.", breaker.DisplayStatusText);
            });
        }

        /// <summary>A new 3WL10 (ETU320, rotary switches, In 400 A): its trip curve view draws the curve from its protection parameters (Ir 1 In, Isd 3 In, Ii 10 In).</summary>
        [Fact]
        public void Sentron3WL10TripCurveViewDrawsFromTheParameters()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3WL10, "unit any\n");

                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();

                // the L, S and I parts' pickups and the I part's end (15 Ii)
                var currents = view.TripCurveChart.Series[0].GetPoints(view.TripCurveChart.DataSource).Select(p => p.NumericalArgument).Distinct();
                Assert.Equal(new double[] { 400, 1200, 4000, 60000 }, currents);
                Assert.True(view.TripCurveStrategy.IsRotarySwitchEtu);
                Assert.Equal(new[] { 400, 10, 1200, 0.1, 4000 }, new[] { view.TripCurveParameter.LParam.Ir, view.TripCurveParameter.LParam.Tr, view.TripCurveParameter.SParam.Isd, view.TripCurveParameter.SParam.Tsd, view.TripCurveParameter.IParam.Ii });
            });
        }

        /// <summary>A new 3WL10 with an ETU650 and both parameter sets: its trip curve view offers the named characteristics; the one picked, in set A and then in set B, is synced into that set's curve type.</summary>
        [Fact]
        public void Sentron3WL10TripCurveViewSetsTheCurveTypePicked()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice(TypeId.Sentron3WL10, "unit any\n");
                // in its properties: ETU650, dual protection setting on
                device.ParameterSetProperties.Get<IProperty>("EtuType").SetValue(3);
                device.ParameterSetProperties.Get<IProperty>("UNIT_CONFIGURATION_3/UNIT_CONFIGURATION_3_BITFIELD_UNIT_CONFIGURATION_3_DUAL_SETTING").SetValue(1);
                var view = Open(device, "TripCurve").CockpitControl.GetChild<TripCurveDisplayControl>();
                T Field<T>(string name) => (T)typeof(TripCurveDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                var curveType = Field<DevExpress.XtraEditors.RadioGroup>("radioGroupLCurveType");

                Assert.Equal(new[] { "I²t", "Inverse", "Very inverse", "Extr. inverse", "I⁴t" }, curveType.Properties.Items.Select(x => x.Description));
                curveType.SelectedIndex = 2;
                Field<DevExpress.XtraBars.BarButtonItem>("barButtonItemSync").PerformClick();
                Field<DevExpress.XtraEditors.RadioGroup>("radioGroupParameterSet").SelectedIndex = 1;
                curveType.SelectedIndex = 4;
                Field<DevExpress.XtraBars.BarButtonItem>("barButtonItemSync").PerformClick();

                Assert.Equal(TripCurveParameterSet.B, view.ParameterSetInUse);
                Assert.Equal(new[] { 2, 4 }, new[] { "L_CURVE_TYPE_A", "L_CURVE_TYPE_B" }.Select(x => device.ParameterSetProperties.Get<IProperty>(x).Value.ToInt()));
            });
        }

        /// <summary>
        /// A 3WL with a recorded waveform: its waveform view's Upload, with IL1 ticked for waveform A, asks the device for each
        /// block of the channel and shows the samples read from the waveform storage, with the trigger time read afterwards.
        /// </summary>
        [Fact]
        public void WaveformViewLoadsTheRecordedWaveform()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // set registers 1-17 as the 3WL's device validation reads them (trip unit 4, a COM35 module, writes allowed);
                // block ready (bit 4 of set register 423), the samples (425-488), VT secondary 100 V, rated 400 V, star
                // connection (491-493), the trigger settings (494-495) and waveform A's trigger time (497-500: 2026-01-12 10:30:00.500)
                var device = NewDevice(TypeId.Sentron3WL, WaveformMap);
                var view = Open(device, "Waveform").CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl>();
                var fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var type = typeof(Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl);

                ((DevExpress.XtraBars.BarEditItem)type.GetField("barEditItemIL1A", fields).GetValue(view)).EditValue = true;
                ((DevExpress.XtraBars.BarItem)type.GetField("barButtonItemUploadA", fields).GetValue(view)).PerformClick();

                // the last block's request: channel IL1 (0x100) at sample 14 * 118 - 118
                Assert.Equal(new ushort[] { 0x100, 1534 }, new[] { m_StandIn.HoldingRegisters[420], m_StandIn.HoldingRegisters[421] });
                var chart = (DevExpress.XtraCharts.ChartControl)type.GetField("chartControlA", fields).GetValue(view);
                var waveform = (Siemens.Automation.PMC.Controls.Cockpits.Waveform.Waveform)chart.Series["IL1"].DataSource;
                Assert.Equal(14 * 62 - 3, waveform.Values.Count);
            });
        }

        private static readonly string WaveformMap = string.Concat(Enumerable.Range(0, 505).Select(r => $"holding {r} {(r >= 424 && r < 488 ? r : 0)}\n")) +
            "unit any\nholding 1 4\nholding 10 1\nholding 12 1\nholding 13 1\nholding 14 13361\nholding 15 12336\n" +
            "holding 422 16\nholding 491 40000\nholding 492 256\nholding 493 257\nholding 496 9729\nholding 497 4624\nholding 498 12288\nholding 499 20480\n";

        /// <summary>
        /// A 3WL's uploaded waveform A: the mouse moves over the chart without an error; the chart menu's Show measure lines draws
        /// two lines at 250 and 750 ms, the end line dragged to the left moves and the duration shown follows it; a click on the IL1
        /// curve selects its legend row, and a click on that row's Visible check box hides the curve.
        /// </summary>
        [Fact]
        public void WaveformViewMeasureLinesAndLegendFollowTheMouse()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var view = Open(NewDevice(TypeId.Sentron3WL, WaveformMap), "Waveform").CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl>();
                Func<string, object> field = name => typeof(Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                ((DevExpress.XtraBars.BarEditItem)field("barEditItemIL1A")).EditValue = true;
                ((DevExpress.XtraBars.BarItem)field("barButtonItemUploadA")).PerformClick();
                var chart = (DevExpress.XtraCharts.ChartControl)field("chartControlA");
                var diagram = (DevExpress.XtraCharts.SwiftPlotDiagram)chart.Diagram;
                Action<string, Control, EventArgs> input = (name, control, e) => control.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
                Func<double, int> xOf = ms => Enumerable.Range(0, chart.Width).First(x => diagram.PointToDiagram(new System.Drawing.Point(x, chart.Height / 2)).NumericalArgument >= ms);
                chart.Refresh();
                for (int x = 0; x < chart.Width; x += 20)
                    input("OnMouseMove", chart, new MouseEventArgs(MouseButtons.None, 0, x, chart.Height / 2, 0));

                ((DevExpress.XtraBars.BarItem)field("bCIShowLinesA")).PerformClick();
                chart.Refresh();
                var end = diagram.AxisX.ConstantLines.GetConstantLineByName("MeasureEndA");
                Assert.Equal(new object[] { 250.0, 750.0 }, new[] { diagram.AxisX.ConstantLines.GetConstantLineByName("MeasureStartA").AxisValue, end.AxisValue });
                Assert.Same(end, chart.CalcHitInfo(xOf(750), chart.Height / 2).ConstantLine);
                input("OnMouseDown", chart, new MouseEventArgs(MouseButtons.Left, 1, xOf(750), chart.Height / 2, 0));
                input("OnMouseMove", chart, new MouseEventArgs(MouseButtons.Left, 0, xOf(500), chart.Height / 2, 0));
                input("OnMouseUp", chart, new MouseEventArgs(MouseButtons.Left, 1, xOf(500), chart.Height / 2, 0));
                Assert.InRange((double)end.AxisValue, 495, 505);
                Assert.EndsWith($":{(double)end.AxisValue - 250:f2}ms", chart.AnnotationRepository.OfType<DevExpress.XtraCharts.TextAnnotation>().Single(x => x.Name == "DurationA").Text);

                var legend = (DevExpress.XtraGrid.Views.Grid.GridView)field("gridViewA");
                legend.FocusedRowHandle = 2;
                chart.Refresh();
                int middle = xOf(500) + 7;
                var onCurve = Enumerable.Range(0, chart.Height).Select(y => new System.Drawing.Point(middle, y)).First(p => chart.CalcHitInfo(p).Series == chart.Series["IL1"]);
                input("OnMouseClick", chart, new MouseEventArgs(MouseButtons.Left, 1, onCurve.X, onCurve.Y, 0));
                Assert.Equal(0, legend.FocusedRowHandle);
                var rows = ((Control)field("legendA")).GetChildren<DataGridView>().Single();
                Assert.IsType<DataGridViewCheckBoxCell>(rows.Rows[0].Cells[0]);
                input("OnCellClick", rows, new DataGridViewCellEventArgs(0, 0));
                Assert.False(chart.Series["IL1"].Visible);
            });
        }

        /// <summary>
        /// A 3WL whose waveform A is recording: its waveform view's Start reads the metering status and trigger settings, and once the user
        /// confirms, writes the trigger settings (the chosen pre-triggers: A high byte, B low byte) and the two start commands.
        /// </summary>
        [Fact]
        public void WaveformViewStartsTheRecording()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var feedback = new TestFeedback { Answer = DialogResult.Yes };
                AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // set registers 1-17 as the device validation reads them (see above), the metering status (414: waveform A
                // running), the trigger settings (494-495) and the metering command (496)
                var device = NewDevice(TypeId.Sentron3WL, string.Concat(Enumerable.Range(0, 17).Select(r => $"holding {r} 0\n")) + "unit any\nholding 1 4\n" +
                    "holding 10 1\nholding 12 1\nholding 13 1\nholding 14 13361\nholding 15 12336\nholding 413 1\nholding 493 257\nholding 494 0\nholding 495 0\n");
                var view = Open(device, "Waveform").CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl>();
                var fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var type = typeof(Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl);
                ((DevExpress.XtraEditors.TrackBarControl)type.GetField("trackBarControlPreTriggerA", fields).GetValue(view)).Value = 3;
                ((DevExpress.XtraEditors.TrackBarControl)type.GetField("trackBarControlPreTriggerB", fields).GetValue(view)).Value = 7;

                ((DevExpress.XtraBars.BarItem)type.GetField("barButtonItemStartAB", fields).GetValue(view)).PerformClick();
                Runtime.Instance.StartRuntime(false);

                Assert.Single(feedback.Messages);
                Assert.Equal(new ushort[] { 3 * 256 + 7, 0x0111 }, new[] { m_StandIn.HoldingRegisters[494], m_StandIn.HoldingRegisters[495] });
            });
        }

        /// <summary>The 3WL waveform view's channel check boxes on its toolbars show their captions (IL1 ... UL3N), and a click on IL1 on each ticks that waveform's channel.</summary>
        [Fact]
        public void WaveformViewToolbarShowsTheChannelCaptions()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var view = Open(NewDevice(TypeId.Sentron3WL, "unit any\n"), "Waveform").CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl>();
                var entries = view.GetChildren<ToolStrip>().SelectMany(x => x.Items.Cast<ToolStripItem>()).ToList();

                Assert.Equal(2, entries.Count(x => x.Text == "UL3N"));
                Assert.DoesNotContain(entries, x => x.Text == "False");
                foreach (var entry in entries.Where(x => x.Text == "IL1"))
                    entry.PerformClick();
                var type = typeof(Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl);
                Assert.All(new[] { "barEditItemIL1A", "barEditItemIL1B" }, x => Assert.Equal(true, ((DevExpress.XtraBars.BarEditItem)type.GetField(x, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view)).EditValue));
            });
        }

        /// <summary>
        /// The 3WL waveform view's trigger events (the device's event n is the combo's item n - 1) are the ones its waveform files name
        /// by the waveform language pack: event 1 is the pack's first trigger, and no two items are alike.
        /// </summary>
        [Fact]
        public void WaveformViewTriggerEventsAreTheLanguagePacksTriggers()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var view = Open(NewDevice(TypeId.Sentron3WL, "unit any\n"), "Waveform").CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl>();
                var combo = (DevExpress.XtraEditors.ComboBoxEdit)typeof(Siemens.Automation.PMC.Controls.Cockpits.Waveform.WaveformDisplayControl)
                    .GetField("comboBoxEditTriggerA", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);
                var items = combo.Properties.Items.Cast<object>().Select(x => (string)x).ToArray();

                var pack = Siemens.Automation.PMC.Utils.VersionedLanguagePacks.VersionedLanguagePackFactory.Create(Siemens.Automation.PMC.Utils.VersionedLanguagePacks.VersionedLanguagePackFactory.Name.Waveform);
                Assert.True(pack.IsKey(new Siemens.Automation.PMC.Utils.VersionedLanguagePacks.StringWithCultureInfo(items[0], pack), "Waveform_Trigger_TripUnbalanceVoltage"));
                Assert.Equal(42, items.Where(x => !string.IsNullOrEmpty(x)).Distinct().Count());
            });
        }

        /// <summary>A 3VA behind a COM800 with two trips in its trip log file: its trip log view's Upload (the breaker's differing configuration taken over) reads the file and lists the trips, newest first, in its grid (OID, type and text).</summary>
        [Fact]
        public void TripLogViewListsTheTrips()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var feedback = new TestFeedback { Answer = DialogResult.Yes };
                AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // the breaker's identification (set registers 1101-1106: market, frame 160 A, ETU860, In 100 A, 3 poles, no EFB), its
                // ETU's I&M 0 (at 1001: order number, serial number, firmware V4.1) and COM state 0 (531), trip log counter (501)
                var im0 = new ushort[27];
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3VA2110-5KQ32-0AA0".PadRight(20) + "SN0001".PadRight(16));
                for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
                im0[20] = 'V' << 8 | 4;
                im0[21] = 1 << 8;
                var map = "unit any\nholding 500 2\nholding 530 0\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\n" +
                    string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")) +
                    // the trip log file (device 1, stream 3): each trip its oid, reason, temperature, PS1, selector (timestamp), the time, CRC
                    "file 1 3 02 00 23 19 E8 03 08 40 2A A4 69 00 00 00 00 0E 14\nfile 1 3 01 00 01 1E 40 1F 08 08 0F 7F 69 00 00 00 00 8E F4\n";
                var com800 = NewDevice(TypeId.COM800, map);
                // the user drops a 3VA from the library onto the COM800 in the gateway topology
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "3VA", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, com800.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                var log = Open(device, "TripLog").CockpitControl.GetChild<TripLogDisplayControl>();

                ((DevExpress.XtraBars.BarButtonItem)typeof(TripLogDisplayControl).GetField("barButtonItemUpload", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(log)).PerformClick();

                Assert.Equal(new uint[] { 2, 1 }, log.MessageLogEntries.Select(x => x.OID.Value).ToArray());
                Assert.Equal(new[] { TripLogReason.CausationType.TripLongTime, TripLogReason.CausationType.TripInstantaneous }, log.MessageLogEntries.Cast<TripLogEntry>().Select(x => x.Reason.Causation).ToArray());
                var grid = log.GetChild<DataGridView>();
                Assert.Equal(new[] { "OID", "Type", "Message" }, grid.Columns.Cast<DataGridViewColumn>().Select(x => x.HeaderText).ToArray());
                Assert.Equal(new object[] { "2", "1" }, grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[0].Value).ToArray());
            });
        }

        /// <summary>
        /// A 3VA trip as its trip log file holds it (an instantaneous trip at 30 °C, Ii 8000 A, with the MCCB trip info: the peak currents):
        /// its details show the temperature under General, Ii and the peak current of L1 under Current.
        /// </summary>
        [Fact]
        public void TripLogEntryDetailsShowTheTrip()
        {
            // oid 1, reason 1 (instantaneous), temperature 30, PS1 8000, selector MCCB trip info: PS2, PS3, RMS L1-GF, peak L1-GF, then the CRC
            var bytes = new byte[] { 1, 0, 1, 30, 0x40, 0x1F, 0x10 }.Concat(new byte[13]).Concat(new byte[] { 0xD0, 0x07 }).Concat(new byte[10]).ToArray();
            IMessageLogEntry trip = new TripLogEntry(bytes);

            var rows = trip.Details.Cast<PropertyGridProperty>().Select(x => x.Category + ": " + x.DisplayName + " = " + x.GetValue(x)).ToArray();
            Assert.Contains("General: Temperature (°C) = 30", rows);
            Assert.Contains(rows, x => x.StartsWith("Current: ") && x.EndsWith(" = 2000"));
        }

        /// <summary>
        /// A 3VA trip log holding one trip whose selector names a reference OID that is 0 (oid 1, instantaneous, 30 °C, PS1 8000,
        /// reference OID 0, then its CRC): the log reads that trip.
        /// </summary>
        [Fact]
        public void TripLogReadsATripWithReferenceOidZero()
        {
            var record = new byte[] { 1, 0, 1, 30, 0x40, 0x1F, 0x04, 0, 0, 0, 0 };
            var crc = Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils.Crc16.Calculate(record);
            var log = new TripLogEntries(record.Concat(new[] { (byte)(crc >> 8), (byte)crc }).ToArray());

            Assert.Equal(new uint[] { 1 }, log.Select(x => x.OID.Value).ToArray());
        }

        /// <summary>A 3VA's transformer test trip logged behind a COM800 named "COM800 {1}": its text names the COM800 as it is named.</summary>
        [Fact]
        public void TransformerTestTripNamesItsGatewayAsNamed()
        {
            Assert.Equal("Test trip by COM800 {1}", SnGEvent.GetTextBreakerTripped(new TripLogReason(12), true, "COM800 {1}"));
        }

        /// <summary>
        /// A 3VA behind a COM800: its message log view (Load to PC) reads the breaker's trip log and the COM800's switching log files and
        /// the event log records up to the last event oid, and lists them merged.
        /// </summary>
        [Fact]
        public void MessageLogViewOfA3VaListsItsEvents()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // as in the trip log view's test: the 3VA's identification, its ETU's I&M 0 and COM state; the last event oid (541) is 2
                var im0 = new ushort[27];
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3VA2110-5KQ32-0AA0".PadRight(20) + "SN0001".PadRight(16));
                for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
                im0[20] = 'V' << 8 | 4;
                im0[21] = 1 << 8;
                var map = "unit any\nholding 500 0\nholding 530 0\nholding 540 0\nholding 541 2\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\n" +
                    string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")) +
                    // one trip (the breaker's trip log file), an empty switching log (the COM800's, device 5 stream 1) and two
                    // "communication established" events (oid, reference, time, flags, context, event id 199, source, escort length)
                    "file 1 3 02 00 23 19 E8 03 08 40 2A A4 69 00 00 00 00 0E 14\nfile 5 1\n" +
                    "event 00 00 00 05 00 00 00 00 69 2A 40 00 00 00 00 00 00 00 00 00 00 C7 01 00\n" +
                    "event 00 00 00 06 00 00 00 00 69 2A 41 00 00 00 00 00 00 00 00 00 00 C7 01 00\n";
                var com800 = NewDevice(TypeId.COM800, map);
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "3VA", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, com800.Handle));
                var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                var log = Open(device, "Message").CockpitControl.GetChild<MessageLogDisplayControl>();

                ((DevExpress.XtraBars.BarButtonItem)typeof(MessageLogDisplayControl).GetField("barButtonItemUpload", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(log)).PerformClick();

                var rows = ((System.Collections.IEnumerable)log.GetChild<DevExpress.XtraGrid.GridControl>().DataSource).Cast<IMessageLogEntry>();
                Assert.Equal(new[] { "2 TripLogEntry", "5 ComEstablished", "6 ComEstablished" }, rows.Select(x => x.OID.Value + " " + (x is TripLogEntry ? "TripLogEntry" : ((MessageLogEntry)x).ID == EventId.ComEstablished ? "ComEstablished" : "other")).OrderBy(x => x).ToArray());
            });
        }

        /// <summary>A COM800 whose breaker map (changed once) holds a 3VA at unit address 3: online, its overview lists the breaker.</summary>
        [Fact]
        public void BdsOverviewListsTheBreakers()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                // the overview reads its list once a change is counted, and a read that times out on a busy machine is not repeated
                KernelSettings.Default.TimeoutForModbusTcp = 10000;
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // the first group of active breakers (set register 701, four slots of 38 bytes): unit address, order number, serial number, confirmed; empty slots 0xFF
                var map = new byte[152];
                for (int i = 0; i < 4; i++) map[38 * i] = 0xFF;
                map[0] = 3;
                System.Text.Encoding.ASCII.GetBytes("3VA9987-0UA00").CopyTo(map, 1);
                System.Text.Encoding.ASCII.GetBytes("SN0001").CopyTo(map, 21);
                map[37] = 1;
                var registers = string.Concat(Enumerable.Range(0, 76).Select(i => $"holding {700 + i} {map[2 * i] << 8 | map[2 * i + 1]}\n"));
                var com800 = NewDevice(TypeId.COM800, "unit any\nholding 600 1\n" + registers);
                var overview = Open(com800, "Overview").CockpitControl.GetChild<BdsOverviewDisplayControl>();

                Runtime.Instance.SetSelectedItems(new[] { com800 });
                Runtime.Instance.StartRuntime(true);
                var poll = (PollBreakerData)typeof(BdsOverviewDisplayControl).GetField("m_PollBreakerData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(overview);
                for (int i = 0; i < 1200 && !poll.Data.Any(); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Runtime.Instance.StartRuntime(false);

                var breaker = poll.Data.Single();
                Assert.Equal(new object[] { "3VA9987-0UA00", "SN0001", (ushort)3, BreakerState.Normal }, new object[] { breaker.OrderNumberComCan.Trim(), breaker.SerialNumberComCan.Trim(), breaker.ModbusAddress, breaker.State });
            });
        }

        /// <summary>
        /// An ATC6300's and a COM800's overview, closed with their window: none of the device's channels stays in the runtime's polling
        /// cycles, so a view that is gone neither polls its device when it is online again nor holds up the next device's poll.
        /// </summary>
        [Theory]
        [InlineData("ATC6300")]
        [InlineData("COM800")]
        public void ClosedOverviewLeavesNoChannelOfItsDeviceInThePolling(string family)
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                var device = NewDevice((TypeId)typeof(TypeId).GetField(family).GetValue(null), "unit any\n");
                Open(device, "Overview");
                m_Form.Close();
                m_Form = null;

                var cycles = (PollingCycles<int, TimeBasedPollingCycle>)typeof(Runtime).GetField("m_TimeBasedPollingCycles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Runtime.Instance);
                Assert.DoesNotContain(cycles.SelectMany(x => x.PollingJobs).SelectMany(x => x.GetChannels()), x => x.Device == device);
            });
        }

        /// <summary>A CDC whose device status changed, with a SMARTFUSE paired at unit 2: online, its overview lists the end device.</summary>
        [Fact]
        public void CdcOverviewListsTheEndDevices()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                // the overview reads its list once a change is counted, and a read that times out on a busy machine is not repeated
                KernelSettings.Default.TimeoutForModbusTcp = 10000;
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // the CDC's identification, device status of unit 1 (set register 801) changed, unit 2 paired (812), the end device's I&M 0 (1001): order and serial number
                var im0 = new ushort[27];
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3NA3801-0HA00".PadRight(20) + "SF0001".PadRight(16));
                for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
                var cdc = NewDevice(TypeId.CDC, "unit any\ndevid SIEMENS\ndevid 7KN Powercenter 1000\nholding 800 1\nholding 811 2\n" + string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")));
                var overview = Open(cdc, "Overview").CockpitControl.GetChild<CdcOverviewDisplayControl>();

                Runtime.Instance.SetSelectedItems(new[] { cdc });
                Runtime.Instance.StartRuntime(true);
                var poll = (PollEndDeviceData)typeof(CdcOverviewDisplayControl).GetField("m_PollEndDeviceData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(overview);
                for (int i = 0; i < 1200 && !poll.Data.Any(); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Runtime.Instance.StartRuntime(false);

                var device = poll.Data.Single();
                Assert.Equal(new object[] { "3NA3801-0HA00", "SF0001", (ushort)2 }, new object[] { device.OrderNumberComCan.Trim(), device.SerialNumberComCan.Trim(), device.ModbusAddress });
            });
        }

        /// <summary>
        /// A CDC with a SMARTFUSE paired at unit 2, mapped to the project's end device: the overview's Ping has the CDC make it
        /// signal itself (the ping command with its order and serial number written to the CDC).
        /// </summary>
        [Fact]
        public void CdcOverviewPingsTheEndDevice()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                KernelSettings.Default.TimeoutForModbusTcp = 10000;
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // as in the overview's test: unit 2 paired, its I&M 0; the ping command's registers (set register 1421, 18 registers)
                var im0 = new ushort[27];
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3NA3801-0HA00".PadRight(20) + "SF0001".PadRight(16));
                for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
                var cdc = NewDevice(TypeId.CDC, "unit any\ndevid SIEMENS\ndevid 7KN Powercenter 1000\nholding 800 1\nholding 811 2\n" + string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")) +
                    string.Concat(Enumerable.Range(1420, 18).Select(i => $"holding {i} 0\n")));
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.AUXCOM, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "F1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, cdc.Handle));
                var endDevice = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
                var overview = Open(cdc, "Overview").CockpitControl.GetChild<CdcOverviewDisplayControl>();

                Runtime.Instance.SetSelectedItems(new[] { cdc });
                Runtime.Instance.StartRuntime(true);
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var cards = (DevExpress.XtraGrid.Views.Layout.LayoutView)typeof(CdcOverviewDisplayControl).GetField("layoutViewBreaker", flags).GetValue(overview);
                for (int i = 0; i < 1200 && cards.RowCount == 0; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // online, the user maps the card to the project's device and selects it
                ((CdcOverviewDevice)cards.GetRow(0)).DeviceId = endDevice.ID;
                cards.SelectRow(0);

                var user = new Timer { Interval = 200 };
                user.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.OfType<SetBlinkingBox>().FirstOrDefault();
                    if (box == null || !box.Controls.OfType<Label>().Any(x => x.Text == "The device signals itself.")) return;
                    user.Stop();
                    box.Close();
                };
                user.Start();
                ((DevExpress.XtraBars.BarButtonItem)typeof(CdcOverviewDisplayControl).GetField("barButtonItemPing", flags).GetValue(overview)).PerformClick();
                user.Dispose();
                Runtime.Instance.StartRuntime(false);

                var written = string.Concat(Enumerable.Range(1420, 18).Select(i => (char)(m_StandIn.HoldingRegisters[(ushort)i] >> 8) + "" + (char)(m_StandIn.HoldingRegisters[(ushort)i] & 0xFF)));
                Assert.Equal(new[] { "3NA3801-0HA00", "SF0001" }, new[] { written.Substring(0, 20).Trim(' ', '\0'), written.Substring(20).Trim(' ', '\0') });
            });
        }

        /// <summary>
        /// A CDC with a SMARTFUSE paired at unit 2: online, the user types unit address 5 into the end device's unit-address
        /// cell of the overview and confirms it; the CDC is given the assign command with the device's order and serial number
        /// and the new address (set register 1401 on, the address last).
        /// </summary>
        [Fact]
        public void CdcOverviewAssignsTheUnitAddressTyped()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                KernelSettings.Default.TimeoutForModbusTcp = 10000;
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // as in the overview's test: unit 2 paired, its I&M 0; the assign command's registers (set register 1401, 19 registers)
                var im0 = new ushort[27];
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3NA3801-0HA00".PadRight(20) + "SF0001".PadRight(16));
                for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
                var cdc = NewDevice(TypeId.CDC, "unit any\ndevid SIEMENS\ndevid 7KN Powercenter 1000\nholding 800 1\nholding 811 2\n" + string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")) +
                    string.Concat(Enumerable.Range(1400, 38).Select(i => $"holding {i} 0\n")));
                var workspace = Open(cdc, "Overview");
                // the main window's docking and menus, whose open menus the assignment closes
                workspace.DockManager = new DevExpress.XtraBars.Docking.DockManager { Form = m_Form, MenuManager = new DevExpress.XtraBars.BarManager() };
                var overview = workspace.CockpitControl.GetChild<CdcOverviewDisplayControl>();

                Runtime.Instance.SetSelectedItems(new[] { cdc });
                Runtime.Instance.StartRuntime(true);
                var grid = overview.GetChild<DataGridView>();
                for (int i = 0; i < 1200 && grid.RowCount == 0; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // the user goes to the card's unit address, types 5 and confirms it (the overview takes an edit only while
                // it holds the focus, so its window is the active one, as a user's click makes it)
                for (int i = 0; i < 1200 && !grid.Focused; i++)
                {
                    m_Form.Activate();
                    grid.Focus();
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                grid.CurrentCell = grid.Rows[0].Cells["colUnitAddress"];
                Assert.True(grid.BeginEdit(true));
                grid.EditingControl.Text = "5";
                grid.EndEdit();
                for (int i = 0; i < 1200 && m_StandIn.HoldingRegisters[1418] == 0; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Runtime.Instance.StartRuntime(false);

                var written = string.Concat(Enumerable.Range(1400, 18).Select(i => (char)(m_StandIn.HoldingRegisters[(ushort)i] >> 8) + "" + (char)(m_StandIn.HoldingRegisters[(ushort)i] & 0xFF)));
                Assert.Equal(new object[] { "3NA3801-0HA00", "SF0001", (ushort)5 }, new object[] { written.Substring(0, 20).Trim(' ', '\0'), written.Substring(20).Trim(' ', '\0'), m_StandIn.HoldingRegisters[1418] });
            });
        }

        /// <summary>A CDC with a SMARTFUSE paired at unit 2 that the project lacks: online, the overview's Create device adds it below the CDC, at its unit address, mapped to its card.</summary>
        [Fact]
        public void CdcOverviewCreatesTheEndDevice()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                KernelSettings.Default.TimeoutForModbusTcp = 10000;
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var app = new TestApplication();
                m_Handler = app.ProjectHandler = new ProjectHandler(app);
                m_Handler.CreateProject(new NewProject("", "", "Plant"));
                // as in the overview's test: unit 2 paired, its I&M 0
                var im0 = new ushort[27];
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3NA3801-0HA00".PadRight(20) + "SF0001".PadRight(16));
                for (int i = 0; i < 18; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
                var cdc = NewDevice(TypeId.CDC, "unit any\ndevid SIEMENS\ndevid 7KN Powercenter 1000\nholding 800 1\nholding 811 2\n" + string.Concat(im0.Select((x, i) => $"holding {1000 + i} {x}\n")));
                var overview = Open(cdc, "Overview").CockpitControl.GetChild<CdcOverviewDisplayControl>();

                Runtime.Instance.SetSelectedItems(new[] { cdc });
                Runtime.Instance.StartRuntime(true);
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var cards = (DevExpress.XtraGrid.Views.Layout.LayoutView)typeof(CdcOverviewDisplayControl).GetField("layoutViewBreaker", flags).GetValue(overview);
                for (int i = 0; i < 1200 && cards.RowCount == 0; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // online, the user selects the card and creates its device
                cards.SelectRow(0);
                ((DevExpress.XtraBars.BarButtonItem)typeof(CdcOverviewDisplayControl).GetField("barButtonItemCreate", flags).GetValue(overview)).PerformClick();
                var mapped = ((CdcOverviewDevice)cards.GetRow(0)).DeviceId;
                Runtime.Instance.StartRuntime(false);

                var endDevice = m_Handler.Project.Index.Items.Single(x => x.TypeId == TypeId.SMARTFUSE);
                Assert.Equal(new object[] { cdc.ID, cdc.ID, 2, endDevice.ObjectId.ToGuid() }, new object[] { endDevice.ParentId.ToGuid(), endDevice.GatewayParentId.ToGuid(), endDevice.Communication.ModbusAddress, mapped });
            });
        }

        /// <summary>The 3WA's licence package in the project (1): its features view lists the package with its value.</summary>
        [Fact]
        public void FeaturesViewShowsThePackage()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var device = NewDevice(TypeId.Sentron3WA, "unit any\n");
                ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("Package"), 1)).Do();

                var features = Open(device, "Features").CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.Features.Features>();

                var rows = ((System.Collections.IEnumerable)features.GetChild<DevExpress.XtraGrid.GridControl>().DataSource).Cast<Siemens.Automation.PMC.Controls.Cockpits.Features.FeatureValue>().ToArray();
                Assert.Equal("Package", rows[0].Name);
                Assert.Equal("1", rows[0].Content);
            });
        }

        /// <summary>An ATC6300 with line 1's breaker closed and line 2's open: its overview shows both lines' breakers so.</summary>
        [Fact]
        public void AtcOverviewShowsTheLineBreakerStates()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                // the ATC's registers one below the set's addresses, low byte first: line 1's breaker closed bit (bit 0) set, line 2's clear; the controller in automatic mode (bit 2)
                var device = NewDevice(TypeId.ATC6300, "unit any\nholding 199 1024\nholding 200 256\nholding 201 0\n");
                var overview = Open(device, "Overview").CockpitControl.GetChild<ATCOverviewDisplayControl>();

                device.CommunicationChannel.Connect();
                Poll(device, "ControllerGeneralStatus");
                Poll(device, "Line1BreakerStatus");
                Poll(device, "Line2BreakerStatus");

                Assert.True(overview.IsBreaker1Closed);
                Assert.False(overview.IsBreaker2Closed);
                device.CommunicationChannel.Disconnect();
            });
        }

        /// <summary>An ATC6300's overview made from its set's display and given the workspace, as the cockpit page makes it, then closed (one) or disposed (the other) before a device was shown in it: each ends disposed, without an error.</summary>
        [Fact]
        public void AtcOverviewClosedBeforeShowingEndsDisposed()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var device = NewDevice(TypeId.ATC6300, "unit any\n");
                var display = device.GetParameterSet().GetCockpits()["Overview"].Items.OfType<Display>().Single();
                var workspace = new WorkspaceControl();
                var closed = display.CreateControl(false);
                var disposed = display.CreateControl(false);
                closed.Workbench = disposed.Workbench = workspace;

                closed.Close();
                disposed.Dispose();

                Assert.True(closed.IsDisposed && disposed.IsDisposed);
                workspace.Dispose();
            });
        }

        /// <summary>An ATC6300's and an ATC6500's overview: each alarm lamp (A01..., UA01...) lies inside the alarm tile, under no other tile.</summary>
        [Theory]
        [InlineData("ATC6300", 22)]
        [InlineData("ATC6500", 30)]
        public void AtcOverviewShowsEveryAlarmLamp(string family, int lamps)
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var device = NewDevice((TypeId)typeof(TypeId).GetField(family).GetValue(null), "unit any\n");
                var tile = Open(device, "Overview").CockpitControl.GetChild<ATCOverviewDisplayControl>().GetChild<Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.ATCAlarmTile>();

                Assert.Equal(lamps, tile.LedDisplays.Count);
                foreach (Control lamp in tile.LedDisplays.Values)
                {
                    var bounds = tile.Parent.RectangleToClient(lamp.RectangleToScreen(lamp.ClientRectangle));
                    Assert.True(tile.Bounds.Contains(bounds) && !tile.Parent.Controls.Cast<Control>().Any(x => x != tile && x.Visible && x.Bounds.IntersectsWith(bounds)), lamp.Text);
                }
            });
        }

        /// <summary>An ATC6300's overview and an ATC6500's with a tie breaker (system layout 1): each part of the load tile (breakers, arrows, load picture) lies inside the tile, under no other tile.</summary>
        [Theory]
        [InlineData("ATC6300", 0)]
        [InlineData("ATC6500", 1)]
        public void AtcOverviewShowsEveryPartOfTheLoadTile(string family, int systemLayout)
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var device = NewDevice((TypeId)typeof(TypeId).GetField(family).GetValue(null), "unit any\n");
                if (systemLayout != 0)
                    ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("SystemLayout"), systemLayout)).Do();
                var panel = Open(device, "Overview").CockpitControl.GetChild<ATCOverviewDisplayControl>().GetChild<Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.ATCTwoLineLoadTile>().Parent;
                // the overview's own load tile, not the hidden designer one
                var tile = panel.Controls.OfType<Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.ATCTwoLineLoadTile>().Single(x => x.Visible);

                Assert.Equal(systemLayout != 0, tile.BreakerControlT != null);
                foreach (Control part in new Control[] { tile.BreakerControl1, tile.PictureBoxArrows, tile.BreakerControlT, tile.BreakerControl2, tile.PictureBoxLoad }.Where(x => x != null))
                {
                    var bounds = panel.RectangleToClient(part.RectangleToScreen(part.ClientRectangle));
                    Assert.True(tile.Bounds.Contains(bounds) && !panel.Controls.Cast<Control>().Any(x => x != tile && x.Visible && x.Bounds.IntersectsWith(bounds)), bounds.ToString());
                }
            });
        }

        /// <summary>An ATC6500 with a tie breaker (system layout 1), offline: breaker 1, the tie breaker and breaker 2 stand in line order on one row inside the load tile, and the load picture shows the offline load.</summary>
        [Fact]
        public void Atc6500OverviewShowsTheTieBreakerBetweenTheLineBreakers()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                var device = NewDevice(TypeId.ATC6500, "unit any\n");
                ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("SystemLayout"), 1)).Do();
                var panel = Open(device, "Overview").CockpitControl.GetChild<ATCOverviewDisplayControl>().GetChild<Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.ATCTwoLineLoadTile>().Parent;
                var tile = panel.Controls.OfType<Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.Tiles.ATCTwoLineLoadTile>().Single(x => x.Visible);
                var breakers = new[] { tile.BreakerControl1, tile.BreakerControlT, tile.BreakerControl2 };

                Assert.Equal(breakers, breakers.OrderBy(x => x.Left).ToArray());
                Assert.Single(breakers.Select(x => x.Top).Distinct().ToArray());
                Assert.True(breakers.All(x => tile.ClientRectangle.Contains(tile.RectangleToClient(x.RectangleToScreen(x.ClientRectangle)))));
                Assert.NotNull(tile.PictureBoxLoad.Image);
            });
        }

        /// <summary>
        /// An ATC6500 online in manual mode with line 1's breaker closed: pressing line 1's breaker button in its overview checks
        /// the controller (I&amp;M 0, password management, expansion modules) and writes the open command to the breaker command register.
        /// </summary>
        [Fact]
        public void Atc6500OverviewButtonWritesTheBreakerCommand()
        {
            // on the tests' window thread, as the main window's views run on its thread
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                // one below the set's addresses, low byte first: manual mode (bit 1 of 200), line 1's breaker closed (bit 0 of 201), no password (20524),
                // the module trigger (8433) and no modules (32865-32867), the breaker command register (302)
                var device = NewDevice(TypeId.ATC6500, "unit any\nholding 199 512\nholding 200 256\nholding 20523 0\nholding 8432 0\nholding 32864 0\nholding 32865 0\nholding 32866 0\nholding 301 0\n");
                // I&M 0 (set register 64522): manufacturer 42 and the ATC6500's order number
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3KC9000-8TL50".PadRight(20));
                for (int i = 0; i < 27; i++) m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
                var overview = Open(device, "Overview").CockpitControl.GetChild<ATCOverviewDisplayControl>();
                Runtime.Instance.SetSelectedItems(new[] { device });
                Runtime.Instance.StartRuntime(true);
                try
                {
                    var status = ((Siemens.Automation.PMC.Business.Devices.ATC6500.ATC6500Device)device).OnlineStatus;
                    for (int i = 0; i < 1200 && !(overview.BarButtonOnOffLine1.Enabled && status.LineBreaker1.IsClosed); i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    Assert.Equal(Siemens.Automation.PMC.Properties.Resource.OpenBreaker1, overview.BarButtonOnOffLine1.Caption);

                    overview.BarButtonOnOffLine1.PerformClick();

                    Assert.Equal((ushort)Siemens.Automation.PMC.Business.Devices.ATC6300.OpenClose.OpenBreaker1, m_StandIn.HoldingRegisters[301]);
                }
                finally
                {
                    // offline with the polling pass stopped at once, as the main window does as it closes: the controller retries a
                    // value it lacks for seconds, and a pass left to end would hold up the next test's poll
                    Runtime.Instance.AbortPollingCyclesOnStop = true;
                    Runtime.Instance.StartRuntime(false);
                    Runtime.Instance.AbortPollingCyclesOnStop = false;
                }
            });
        }
    }
}
