using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Xunit;
using Action = System.Action;

namespace PowerConfig.Tests
{
    /// <summary>The 3VA (behind a COM800) and the COM800's device actions that read their sets' items by name, run through Device.CmdDeviceAction against the Modbus stand-in on 127.0.0.1.</summary>
    [Collection("009 Runtime")]
    public class Part009MccbBdsItemsTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private ProjectHandler m_Handler;
        private readonly int m_Timeout = KernelSettings.Default.TimeoutForModbusTcp;
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "hmccb" + Guid.NewGuid().ToString("N"));

        public Part009MccbBdsItemsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            m_Handler?.CloseProject();
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            KernelSettings.Default.TimeoutForModbusTcp = m_Timeout;
            Directory.Delete(m_Dir, true);
        }

        /// <summary>The stand-in lines for a text at a set register (the stand-in counts from 0: set register - 1), two characters a register.</summary>
        private static string Text(int register, string text, int bytes)
        {
            var b = Encoding.ASCII.GetBytes(text.PadRight(bytes, '\0'));
            return string.Concat(Enumerable.Range(0, bytes / 2).Select(i => $"holding {register - 1 + i} {b[2 * i] << 8 | b[2 * i + 1]}\n"));
        }

        /// <summary>An I&amp;M 0 block at a set register: order number, serial number, hardware revision 1 and firmware V major.minor.0.</summary>
        private static string Im0(int register, string order, string serial, int major, int minor)
        {
            return $"holding {register - 1} 0\n" + Text(register + 1, order.PadRight(20) + serial.PadRight(16), 36) +
                $"holding {register - 1 + 19} 1\nholding {register - 1 + 20} {'V' << 8 | major}\nholding {register - 1 + 21} {minor << 8}\n" +
                string.Concat(Enumerable.Range(22, 5).Select(i => $"holding {register - 1 + i} 0\n"));
        }

        /// <summary>A 3VA's identification as its device check reads it (market, frame 160 A, ETU860, In 100 A, 3 poles, no EFB) and its ETU's I&amp;M 0 (firmware 4.1).</summary>
        private static readonly string s_3VaMap = "unit any\nholding 500 0\nholding 530 0\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\n" +
            Im0(1001, "3VA2110-5KQ32-0AA0", "SN0001", 4, 1);

        private Device NewCom800(string map)
        {
            m_StandIn.Load(new StringReader(map));
            m_StandIn.Start();
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
            ICreatorCommand command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.COM800, InsertPosition.AsChild, null, "D1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return device;
        }

        /// <summary>The user drops a 3VA from the library onto the COM800 in the gateway topology.</summary>
        private Device New3VaBelow(Device com800)
        {
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "3VA", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, com800.Handle));
            return ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
        }

        /// <summary>Runs the command as the Device menu runs it (its dialogs answered by the feedback).</summary>
        private static bool Run(Device device, string command, Action<DeviceAction> init = null)
        {
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[command], action =>
            {
                action.DisableProgressBar = true;
                init?.Invoke(action);
            });
            return device.CmdDeviceActionSucceed;
        }

        /// <summary>
        /// Export diagnostic data of a 3VA behind a COM800, and of the COM800: the HKI log files are read, and the file written lists each
        /// component's firmware versions and the device's plant and location identifiers (I&amp;M 1) from the map.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExportDiagnosticDataWritesTheVersionsAndIdentifiers(bool breaker)
        {
            var file = Path.Combine(m_Dir, "diag.xlog");
            string map = breaker
                // the breaker's I&M 1 (1031), the ETU's versions (1141: boot loader, application, DPS), the metering function's (1171),
                // the protection and metering HKI logs (device 1, streams 12 and 23)
                ? s_3VaMap + Text(1031, "Plant A".PadRight(32, ' ') + "Room 1", 54) +
                  Text(1141, " 1.0.0.0-0.0.0.0", 16) + Text(1149, " 4.1.0.0-0.0.0.0", 16) + Text(1157, "", 16) +
                  Text(1171, " 1.1.0.0-0.0.0.0", 16) + Text(1179, " 4.1.1.0-0.0.0.0", 16) +
                  "file 1 12 01 02 03\nfile 1 23 04 05\n"
                // the COM800's I&M 0 and 1, its versions (1561) and its HKI log (device 5, stream 2)
                : "unit any\ndevid SIEMENS\ndevid COM800\nholding 510 0\n" + Im0(64522, "3VW9011-0AB80", "SN0800", 3, 1) + Text(64550, "Plant B".PadRight(32, ' ') + "Room 2", 54) +
                  Text(1561, " 2.0.0.0-0.0.0.0", 16) + Text(1569, " 3.1.0.0-0.0.0.0", 16) + Text(1577, "", 16) + "file 5 2 0A 0B\n" + Text(1601, "", 54);
            var feedback = new TestFeedback(file) { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var com800 = NewCom800(map);
            var device = breaker ? New3VaBelow(com800) : com800;

            DeviceAction run = null;
            Assert.True(Run(device, "ExportDiagnosticData", x => run = x), run?.Status?.Error + " " + string.Join("|", feedback.Messages));

            XNamespace ns = XDocument.Load(file).Root.Name.Namespace;
            var entity = XDocument.Load(file).Descendants(ns + "Device").Single();
            Assert.Equal(breaker ? "Plant A" : "Plant B", entity.Element(ns + "PlantIdentifier").Value);
            Assert.Equal(breaker ? "Room 1" : "Room 2", entity.Element(ns + "LocationIdentifier").Value);
            var versions = entity.Descendants(ns + "Version").Where(x => x.Attribute("kind") != null).Select(x => x.Attribute("kind").Value + " " + x.Value).ToArray();
            Assert.Equal(breaker
                ? new[] { "BL  1.1.0.0-0.0.0.0", "APP  4.1.1.0-0.0.0.0", "BL  1.0.0.0-0.0.0.0", "APP  4.1.0.0-0.0.0.0", "DPS " }
                : new[] { "BL  2.0.0.0-0.0.0.0", "APP  3.1.0.0-0.0.0.0", "DPS " }, versions);
            Assert.Equal(breaker ? "3VA2110-5KQ32-0AA0" : "3VW9011-0AB80", entity.Descendants(ns + "MLFB").First().Value);
        }
    
        /// <summary>The user answers the program's message box (the action's confirmation) with its accept button, as the 3WA overview's test does.</summary>
        private static void WithConfirmation(Action act)
        {
            var user = new System.Windows.Forms.Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && x.AcceptButton != null);
                if (box == null) return;
                box.AcceptButton.PerformClick();
            };
            user.Start();
            try { act(); }
            finally { user.Dispose(); }
        }

        /// <summary>
        /// A 3VA with a motor operator behind a COM800, online: its overview enables Open breaker while the SEO state (set register 533) reports
        /// automatic mode and both springs loaded on a closed breaker, and the click writes the open command (SWITCH_SEO, 1305); after a trip in
        /// remote operation, waiting for acknowledgement, Acknowledge is enabled and writes the reset command.
        /// </summary>
        [Fact]
        public void OverviewSwitchesTheBreakerByTheSeoState()
        {
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                // closed and connected (401), SEO automatic (bits 1-2: 2), springs loaded (bits 5, 6)
                var com800 = NewCom800(s_3VaMap + "holding 400 18\nholding 532 100\nholding 1304 0\n");
                var device = New3VaBelow(com800);
                var form = new Form { Width = 1000, Height = 700 };
                var workspace = new Siemens.Automation.PMC.Controls.Cockpits.WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
                form.Controls.Add(workspace);
                form.Show();
                try
                {
                    ((Siemens.Automation.PMC.Controls.Navigation.INavigationContext)workspace).SetContext(new Siemens.Automation.PMC.Controls.Navigation.NavigationContext { Handle = device.Handle, Topic = "Overview" });
                    var status = workspace.CockpitControl.GetChild<Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.BreakerStatusDisplayControl>();
                    Func<string, DevExpress.XtraBars.BarItem> button = name => (DevExpress.XtraBars.BarItem)typeof(Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus.BreakerStatusDisplayControl).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(status);
                    var open = button("barButtonItemSwitchOff");
                    var close = button("barButtonItemSwitchOn");
                    var acknowledge = button("barButtonItemAcknowledge");
                    Action<Func<bool>> waitFor = condition =>
                    {
                        for (int i = 0; i < 1200 && !condition(); i++)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(50);
                        }
                    };

                    Siemens.Automation.PMC.Runtime.Runtime.Instance.SetSelectedItems(new[] { device });
                    Siemens.Automation.PMC.Runtime.Runtime.Instance.StartRuntime(true);
                    try
                    {
                        waitFor(() => open.Enabled);
                        Assert.True(open.Enabled);
                        Assert.False(close.Enabled);
                        WithConfirmation(() => open.PerformClick());
                        Assert.Equal(2070, m_StandIn.HoldingRegisters[1304]);

                        // tripped (401), trip mode remote operation (bits 3-4: 2), waiting for acknowledgement (bit 7)
                        m_StandIn.HoldingRegisters[400] = 19;
                        m_StandIn.HoldingRegisters[532] = 100 + 16 + 128;
                        waitFor(() => acknowledge.Enabled);
                        Assert.True(acknowledge.Enabled);
                        WithConfirmation(() => acknowledge.PerformClick());
                        Assert.Equal(2071, m_StandIn.HoldingRegisters[1304]);
                    }
                    finally
                    {
                        Siemens.Automation.PMC.Runtime.Runtime.Instance.StartRuntime(false);
                    }
                }
                finally
                {
                    form.Close();
                }
            });
        }

        /// <summary>
        /// A 3VA behind a COM800 whose ETU reads firmware 4.1 and whose communication module (COM_ACC_IM0_DATA, 1201) is a CAN module with
        /// a firmware no list holds (0.0, taken over as the newest listed, 3.1): Yes to the take-over once, and a second action asks no more; the
        /// project saved and reopened traces no unsupported firmware.
        /// </summary>
        [Fact]
        public void TakenOverConfigurationStaysAndReopens()
        {
            var feedback = new TestFeedback(Path.Combine(m_Dir, "plant.splx")) { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var com800 = NewCom800(s_3VaMap + Im0(1201, "3VA9987-0TB10", "SN0060", 0, 0) + "holding 1310 0\nholding 1311 0\n");
            var device = New3VaBelow(com800);

            Assert.True(Run(device, "Ping", x => x.DisableConfirmation = true), string.Join("|", feedback.Messages));
            Assert.Equal("4.1", device.ParameterSetProperties.Get<IProperty>("Firmware").Value.ToString());
            Assert.Equal("4.1", device.Handle.Communication.Firmware);
            Assert.Equal("3.1", device.ParameterSetProperties.Get<IProperty>("FirmwareCom").Value.ToString());
            feedback.Messages.Clear();
            Assert.True(Run(device, "Ping", x => x.DisableConfirmation = true), string.Join("|", feedback.Messages));
            Assert.DoesNotContain(feedback.Messages, x => x.Contains("differs"));

            Assert.True(CommandProcessor.Instance.Do(new CommandSaveProject(m_Handler, CommandSaveProject.Query.SaveAs)).IsSuccess());
            m_Handler.CloseProject();
            Assert.True(m_Handler.OpenProject(Path.Combine(m_Dir, "plant.splx")));
            Assert.Equal("4.1", m_Handler.Project.Index.Items.Single(x => x.TypeId == TypeId.Sentron3VA).GetBody<Device>().ParameterSetProperties.Get<IProperty>("Firmware").Value.ToString());
            Assert.DoesNotContain(feedback.Messages, x => x.Contains("not supported"));
        }

        /// <summary>
        /// A 3VA behind a COM800, its address changed in the communication settings: the action reads the communication module's order and
        /// serial number (COM_ACC_IM0_DATA) and has the COM800 assign the new address to that breaker (ASSIGN_UNIT_ADDRESS, 1401-1419).
        /// </summary>
        [Fact]
        public void AddressChangeThroughTheGatewayAssignsTheNewAddress()
        {
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var com800 = NewCom800(s_3VaMap + Im0(1201, "3VA9987-0TB10", "SN0060", 1, 0) + Text(1401, "", 38));
            var device = New3VaBelow(com800);
            var grid = new Siemens.Automation.PMC.Controls.PropertyGridProperties("Connection") { new Siemens.Automation.PMC.Controls.PropertyGridProperty("__ModbusAddress", 5) };

            Assert.True(Run(device, "ChangeConnection", x => { ((IConnectionProperties)x).ConnectionProperties = () => grid; x.DisableConfirmation = true; }), string.Join("|", feedback.Messages));

            var written = Enumerable.Range(1400, 19).Select(x => m_StandIn.HoldingRegisters[(ushort)x]).ToArray();
            Assert.Equal("3VA9987-0TB10".PadRight(20) + "SN0060".PadRight(16), Encoding.ASCII.GetString(written.Take(18).SelectMany(x => new[] { (byte)(x >> 8), (byte)x }).ToArray()));
            Assert.Equal(5, written[18]);
            Assert.Equal(5, device.Handle.Communication.ModbusAddress);
        }

        /// <summary>
        /// A 3VA's Set counters lists its operating hours and energy counters and writes the values entered (read back from the device);
        /// Reset energy counters zeroes the energy counters.
        /// </summary>
        [Fact]
        public void SetCountersWritesAndResetZeroes()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            var com800 = NewCom800(s_3VaMap + Text(1401, "", 4) + Text(1411, "", 16));
            var device = New3VaBelow(com800);
            string[] listed = null;
            var user = new System.Windows.Forms.Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<Siemens.Automation.PMC.Controls.SetCountersForm>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                var boxes = dialog.Controls.OfType<CheckBox>().ToArray();
                listed = boxes.Select(x => x.Text).ToArray();
                var values = dialog.Controls.OfType<TextBox>().ToArray();
                for (int i = 0; i < boxes.Length; i++)
                {
                    boxes[i].Checked = true;
                    values[i].Text = (100 * (i + 1)).ToString();
                }
                dialog.AcceptButton.PerformClick();
            };
            WindowThread.Run(() =>
            {
                user.Start();
                try
                {
                    Assert.True(Run(device, "SetCounters", x => x.DisableConfirmation = false));
                }
                finally
                {
                    user.Dispose();
                }
            });

            Assert.Equal(new[] { "Operating hours", "Active energy import", "Active energy export" }, listed);
            Assert.Equal(100, (int)m_StandIn.HoldingRegisters[1401] + (m_StandIn.HoldingRegisters[1400] << 16));
            Assert.True(Run(device, "ResetEnergyCounters", x => x.DisableConfirmation = true));
            Assert.Equal(new ushort[8], Enumerable.Range(1410, 8).Select(x => m_StandIn.HoldingRegisters[(ushort)x]).ToArray());
            Assert.Equal(100, (int)m_StandIn.HoldingRegisters[1401] + (m_StandIn.HoldingRegisters[1400] << 16));
        }

        /// <summary>A 3VA (COM060 3.1) behind a COM800 in the mass operation Download configuration, its set having nothing to write: the line ends finished.</summary>
        [Fact]
        public void MassDownloadLineOfA3VaEndsFinished()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            var line = new MassOperationDeviceLine(New3VaBelow(NewCom800(s_3VaMap + Im0(1201, "3VA9987-0TB10", "SN0060", 3, 1))).Handle);
            WindowThread.Run(() =>
            {
                using (var form = new Form())
                {
                    form.Show();
                    new MassOperationTypes().Single(x => x.Name == "DownloadConfiguration").Run(new IParameterControl[0], new[] { line }, form, x => { });
                }
            });
            Assert.Equal(MassOperationDeviceLine.StateType.Finished, line.State);
        }

        /// <summary>The COM800's identification as its device check reads it (firmware 3.1) and the module in slot 1 (1601), a PROFIBUS module with firmware 4.0.</summary>
        private static readonly string s_Com800WithProfibusMap = "unit any\ndevid SIEMENS\ndevid COM800\nholding 510 0\n" + Im0(64522, "3VW9011-0AB80", "SN0800", 3, 1) +
            Im0(1601, "7KM9300-0AB01-0AA0", "SN0002", 4, 0);

        /// <summary>
        /// A COM800 with a PROFIBUS module in slot 1 (BDS_ACC_IM0_DATA_MODULE_0, 1601) while the project has none: Yes to the difference
        /// sets the project's plugged module, and a second action asks no more.
        /// </summary>
        [Fact]
        public void DeviceCheckTakesTheModuleInSlot1()
        {
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var device = NewCom800(s_Com800WithProfibusMap);

            Assert.True(Run(device, "Ping", x => x.DisableConfirmation = true), string.Join("|", feedback.Messages));
            Assert.Contains(feedback.Messages, x => x.Contains("differs"));
            Assert.Equal(2, device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToInt());
            feedback.Messages.Clear();
            Assert.True(Run(device, "Ping", x => x.DisableConfirmation = true), string.Join("|", feedback.Messages));
            Assert.DoesNotContain(feedback.Messages, x => x.Contains("differs"));
        }

        /// <summary>
        /// Device &gt; Update firmware of a COM800 with an own package (COMx00 application V3.1.0), handed as the parameter page hands it: the
        /// package's device check (its interface, DeviceInterface) passes, the package is loaded and checked against the device's firmware.
        /// On firmware 3.1 it is refused as the same firmware. On firmware 2.0 the update runs to its result as the device takes it:
        /// ENTER_UPDATE_MODE (1521, not answered) sets update mode (BDS_GLOBAL_STATE, 511), PREPARE_UPDATE (1522-1524: file id, size) the
        /// prepared bit (BDS_FIRMWARE_UPDATE_STATE, 512, high byte), the module's payload goes to its device file (device 5, stream 9),
        /// VERIFY_UPDATE (1525) clears the prepared bit, LEAVE_UPDATE_MODE (1526-1528: confirm, the version; not answered) update mode, and
        /// the device is reset (RESET_FACTORY_DEFAULT_EXCL_COMM, 1517, not answered), as firmware before 3.1 needs. Update mode and the
        /// prepared bit are the high byte's bit 0 (stand-in value 256).
        /// </summary>
        [Theory]
        [InlineData(3, 1)]
        [InlineData(2, 0)]
        public void UpdateFirmwareChecksThePackageAgainstTheDevice(int major, int minor)
        {
            var module = new byte[48 + 16];
            for (int i = 48; i < module.Length; i++) module[i] = (byte)i;
            module[2] = 9;
            module[3] = 5;
            BitConverter.GetBytes((uint)module.Length).CopyTo(module, 4);
            Encoding.ASCII.GetBytes("V3.1.0-0.0.1.0".PadRight(40)).CopyTo(module, 8);
            uint crc = Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils.Crc32.Calculate(uint.MaxValue, module);
            module = module.Concat(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }).ToArray();
            string file = Path.Combine(m_Dir, "com800.fwp");
            using (var package = System.IO.Packaging.Package.Open(file, FileMode.Create))
            {
                var content = new XDocument(new XElement("Content", new XElement("ProductName", "COMx00"), new XElement("ProductVersion", "V3.1.0"), new XElement("Modules", new XElement("Module", "app.bin"))));
                using (var stream = package.CreatePart(new Uri("/Content.xml", UriKind.Relative), "text/xml").GetStream()) content.Save(stream);
                using (var stream = package.CreatePart(new Uri("/app.bin", UriKind.Relative), "application/octet-stream").GetStream()) stream.Write(module, 0, module.Length);
            }
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var device = NewCom800("unit any\ndevid SIEMENS\ndevid COM800\nholding 510 0\nholding 511 0\n" + Im0(64522, "3VW9011-0AB80", "SN0800", major, minor) + Text(1601, "", 54) +
                Text(1561, $" 1.0.0.0-0.0.0.0", 16) + Text(1569, $" {major}.{minor}.0.0-0.0.0.0", 16) + Text(1577, "", 16) +
                string.Concat(Enumerable.Range(65292, 20).Concat(Enumerable.Range(1516, 12)).Select(x => $"holding {x} 0\n")) +
                "unanswered 1520\nonwrite 1520 510 256\nonwrite 1521 511 256\nonwrite 1524 511 0\nunanswered 1525\nonwrite 1525 510 0\nunanswered 1516\nfile 5 9\n");
            var firmware = new Siemens.Automation.PMC.Business.Devices.BDS.Action.UpdateDeviceFirmware(null, null) { IsQuiet = true };
            Assert.True(firmware.FileCheck(file));

            DeviceAction run = null;
            Run(device, "UpdateFirmware", x => { run = x; x.MassOperationParameter = new Siemens.Automation.PMC.Controls.MassOperations.MassOperationParameterCollection(firmware, null); });
            if (major == 3)
            {
                Assert.True(run.Status.Error.Is<Siemens.Automation.PMC.Business.Devices.DeviceActionError.SameFirmwareUpdateError>(), run.Status + " " + string.Join("|", feedback.Messages));
                return;
            }
            Assert.False(run.Status.IsProblematic, run.Status + " " + string.Join("|", feedback.Messages));
            Assert.Equal(module.Skip(48).Take(16), m_StandIn.Files[0x0509]);
            Assert.Equal(new ushort[] { 0x815, 0x0509, 0, 48 + 16, 0x815, 0, 'V' << 8 | 3, 1 << 8 }, Enumerable.Range(1520, 8).Select(x => m_StandIn.HoldingRegisters[(ushort)x]));
            Assert.Equal(new ushort[] { 0, 0, 0x815 }, new[] { 510, 511, 1516 }.Select(x => m_StandIn.HoldingRegisters[(ushort)x]));
        }

        /// <summary>
        /// Device &gt; Update PROFIBUS module firmware of a COM800 with a PROFIBUS module (firmware 4.0) in slot 1 and an own module image
        /// (one 16384-byte cycle, the PROFIBUS trailer 0x01 12 bytes and the version V4.1.0 8 bytes before its end): the slot 1 update
        /// command (41) goes to 65307, the image in 69 data commands to 61502 (the last one: number 68 of 69, 132 bytes), with the data
        /// ready bit of the device status (203-204) clear; CTRL_SLOT_FW_UPDATE (1514) finishes it, and the project takes the module's
        /// firmware as read back.
        /// </summary>
        [Fact]
        public void UpdateProfibusModuleFirmwareRunsToItsResult()
        {
            var image = Enumerable.Range(0, 64 * 256).Select(x => (byte)(x % 251)).ToArray();
            image[image.Length - 12] = 0x01;
            new byte[] { (byte)'V', 4, 1, 0 }.CopyTo(image, image.Length - 8);
            string file = Path.Combine(m_Dir, "profibus.bin");
            File.WriteAllBytes(file, image);
            var feedback = new TestFeedback(file) { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var device = NewCom800(s_Com800WithProfibusMap + "holding 202 0\nholding 203 0\nholding 1513 0\nunanswered 1513\nholding 65306 0\n" +
                string.Concat(Enumerable.Range(61501, 122).Select(x => $"holding {x} 0\n")));

            DeviceAction run = null;
            Assert.True(Run(device, "UpdateModulePACProfibusFirmware", x => run = x), run?.Status + " " + string.Join("|", feedback.Messages));

            Assert.Equal(41, m_StandIn.HoldingRegisters[65306]);
            Assert.Equal(new[] { 68 << 8, 69 << 8, 132 << 8 | image[16252] }, Enumerable.Range(61501, 3).Select(x => (int)m_StandIn.HoldingRegisters[(ushort)x]));
            Assert.Equal(0x2B, m_StandIn.HoldingRegisters[1513]);
            Assert.Equal("V4.0.0", device.ParameterSetProperties.Get<IProperty>("BDS_ACC_IM0_DATA_MODULE_0_FirmwareRevision").Value.ToString());
        }
    }
}
