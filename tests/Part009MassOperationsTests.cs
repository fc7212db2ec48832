using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The Properties view and the mass operations panel on two PAC4200s of a project, each the Modbus device
    /// stand-in on 127.0.0.1, driven as the user does; the feedback of an action that fails.
    /// </summary>
    public class Part009MassOperationsTests : IDisposable
    {
        private readonly ModbusDevice[] m_Devices = { new ModbusDevice(0), new ModbusDevice(0) };
        private readonly TestFeedback m_Feedback = new TestFeedback { Answer = DialogResult.Yes };
        private readonly ProjectHandler m_Handler;
        private readonly int m_Timeout = KernelSettings.Default.TimeoutForModbusTcp;

        public Part009MassOperationsTests()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            // as the main window does, on the window thread, where the project's notifications are handed
            WindowThread.Run(() => m_Handler.CreateProject(new NewProject("", "", "Plant")));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            m_Devices.ForEach(x => x.Dispose());
            KernelSettings.Default.TimeoutForModbusTcp = m_Timeout;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>Each stand-in a PAC4200 (I&amp;M 0, password off, Ethernet, demand period 30, SNTP off, clock) and a PAC4200 of the project reaching it.</summary>
        private Device[] AddDevices(string map = "")
        {
            return m_Devices.Select((standIn, n) =>
            {
                standIn.Load(new StringReader("unit 255\ndevid SIEMENS\ndevid PAC4200\nholding 50010 0\nholding 50011 30\nholding 50231 0\nholding 50232 0\n" + map));
                byte[] order = Encoding.ASCII.GetBytes("7KM4212-0BA00-3AA0".PadRight(20));
                standIn.HoldingRegisters[64521] = 42;
                for (int i = 0; i < 26; i++) standIn.HoldingRegisters[(ushort)(64522 + i)] = i < 10 ? (ushort)(order[2 * i] << 8 | order[2 * i + 1]) : (ushort)0;
                standIn.HoldingRegisters[64541] = 'V' << 8 | 3;
                standIn.HoldingRegisters[64542] = 1 << 8;
                for (ushort register = 63000; register < 63020; register++) standIn.HoldingRegisters[register] = 0;
                for (ushort register = 797; register < 801; register++) standIn.HoldingRegisters[register] = 0;
                standIn.HoldingRegisters[65298] = standIn.HoldingRegisters[65299] = 0;
                standIn.Start();
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter" + (n + 1));
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                device.Handle.Communication.Tcp.Port = (ushort)standIn.Port;
                device.Handle.Communication.ModbusAddress = 255;
                return device;
            }).ToArray();
        }

        /// <summary>The Properties view of a PAC4200 lists its parameters with their values.</summary>
        [Fact]
        public void PropertiesViewShowsDeviceParameters()
        {
            Device device = AddDevices()[0];
            WindowThread.Run(() =>
            {
                using (var form = new Form { Width = 900, Height = 600 })
                {
                    var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(workspace);
                    form.Show();
                    ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });
                    ItemGrid grid = Descendants(workspace).OfType<ItemGrid>().Single();
                    var demandPeriod = device.ParameterSetProperties.Get<IProperty>("DemandPeriod");
                    Assert.Equal("15", grid.ItemNodeContainer.GetItemNode(demandPeriod).Content);
                }
            });
        }

        /// <summary>A device's check box ticked by a click is taken at once: Run enables.</summary>
        [Fact]
        public void DeviceTickedByClickEnablesRun()
        {
            AddDevices();
            WindowThread.Run(() =>
            {
                using (var form = new Form { Width = 600, Height = 500 })
                {
                    var panel = new MassOperationsControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(panel);
                    form.Show();
                    DataGridView grid = Descendants(panel).OfType<DataGridView>().Single();
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = true;
                    typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                    Assert.True(Descendants(panel).OfType<Button>().Single(x => x.Text == "Run").Enabled);
                }
            });
        }

        /// <summary>Upload of both devices, a parameter changed, download of both: the device holds the project's value, every line ends finished.</summary>
        [Fact]
        public void PanelUploadsAndDownloadsTwoDevices()
        {
            Device[] devices = AddDevices();
            WindowThread.Run(() =>
            {
                using (var form = new Form { Width = 600, Height = 500 })
                {
                    var panel = new MassOperationsControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(panel);
                    form.Show();
                    DataGridView grid = CheckAll(panel);

                    Run(panel, "Upload configuration");
                    Assert.All(devices, x => Assert.Equal(30, x.ParameterSetProperties.Get<IProperty>("DemandPeriod").Value.ToInt()));

                    devices[1].ParameterSetProperties.Get<IProperty>("DemandPeriod").SetValue(60);
                    Run(panel, "Download configuration");
                    Assert.Equal((ushort)60, m_Devices[1].HoldingRegisters[50011]);
                    Assert.All(grid.Rows.Cast<DataGridViewRow>(), x => Assert.Equal("Finished", x.Cells[3].Value));
                }
            });
        }

        /// <summary>Download to two PAC4200s, the second's stand-in stopped: its line fails, and the pointer on its state cell shows why, until another operation is chosen.</summary>
        [Fact]
        public void PanelShowsWhyALineFailed()
        {
            AddDevices();
            m_Devices[1].Dispose();
            WindowThread.Run(() =>
            {
                using (var form = new Form { Width = 600, Height = 500 })
                {
                    var panel = new MassOperationsControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(panel);
                    form.Show();
                    DataGridView grid = CheckAll(panel);
                    Run(panel, "Download configuration");
                    Assert.Equal(new object[] { "Finished", "Failed" }, grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[3].Value));
                    typeof(DataGridView).GetMethod("OnCellMouseEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(3, 1) });
                    var toolTip = (ToolTip)typeof(MassOperationsControl).GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Single(x => x.FieldType == typeof(ToolTip)).GetValue(panel);
                    Assert.StartsWith(Siemens.Automation.PMC.Properties.Resource.ErrorMsgNetworkBroken_CAT_MESSAGE.Split('{')[0], toolTip.GetToolTip(grid));
                    // another operation chosen: the line reads Supported and no longer tells the last run's error
                    ComboBox combo = Descendants(panel).OfType<ComboBox>().Single();
                    combo.SelectedItem = combo.Items.Cast<MassOperationType>().Single(x => x.Text == "Upload configuration");
                    Assert.Equal(new[] { "Supported", "" }, new[] { grid.Rows[1].Cells[3].Value, grid.Rows[1].Cells[3].ToolTipText });
                }
            });
        }

        /// <summary>Download to two PAC4200s and a PAC2200 (its set has no Download configuration), all ticked: the PAC4200s' lines finish, the PAC2200's reads NotSupported; another operation chosen, no line keeps its "%".</summary>
        [Fact]
        public void PanelShowsALineItDoesNotRunAsNotSupported()
        {
            AddDevices();
            Assert.True(CommandProcessor.Instance.Do(new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Meter3")).IsSuccess());
            WindowThread.Run(() =>
            {
                using (var form = new Form { Width = 600, Height = 500 })
                {
                    var panel = new MassOperationsControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(panel);
                    form.Show();
                    DataGridView grid = Descendants(panel).OfType<DataGridView>().Single();
                    grid.Rows.Cast<DataGridViewRow>().ForEach(x => x.Cells[0].Value = true);
                    Run(panel, "Download configuration");
                    Assert.Equal(new object[] { "Finished", "Finished", "NotSupported" }, grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[3].Value));
                    // another operation chosen: the last run's "%" is cleared with the state
                    ComboBox combo = Descendants(panel).OfType<ComboBox>().Single();
                    combo.SelectedItem = combo.Items.Cast<MassOperationType>().Single(x => x.Text == "Upload configuration");
                    Assert.All(grid.Rows.Cast<DataGridViewRow>(), x => Assert.Equal("", x.Cells[4].Value));
                }
            });
        }

        /// <summary>
        /// A 3WL10 (ETU650, RS485 module) below a universal Modbus gateway at the stand-in, its registers 4000 up (input N+3999): the panel's upload
        /// takes its nominal current 1000 (set register 2022) as In; its download checks the breaker, writes its trip settings (Ir 0.5 at set register 2102), leaves the module's IP settings (2201-2206) alone, reads the
        /// configuration error bit (bit 4 of 2037) and ends finished; with the breaker's local/remote bit (8 of 401) cleared it tells the local mode;
        /// its RS485 module taken away, it leaves the gateway and says why.
        /// </summary>
        [Fact]
        public void Panel3WL10BelowGatewayDownloadsItsTripSettings()
        {
            var registers = Enumerable.Range(2011, 35).Concat(Enumerable.Range(2101, 112)).Concat(Enumerable.Range(3001, 4)).Concat(Enumerable.Range(4001, 17)).ToDictionary(x => x, x => 0);
            byte[] name = Encoding.ASCII.GetBytes("3WL1006-2AE1".PadRight(20, (char)0));
            for (int i = 0; i < 10; i++) registers[2001 + i] = name[2 * i] << 8 | name[2 * i + 1];
            registers[2019] = 142; registers[2020] = 1; registers[2021] = 3; registers[2022] = 1000; registers[2031] = 2;
            registers[401] = 256; registers[402] = registers[403] = registers[404] = registers[405] = 0;
            m_Devices[0].Load(new StringReader("unit any\n" + string.Concat(registers.Select(x => $"input {x.Key + 3999} {x.Value}\n"))
                + string.Concat(Enumerable.Range(6100, 108).Concat(new[] { 2300, 2301 }).Select(x => $"holding {x} {(x >= 6200 ? 0x0A00 : 0)}\n"))));
            m_Devices[0].Start();
            var gatewayCommand = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Gateway");
            Assert.True(CommandProcessor.Instance.Do(gatewayCommand).IsSuccess());
            Device gateway = ((ICreatorCommand)gatewayCommand).Handles.Single().GetBody<Device>();
            gateway.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            gateway.Handle.Communication.Tcp.GatewayPort = (ushort)m_Devices[0].Port;
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WL10, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Breaker", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, gateway.Handle));
            Device breaker = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
            breaker.ParameterSetProperties.Get<IProperty>("MLFB").SetValue("3WL1006-2AE1");
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            try
            {
                WindowThread.Run(() =>
                {
                    using (var form = new Form { Width = 600, Height = 500 })
                    {
                        var panel = new MassOperationsControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                        form.Controls.Add(panel);
                        form.Show();
                        DataGridViewRow row = Descendants(panel).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(x => (string)x.Cells[1].Value == "Breaker");
                        row.Cells[0].Value = true;
                        Run(panel, "Upload configuration");
                        Assert.Equal("Finished", row.Cells[3].Value);
                        Assert.Equal(1000, breaker.ParameterSetProperties.Get<IProperty>("In").Value.ToInt());
                        breaker.ParameterSetProperties.Get<IProperty>("LT_IR_A").SetValue(0.5);
                        Run(panel, "Download configuration");
                        Assert.Equal("Finished", row.Cells[3].Value);
                        Assert.Equal(new ushort[] { 0x3F00, 0, 0x0A00, 0x0A00 }, new ushort[] { 6101, 6102, 6200, 6205 }.Select(x => m_Devices[0].HoldingRegisters[x]).ToArray());

                        // local: the line fails, and the message the download's error box shows (run from the window) tells the mode
                        m_Devices[0].InputRegisters[4400] = 0;
                        Run(panel, "Download configuration");
                        Assert.Equal("Failed", row.Cells[3].Value);
                        DeviceAction action = null;
                        breaker.CmdDeviceAction((Command)breaker.GetParameterSet().DictionaryCommands["DownloadConfiguration"], x => { action = x; x.IsQuiet = true; x.DisableProgressBar = true; x.DisableConfirmation = true; });
                        action.FeedbackComposer.FormatCommunicationMessage(out string text, out string detail);
                        Assert.Equal("The device rejected the write: The device is in local mode (Local).", detail);
                    }
                });
                // its RS485 module taken away, it leaves the gateway with a readable message
                WindowThread.Run(() => breaker.ParameterSetProperties.Get<IProperty>("RS485Slot").SetValue(false));
                Assert.Null(breaker.Handle.GetGatewayParent());
                Assert.Contains("The device has no RS485 module, so it cannot be reached through a gateway and is not placed below one. Set its RS485 module in its properties first.", m_Feedback.Messages);
            }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }
        }

        /// <summary>Date and time set on both devices: its parameter control shows, each device's clock is the PC's time.</summary>
        [Fact]
        public void PanelSetsDateAndTimeOnTwoDevices()
        {
            AddDevices();
            WindowThread.Run(() =>
            {
                using (var form = new Form { Width = 600, Height = 500 })
                {
                    var panel = new MassOperationsControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                    form.Controls.Add(panel);
                    form.Show();
                    CheckAll(panel);

                    Run(panel, "Set date and time");
                    Assert.Single(Descendants(panel).OfType<DateAndTimeSettingsControl>());
                    Assert.All(m_Devices, x =>
                    {
                        int seconds = x.HoldingRegisters[797] << 16 | x.HoldingRegisters[798];
                        Assert.InRange(new DateTime(1970, 1, 1).AddSeconds(seconds), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
                    });
                }
            });
        }

        /// <summary>An action the device answers with an exception, run from the window with its progress dialog: the message is shown and the action returns.</summary>
        [Fact]
        public void ExceptionAnswerShowsMessage()
        {
            Device device = AddDevices()[0];
            WindowThread.Run(() =>
            {
                Assert.False(device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["ResetExtrema"], x => x.DisableConfirmation = true));
                Assert.Single(m_Feedback.Messages);
            });
        }

        /// <summary>A password-checked device: the password dialog of an action given a wrong password tells so and stays open; cancelled, the action ends, the extrema stay.</summary>
        [Fact]
        public void WrongPasswordIsTold()
        {
            Device device = AddDevices("password 65294 4711\nholding 65294 0\nholding 65295 0\nholding 65296 0\nholding 65297 0\nholding 60002 1\nholding 60003 1\n")[0];
            m_Devices[0].HoldingRegisters[65299] = 1;
            WindowThread.Run(() =>
            {
                using (var user = new Timer { Interval = 200 })
                {
                    user.Tick += (s, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<PasswordDialog>().FirstOrDefault();
                        if (dialog == null) return;
                        if (m_Feedback.Messages.Count > 0)
                        {
                            user.Stop();
                            ((Button)dialog.CancelButton).PerformClick();
                            return;
                        }
                        Descendants(dialog).OfType<TextBox>().First().Text = "99";
                        ((Button)dialog.AcceptButton).PerformClick();
                    };
                    user.Start();
                    Assert.False(device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["ResetExtrema"], x => x.DisableConfirmation = true));
                }
            });
            Assert.Equal(new[] { Siemens.Automation.PMC.Properties.Resource.WrongPasswordEntered }, m_Feedback.Messages);
            Assert.Equal((ushort)1, m_Devices[0].HoldingRegisters[60002]);
        }

        /// <summary>An action that throws ends with its exception, without its final report.</summary>
        [Fact]
        public void ThrowingActionEndsWithoutReport()
        {
            var action = new ThrowingAction();
            Assert.Throws<InvalidOperationException>(() => action.ProcessAction());
            Assert.False(action.Finalized);
        }

        private class ThrowingAction : DeviceAction
        {
            public bool Finalized;

            public ThrowingAction() : base("Throwing")
            {
                ValidateDevice = false;
                CheckPassword = false;
                DisableConfirmation = true;
                DisableProgressBar = true;
            }

            public override void Execute()
            {
                throw new InvalidOperationException();
            }

            protected override void FinalizeAction()
            {
                Finalized = true;
            }
        }

        private static DataGridView CheckAll(MassOperationsControl panel)
        {
            DataGridView grid = Descendants(panel).OfType<DataGridView>().Single();
            Assert.Equal(2, grid.Rows.Count);
            grid.Rows.Cast<DataGridViewRow>().ForEach(x => x.Cells[0].Value = true);
            return grid;
        }

        /// <summary>Chooses the operation by its text and presses Run.</summary>
        private static void Run(MassOperationsControl panel, string text)
        {
            ComboBox combo = Descendants(panel).OfType<ComboBox>().Single();
            combo.SelectedItem = combo.Items.Cast<MassOperationType>().Single(x => x.Text == text);
            Button run = Descendants(panel).OfType<Button>().Single(x => x.Text == "Run");
            Assert.True(run.Enabled);
            run.PerformClick();
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
