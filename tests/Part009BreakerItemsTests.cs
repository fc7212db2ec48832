using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Controls.Navigation;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The breaker families' actions and views that read items by name from their sets (3WL, 3WA, 3WL10/3VA27, the breaker test logs), against the Modbus stand-in on 127.0.0.1.</summary>
    public class Part009BreakerItemsTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private readonly TestFeedback m_Feedback = new TestFeedback { Answer = DialogResult.Yes };
        private readonly ProjectHandler m_Handler;
        private DeviceAction m_Action;

        public Part009BreakerItemsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A device of the type added to the open project, reached over Ethernet at the stand-in answering from the map.</summary>
        private Device NewDevice(TypeId typeId, string map)
        {
            m_StandIn.Load(new StringReader(map));
            m_StandIn.Start();
            ICreatorCommand command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, null, "CB1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return device;
        }

        /// <summary>Runs a command of the device's set as the Device menu does, its questions answered Yes, without the progress dialog.</summary>
        private bool Run(Device device, string command, bool checkConfiguration = false, bool quiet = true)
        {
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[command], action =>
            {
                m_Action = action;
                action.DisableProgressBar = true;
                action.CheckConfiguration = checkConfiguration;
                action.IsQuiet = quiet;
                action.DisableCommunicationError = true;
            });
            return device.CmdDeviceActionSucceed;
        }

        private string Diag() => m_Action?.Status?.Error + " " + string.Join("|", m_Feedback.Messages);

        /// <summary>The rows a details grid shows for the items: caption and value.</summary>
        private static string[] Rows(IEnumerable<IParameterSetItem> items)
        {
            using (var grid = new ItemGrid())
            {
                grid.SetParameterSetItems(items);
                return grid.ItemNodeContainer.GetPotentialVisibleLines().Where(x => !x.IsCategory).Select(x => x.Text + ": " + x[0]?.Content).ToArray();
            }
        }

        /// <summary>
        /// A 3WL on Ethernet (COM35) sets its clock: the action reads the SNTP client mode (set register 41313, chosen) and, with SNTP
        /// off, writes the PC's time as S7 date and time at 17411 (its first byte the year in BCD); with SNTP on it warns and writes nothing.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void Sentron3WLClockIsSetUnlessSntpIsOn(int sntpMode, bool written)
        {
            var device = NewDevice(TypeId.Sentron3WL, "unit any\n" + string.Concat(Enumerable.Range(0, 17).Select(r => $"holding {r} 0\n")) +
                "holding 1 4\nholding 12 1\nholding 13 1\nholding 14 22017\nholding 15 0\n" + $"holding 41312 {sntpMode}\nholding 17410 0\nholding 17411 0\nholding 17412 0\nholding 17413 0\n");

            // its COM35 module chosen and, in its Communication view, device interface TCP
            device.ParameterSetProperties.Get<IProperty>("COM").SetValue(3);
            device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
            Assert.Equal(written, Run(device, "DateAndTimeSettings"));
            Assert.Equal(written ? (DateTime.Now.Year % 100 / 10 << 12 | DateTime.Now.Year % 10 << 8) : 0, m_StandIn.HoldingRegisters[17410] & 0xFF00);
            Assert.Equal(!written, m_Feedback.Messages.Contains(Siemens.Automation.PMC.Properties.Resource.ErrorMsgSetDateTimeNotValid));
        }

        /// <summary>
        /// A 3WA's Set parameter set reads which set is active (bit 13 of its ETU state, set registers 831-832) and switches to the
        /// other one at 0xF618: B active (parameter sets changeable over COM A, the interface in use) writes 0, A active writes 1;
        /// B active but changeable over COM B alone writes 1, and its question offers what is written, A to B.
        /// </summary>
        [Theory]
        [InlineData(0x2000, 1, 0, "B", "A")]
        [InlineData(0x2000, 2, 1, "A", "B")]
        [InlineData(0, 1, 1, "A", "B")]
        public void Sentron3WASetParameterSetSwitchesToTheOther(int etuStateLow, int parameterSetInterfaces, int written, string active, string target)
        {
            foreach (int register in Enumerable.Range(0, 1100).Concat(Enumerable.Range(41990, 2300)))
                m_StandIn.HoldingRegisters[(ushort)register] = 0;
            var device = NewDevice(TypeId.Sentron3WA, $"unit any\ndevid Vendor\ndevid 3WA\ndevid V1.0\nholding 831 {etuStateLow}\nholding 846 {parameterSetInterfaces}\nholding 62999 9\n");

            Assert.True(Run(device, "SetParameterSet"), Diag());
            Assert.Equal(written, m_StandIn.HoldingRegisters[62999]);
            Assert.Contains(string.Format(Siemens.Automation.PMC.Properties.Resource.ChangeParameterConfirmation_CAT_MESSAGE, active, target), m_Feedback.Messages);
        }

        /// <summary>
        /// A 3WA self test whose ETU error flags (the read's answer: function 3, 6 bytes of set registers 701-703) have the RTC error
        /// (bit 1) and the UCP RAM error (bit 24): its details name those two flags, and no other.
        /// </summary>
        [Fact]
        public void Sentron3WASelfTestDetailsNameItsErrorFlags()
        {
            ICreatorCommand command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3WA, InsertPosition.AsChild, null, "CB1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            var file = new TestLogFileV2(new byte[] { 3, 6, 0x02, 0, 0, 0x01, 0, 0 }, TestType.SelfTestWithoutTrip, device, false, device.ParameterSetProperties.Get<IProperty>("ModuleBSS"));
            var result = new Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.TestDataResult(file.TestRecords.Single());

            var rows = Rows(((Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests.IVirtualTreeListDataForTestDataTree)result).Details);
            Assert.True(new[] { "Real-time clock error", "RAM error (microcontroller P)" }.SequenceEqual(rows.Where(x => x.EndsWith(": 1")).Select(x => x.Split(':')[0])), string.Join("|", rows));
        }

        /// <summary>A TD500 test log record (an I test whose state and result word is 0x0103: trip unit ready, test device ready, result acknowledged) shows its state bits in its details.</summary>
        [Fact]
        public void TdTestRecordDetailsShowItsStateBits()
        {
            var record = BitConverter.GetBytes(1u).Concat(BitConverter.GetBytes((ushort)TestTypeType.ITest)).Concat(BitConverter.GetBytes(0x0103u)).Concat(BitConverter.GetBytes(80f)).ToArray();
            var file = new TestLogFile(new byte[54].Concat(BitConverter.GetBytes((ushort)record.Length)).Concat(record).ToArray());
            var result = new Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.TestDataResult(file.TestRecords.Single());

            var rows = Rows(((Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests.IVirtualTreeListDataForTestDataTree)result).Details);
            Assert.True(new[] { "Test device ready", "Trip unit ready", "Test result acknowledged" }.SequenceEqual(rows.Where(x => x.EndsWith(": 1")).Select(x => x.Split(':')[0])), string.Join("|", rows));
            Assert.Contains("Test log full: 0", rows);
        }
        /// <summary>
        /// A 3VA27 (ETU650: slave id 142, execution 1; 1600 A, breaking capacity H by its order number, three poles, L protection off:
        /// rating plug L off) below a universal Modbus gateway at the stand-in, its registers 4000 up (input N+3999).
        /// </summary>
        private Device New3VA27BelowGateway(int poles)
        {
            var registers = Enumerable.Range(2011, 35).Concat(Enumerable.Range(2101, 112)).Concat(Enumerable.Range(401, 12)).Concat(Enumerable.Range(3001, 4)).Concat(Enumerable.Range(4001, 17)).ToDictionary(x => x, x => 0);
            byte[] name = Encoding.ASCII.GetBytes("3VA2716-2AE0".PadRight(20, (char)0));
            for (int i = 0; i < 10; i++) registers[2001 + i] = name[2 * i] << 8 | name[2 * i + 1];
            registers[2019] = 142; registers[2020] = 1; registers[2021] = poles; registers[2022] = 1000; registers[2031] = 2;
            registers[401] = 256;
            var gateway = NewDevice(TypeId.UMG, "unit any\n" + string.Concat(registers.Select(x => $"input {x.Key + 3999} {x.Value}\n"))
                + string.Concat(Enumerable.Range(6100, 108).Concat(new[] { 2300, 2301 }).Select(x => $"holding {x} 0\n")));
            gateway.Handle.Communication.Tcp.GatewayPort = (ushort)m_StandIn.Port;
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA27, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "Breaker", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, gateway.Handle));
            return ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
        }

        /// <summary>
        /// A 3VA27 below a gateway whose configuration differs from the project (four poles: pole code 1 at set register 2021; breaking
        /// capacity H; rating plug L off): Yes to the take-over once, and a second action asks no more.
        /// </summary>
        [Fact]
        public void Sentron3VA27BelowGatewayKeepsTheTakenOverConfiguration()
        {
            Device breaker = New3VA27BelowGateway(1);
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            try
            {
                Assert.True(Run(breaker, "LastTripMessage", true), Diag());
                Assert.Single(m_Feedback.Messages);
                Assert.Equal(new[] { 1, 5, 1 }, new[] { "UsedPoleNumber", "Aic", "InType" }.Select(x => breaker.ParameterSetProperties.Get<IProperty>(x).Value.ToInt()));
                m_Feedback.Messages.Clear();
                Assert.True(Run(breaker, "LastTripMessage", true), Diag());
                Assert.Empty(m_Feedback.Messages);
            }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }
        }

        /// <summary>
        /// A 3VA27 below a gateway signals itself: in the Set blinking mode box, Start reads the wink bit (bit 1 of its status
        /// flags, set register 403) and, off, writes the toggle command 0x000A to COMMAND (2301); once the device winks, Stop writes it again.
        /// </summary>
        [Fact]
        public void Sentron3VA27BelowGatewayBlinks()
        {
            Device breaker = New3VA27BelowGateway(0);
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            var written = new List<ushort>();
            try
            {
                WindowThread.Run(() =>
                {
                    var user = new Timer { Interval = 200 };
                    int step = 0;
                    user.Tick += (s, e) =>
                    {
                        var box = Application.OpenForms.OfType<SetBlinkingBox>().FirstOrDefault();
                        if (box == null) return;
                        var buttons = box.Controls.OfType<DevExpress.XtraEditors.SimpleButton>().ToArray();
                        if (step == 0) { step = 1; buttons.Single(x => x.Text == "Start").PerformClick(); }
                        else if (step == 1 && box.Controls.OfType<Label>().Any(x => x.Text == "The device signals itself."))
                        {
                            step = 2;
                            written.Add(m_StandIn.HoldingRegisters[2300]);
                            m_StandIn.HoldingRegisters[2300] = 0;
                            m_StandIn.InputRegisters[4402] = 2;
                            buttons.Single(x => x.Text == "Stop").PerformClick();
                            written.Add(m_StandIn.HoldingRegisters[2300]);
                            user.Stop();
                            box.Close();
                        }
                    };
                    user.Start();
                    Assert.True(Run(breaker, "SetBlinkingMode", quiet: false), Diag());
                    user.Dispose();
                });
            }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }
            Assert.Equal(new ushort[] { 0x000A, 0x000A }, written);
        }
        /// <summary>
        /// A 3WL10's message log (Load to PC; PC interface Ethernet, device interface TCP) with a trip of each type its details format
        /// (17 registers a trip from set register 4001, parameters 1-3 at 4015-4017): each trip reads by its reason, and each of its
        /// detail rows by name.
        /// </summary>
        [Fact]
        public void Sentron3WL10MessageLogReadsEachTripAsText()
        {
            int[] types = { 1, 2, 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, 15, 16, 17, 18, 20, 24, 39 };
            var registers = Enumerable.Range(2011, 35).Concat(Enumerable.Range(3001, 4)).Concat(Enumerable.Range(4001, 17 * (types.Length + 1))).ToDictionary(x => x, x => 0);
            byte[] name = Encoding.ASCII.GetBytes("3WL1006-2AA1".PadRight(20, (char)0));
            for (int i = 0; i < 10; i++) registers[2001 + i] = name[2 * i] << 8 | name[2 * i + 1];
            registers[2019] = 141; registers[2022] = 400;
            long time = new DateTimeOffset(2026, 12, 1, 10, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();
            for (int i = 0; i < types.Length; i++)
            {
                int trip = 4001 + 17 * i;
                registers[trip] = i + 1; registers[trip + 1] = types[i]; registers[trip + 2] = (int)((time - i) >> 16); registers[trip + 3] = (int)((time - i) & 0xFFFF);
                registers[trip + 14] = 2048; registers[trip + 15] = 250; registers[trip + 16] = 4000;
            }
            Device device = NewDevice(TypeId.Sentron3WL10, "unit any\n" + string.Concat(registers.Select(x => $"input {x.Key - 1} {x.Value}\n")));
            device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            KernelSettings.Default.TimeoutForModbusRtu = 10000;
            try { Assert.True(Run(device, "ReadMessageLog"), Diag()); }
            finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }

            var trips = ((IReadMessageLog)m_Action).Messages.Cast<IMessageLogEntry>().ToArray();
            Assert.Equal(types.Length, trips.Length);
            Assert.All(trips, x => Assert.DoesNotContain(Siemens.Automation.PMC.Properties.Resource.UnknownEvent.Split('{')[0], x.Text));
            Assert.Equal(types.Length, trips.Select(x => x.Text).Distinct().Count());
            Assert.All(trips, x => Assert.All(x.Details.Cast<PropertyGridProperty>(), row => Assert.False(string.IsNullOrEmpty(row.DisplayName) || string.IsNullOrEmpty(Convert.ToString(row.GetValue(row))), x.Text)));
            Assert.Contains(trips.Single(x => x.Text == "Underfrequency (UF)").Details.Cast<PropertyGridProperty>(), row => row.DisplayName == "Underfrequency threshold, set A" && Convert.ToString(row.GetValue(row)) == "2.5");
        }
        /// <summary>
        /// A 3WL's COM35 module (firmware V1.0.0 at set registers 15-16, version bytes: letter, major, minor, patch, as the device check and
        /// the update both read them) is updated with an own package (COM35 application V1.1, 300 bytes): the package's version is checked
        /// against the module's (newer, listed), the update state `FWStatus` (set register 56320, chosen) reads 0, the package is written
        /// in blocks of 239 bytes at 0xDC01, the state reads 0 (done), and the module answers with V1.1.
        /// </summary>
        [Fact]
        public void Sentron3WLCom35FirmwareIsUpdated()
        {
            var payload = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            var module = new byte[48 + payload.Length];
            module[2] = 9;
            module[3] = 18;
            BitConverter.GetBytes((uint)module.Length).CopyTo(module, 4);
            Encoding.ASCII.GetBytes("V1.1.0-0.0.1.0".PadRight(40)).CopyTo(module, 8);
            payload.CopyTo(module, 48);
            uint crc = Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils.Crc32.Calculate(uint.MaxValue, module);
            module = module.Concat(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }).ToArray();
            string file = Path.Combine(Path.GetTempPath(), "com35" + Guid.NewGuid().ToString("N") + ".fwp");
            using (var package = System.IO.Packaging.Package.Open(file, FileMode.Create))
            {
                var content = new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("Content", new System.Xml.Linq.XElement("ProductName", "COM35"), new System.Xml.Linq.XElement("ProductVersion", "V1.1.0"),
                    new System.Xml.Linq.XElement("Modules", new System.Xml.Linq.XElement("Module", "app.bin"))));
                using (var stream = package.CreatePart(new Uri("/Content.xml", UriKind.Relative), "text/xml").GetStream()) content.Save(stream);
                using (var stream = package.CreatePart(new Uri("/app.bin", UriKind.Relative), "application/octet-stream").GetStream()) stream.Write(module, 0, module.Length);
            }
            var device = NewDevice(TypeId.Sentron3WL, "unit any\n" + string.Concat(Enumerable.Range(0, 17).Select(r => $"holding {r} 0\n")) +
                "holding 1 4\nholding 10 1\nholding 12 1\nholding 13 1\nholding 14 22017\nholding 15 0\nholding 56319 0\n" + string.Concat(Enumerable.Range(56320, 122).Select(r => $"holding {r} 0\n")));
            device.ParameterSetProperties.Get<IProperty>("COM").SetValue(3);
            device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
            m_Feedback.FileNames.Enqueue(file);
            // the module flashes after the last block and comes back with the new firmware
            var flashed = System.Threading.Tasks.Task.Run(() =>
            {
                for (int i = 0; i < 1200 && m_StandIn.HoldingRegisters[56320] != 2; i++) System.Threading.Thread.Sleep(50);
                m_StandIn.HoldingRegisters[14] = 'V' << 8 | 1;
                m_StandIn.HoldingRegisters[15] = 1 << 8;
            });

            try { Assert.True(Run(device, "UpdateCom35DeviceFirmware", quiet: false), Diag()); }
            finally { File.Delete(file); }
            // the last of the two blocks read back: block 2 of 2, the application's last 61 bytes, the first of them
            Assert.Equal(new ushort[] { 2, 2, (ushort)(61 << 8 | payload[239]) }, Enumerable.Range(56320, 3).Select(r => m_StandIn.HoldingRegisters[(ushort)r]).ToArray());
            Assert.True(flashed.IsCompleted);
        }

        /// <summary>The stand-in lines for an I&amp;M 0 block (27 registers from the stand-in's address): order and serial number, hardware revision 1, firmware V major.minor.0.</summary>
        private static string Im0(int address, string order, string serial, int major, int minor)
        {
            var text = Encoding.ASCII.GetBytes(order.PadRight(20) + serial.PadRight(16));
            return $"holding {address} 0\n" + string.Concat(Enumerable.Range(0, 18).Select(i => $"holding {address + 1 + i} {text[2 * i] << 8 | text[2 * i + 1]}\n")) +
                $"holding {address + 19} 1\nholding {address + 20} {'V' << 8 | major}\nholding {address + 21} {minor << 8}\n" + string.Concat(Enumerable.Range(22, 5).Select(i => $"holding {address + i} 0\n"));
        }

        /// <summary>
        /// A 3VA behind a COM800 (the COM800's firmware in the project as given), its ETU at 4.1 and its communication module (COM060,
        /// COM_ACC_IM0_DATA 1201) at the version given: the check before an action warns of incompatible firmware as the rule says (COM800 3.0
        /// or later with a COM060 2.1 or earlier and an ETU 3.1 or later; COM800 2.1 or earlier with a COM060 3.0 or later, or with a COM060
        /// 2.1 or earlier and an ETU 3.1 or later); the COM060's version is a known one, taken over as it is, so the project's consistency
        /// checks (run as the project's checker runs them) flag the same setups and no other.
        /// </summary>
        [Theory]
        [InlineData("3.1", 3, 1, false)]
        [InlineData("3.1", 1, 0, true)]
        [InlineData("2.0", 3, 1, true)]
        [InlineData("2.0", 2, 0, true)]
        public void Sentron3VABelowCom800WarnsOfIncompatibleFirmwareOnly(string com800Firmware, int comMajor, int comMinor, bool warned)
        {
            // the 3VA's identification (frame 160 A, ETU860, In 100 A, 3 poles, no EFB), its ETU's I&M 0 and its ETU state
            var com800 = NewDevice(TypeId.COM800, "unit any\nholding 500 0\nholding 530 0\nholding 1100 1\nholding 1101 160\nholding 1102 9\nholding 1103 100\nholding 1104 3\nholding 1105 0\n" +
                Im0(1000, "3VA2110-5KQ32-0AA0", "SN0001", 4, 1) + Im0(1200, "3VA9987-0TB10", "SN0060", comMajor, comMinor) + "holding 1310 0\nholding 1311 0\n");
            com800.ParameterSetProperties.Get<IProperty>("Firmware").SetValue(com800Firmware);
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "3VA", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, com800.Handle));
            var device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();

            Assert.Equal(com800Firmware, com800.Handle.Communication.Firmware);
            Assert.True(Run(device, "Ping", checkConfiguration: true), Diag());
            Assert.Equal(warned, m_Feedback.Messages.Contains(Siemens.Automation.PMC.Properties.Resource.ErrorMsgIncompatibility_CAT_MESSAGE));
            Assert.Equal($"{comMajor}.{comMinor}", device.ParameterSetProperties.Get<IProperty>("FirmwareCom").Value.ToString());
            var items = m_Handler.Project.Index.Items.ToArray();
            var checks = typeof(CheckMessage).Assembly.GetTypes().Where(x => x.BaseType == typeof(CheckMessage)).Select(x => x.GetMethod("Check", BindingFlags.NonPublic | BindingFlags.Static)).Where(x => x != null)
                .SelectMany(x => (IEnumerable<CheckMessage>)x.Invoke(null, new object[] { items })).Select(x => x.GetType().Name).ToArray();
            Assert.Equal(warned, checks.Contains("CheckSAR0639BDS"));
        }
    }
}
