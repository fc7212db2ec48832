using System;
using System.Collections.Generic;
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
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Business.Devices.ATC6300.Messages;
using Siemens.Automation.PMC.Business.Devices.ATC6500.Messages;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The ATC6300/ATC6500 access protection, the DSP800 download and firmware version and the ATC5300 message log, run as the
    /// Device menu runs them against the Modbus device stand-in on 127.0.0.1 (the stand-in's registers one below the set's).
    /// </summary>
    public class Part009AtcDspItemsTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);

        public Part009AtcDspItemsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        public void Dispose()
        {
            m_StandIn.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A device of the type in a new project, reached over Ethernet at the stand-in answering from the map.</summary>
        private Device NewDevice(TypeId typeId, string map)
        {
            m_StandIn.Load(new StringReader(map));
            m_StandIn.Start();
            Project project = Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, null, "D1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "Ethernet");
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return device;
        }

        /// <summary>I&amp;M 0 (27 registers at set register 64522): manufacturer 42 and the order number.</summary>
        private void SetIm0(string orderNumber)
        {
            byte[] order = System.Text.Encoding.ASCII.GetBytes(orderNumber.PadRight(20));
            for (int i = 0; i < 27; i++) m_StandIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
        }

        /// <summary>An ATC6x00: password management and the three passwords (set registers 20521-20524), the password preset (0x1FEE, 8174), the commands (301-303), the module trigger (8433) and slots.</summary>
        private static string AtcMap(string slaveId, IEnumerable<int> slots, int protection)
        {
            return "unit any\nslaveid " + slaveId + "\n" + string.Join("\n", new[] { 300, 301, 302, 8173, 8432, 20520, 20521, 20522 }.Concat(slots).Select(r => "holding " + r + " 0")) +
                "\nholding 20523 " + protection + "\n";
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        /// <summary>Runs the command as the Device menu does (with no progress bar), the user answering each of its password dialogs in turn.</summary>
        private static DeviceAction Run(Device device, string commandName, Action<SimpleDialog, List<TextBox>> user = null)
        {
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<SimpleDialog>().FirstOrDefault(x => x.Visible && !answered.Contains(x));
                if (dialog == null || user == null) return;
                answered.Add(dialog);
                user(dialog, Descendants(dialog).OfType<TextBox>().ToList());
            };
            timer.Start();
            DeviceAction action = null;
            try
            {
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[commandName], x =>
                {
                    x.DisableProgressBar = true;
                    x.CheckConfiguration = false;
                    action = x;
                });
            }
            finally
            {
                timer.Dispose();
            }
            return action;
        }

        private ushort[] Registers(params int[] registers)
        {
            return registers.Select(x => m_StandIn.HoldingRegisters[(ushort)(x - 1)]).ToArray();
        }

        /// <summary>
        /// Access protection > Enable of an unprotected ATC: its dialog shows the device's remote, user and advanced level passwords
        /// (set registers 20521-20523); the ones typed are written with protection on (20524) and saved with a reboot (5 at 303).
        /// Change password then shows them as read back from the device and writes the new ones.
        /// </summary>
        [Theory]
        [InlineData("ATC6300", "3KC9000-8TL40", "76", new[] { 32781, 32783, 32785 })]
        [InlineData("ATC6500", "3KC9000-8TL50", "77", new[] { 32864, 32865, 32866 })]
        public void AtcAccessProtectionIsEnabledAndItsPasswordsChanged(string family, string orderNumber, string slaveId, int[] slots)
        {
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var device = NewDevice(family == "ATC6300" ? TypeId.ATC6300 : TypeId.ATC6500, AtcMap(slaveId, slots, 0));
                SetIm0(orderNumber);
                m_StandIn.HoldingRegisters[20521] = 1000;
                m_StandIn.HoldingRegisters[20522] = 2000;
                string shown = null;

                var enable = Run(device, "EnableDisable", (dialog, boxes) =>
                {
                    shown = string.Join(" ", boxes.Select(x => x.Text));
                    boxes[0].Text = "1234";
                    boxes[1].Text = "1111";
                    boxes[2].Text = "2222";
                    ((Button)dialog.AcceptButton).PerformClick();
                });

                Assert.False(enable.Status.IsProblematic || enable.Status.IsCancelled, enable.Status.ToString());
                Assert.Equal("0 1000 2000", shown);
                Assert.Equal(new ushort[] { 1234, 1111, 2222, 1, 5 }, Registers(20521, 20522, 20523, 20524, 303));

                m_StandIn.HoldingRegisters[302] = 0;
                var change = Run(device, "ChangePassword", (dialog, boxes) =>
                {
                    if (dialog is PasswordDialog)
                    {
                        // the device is protected now: its password is asked for first
                        boxes[0].Text = "1234";
                        ((Button)dialog.AcceptButton).PerformClick();
                        return;
                    }
                    shown = string.Join(" ", boxes.Select(x => x.Text));
                    boxes[0].Text = "4321";
                    boxes[1].Text = "3333";
                    boxes[2].Text = "4444";
                    ((Button)dialog.AcceptButton).PerformClick();
                });

                Assert.False(change.Status.IsProblematic || change.Status.IsCancelled, change.Status.ToString());
                Assert.Equal("1234 1111 2222", shown);
                Assert.Equal(new ushort[] { 4321, 3333, 4444, 1, 5 }, Registers(20521, 20522, 20523, 20524, 303));
            });
        }

        /// <summary>
        /// A protected ATC6300 answers its I&amp;M 0 only once it has the password: Access protection > Disable asks for it; the dialog
        /// refuses a password that is not four digits (and says so), takes 1234, which the device gets at its password register
        /// (0x1FEE) before the protection is switched off (0 at 20524) and saved with a reboot.
        /// </summary>
        [Fact]
        public void ProtectedAtcTakesTheRightPasswordAndIsUnprotected()
        {
            WindowThread.Run(() =>
            {
                var feedback = new TestFeedback { Answer = DialogResult.Yes };
                AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
                var device = NewDevice(TypeId.ATC6300, AtcMap("76", new[] { 32781, 32783, 32785 }, 1));
                string refused = null;

                var disable = Run(device, "EnableDisable", (dialog, boxes) =>
                {
                    var ok = (Button)dialog.AcceptButton;
                    boxes[0].Text = "12";
                    ok.PerformClick();
                    refused = dialog.Visible ? string.Join("|", feedback.Messages) : "closed";
                    boxes[0].Text = "1234";
                    // the device unlocks its identification for the password typed
                    SetIm0("3KC9000-8TL40");
                    ok.PerformClick();
                });

                Assert.False(disable.Status.IsProblematic || disable.Status.IsCancelled, disable.Status.ToString());
                Assert.Equal(Siemens.Automation.PMC.Properties.Resource.WrongPasswordEntered, refused);
                Assert.Equal(new ushort[] { 1234, 0, 5 }, Registers(8174, 20524, 303));
            });
        }

        /// <summary>
        /// Download configuration of a DSP800 whose monitored COM800 address is its own (127.0.0.1): the check of the monitored devices
        /// finds none there and asks; Yes writes the monitored addresses (set registers 1001-1008), which an upload reads back.
        /// </summary>
        [Fact]
        public void Dsp800DownloadWritesTheMonitoredAddresses()
        {
            WindowThread.Run(() =>
            {
                var feedback = new TestFeedback { Answer = DialogResult.Yes };
                AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
                // not in update mode (511), no password (65299-65300), the monitored addresses (1001-1008)
                var device = NewDevice(TypeId.DSP800, "unit any\ndevid SIEMENS\ndevid DSP800\nholding 510 0\nholding 65298 0\nholding 65299 0\n" +
                    string.Concat(Enumerable.Range(1000, 8).Select(r => "holding " + r + " 0\n")));
                SetIm0("7KM8000-0AA00-0AA0");
                m_StandIn.HoldingRegisters[64541] = 'V' << 8 | 1;
                device.ParameterSetProperties.Get<IProperty>("BDSIPAddress").SetValue("127.0.0.1");

                var download = Run(device, "DownloadConfiguration");

                Assert.False(download.Status.IsProblematic || download.Status.IsCancelled, download.Status.ToString());
                Assert.StartsWith(Siemens.Automation.PMC.Properties.Resource.WarningMsg_DSPMonitoredDeviceCannotBeReached, feedback.Messages.First());
                Assert.Equal(new ushort[] { 0x7F00, 1 }, Registers(1001, 1002));

                m_StandIn.HoldingRegisters[1002] = 10 << 8;
                m_StandIn.HoldingRegisters[1003] = 7;
                var upload = Run(device, "UploadConfiguration");

                Assert.False(upload.Status.IsProblematic || upload.Status.IsCancelled, upload.Status.ToString());
                Assert.Equal("10.0.0.7", device.ParameterSetProperties.Get<IProperty>("3WL10_1_IPAddress").Value.ToString());
            });
        }

        /// <summary>
        /// Device &gt; Update firmware of a DSP800 (firmware 0.9) with an own package (DSP800 application V1.0.0, stream 12 of device 10) runs to
        /// its result as the device takes it: ENTER_UPDATE_MODE (1511, not answered) sets update mode (DSP_STATE, 511), PREPARE_UPDATE
        /// (1512-1514: file id, size) the prepared bit (DSP_FIRMWARE_UPDATE_STATE, 512), the module's payload goes to its device file,
        /// VERIFY_UPDATE (1515) clears the prepared bit and LEAVE_UPDATE_MODE (1516-1518: confirm, the version) update mode; both bits
        /// are the high byte's bit 0 (stand-in value 256).
        /// </summary>
        [Fact]
        public void Dsp800FirmwareUpdateRunsToItsResult()
        {
            var module = new byte[48 + 16];
            for (int i = 48; i < module.Length; i++) module[i] = (byte)i;
            module[2] = 12;
            module[3] = 10;
            BitConverter.GetBytes((uint)module.Length).CopyTo(module, 4);
            System.Text.Encoding.ASCII.GetBytes("V1.0.0-0.0.1.0".PadRight(40)).CopyTo(module, 8);
            uint crc = Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils.Crc32.Calculate(uint.MaxValue, module);
            module = module.Concat(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }).ToArray();
            string file = Path.Combine(Path.GetTempPath(), "dsp800" + Guid.NewGuid().ToString("N") + ".fwp");
            using (var package = System.IO.Packaging.Package.Open(file, FileMode.Create))
            {
                var content = new System.Xml.Linq.XElement("Content", new System.Xml.Linq.XElement("ProductName", "DSP800"), new System.Xml.Linq.XElement("ProductVersion", "V1.0.0"),
                    new System.Xml.Linq.XElement("Modules", new System.Xml.Linq.XElement("Module", "app.bin")));
                using (var stream = package.CreatePart(new Uri("/Content.xml", UriKind.Relative), "text/xml").GetStream()) content.Save(stream);
                using (var stream = package.CreatePart(new Uri("/app.bin", UriKind.Relative), "application/octet-stream").GetStream()) stream.Write(module, 0, module.Length);
            }
            try
            {
                WindowThread.Run(() =>
                {
                    var feedback = new TestFeedback(file) { Answer = DialogResult.Yes };
                    AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
                    // not in update mode (511, 512), no password (65299-65300), the versions (1101-1108), the update commands (1511-1518)
                    var device = NewDevice(TypeId.DSP800, "unit any\ndevid SIEMENS\ndevid DSP800\nholding 510 0\nholding 511 0\nholding 65298 0\nholding 65299 0\n" +
                        string.Concat(Enumerable.Range(1100, 8).Concat(Enumerable.Range(1510, 8)).Select(r => "holding " + r + " 0\n")) +
                        "unanswered 1510\nonwrite 1510 510 256\nonwrite 1511 511 256\nonwrite 1514 511 0\nonwrite 1515 510 0\nfile 10 12\n");
                    SetIm0("7KM8000-0AA00-0AA0");
                    m_StandIn.HoldingRegisters[64541] = 'V' << 8;
                    m_StandIn.HoldingRegisters[64542] = 9 << 8;

                    var update = Run(device, "UpdateDeviceFirmware");

                    Assert.False(update.Status.IsProblematic || update.Status.IsCancelled, update.Status + " " + string.Join("|", feedback.Messages));
                    Assert.Equal(module.Skip(48).Take(16), m_StandIn.Files[0x0A0C]);
                    Assert.Equal(new ushort[] { 0x0A0C, 0, 48 + 16, 0, 'V' << 8 | 1, 0 }, Registers(1512, 1513, 1514, 1516, 1517, 1518));
                    Assert.Equal(new ushort[] { 0, 0 }, Registers(511, 512));
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>An ATC5300 on a COM port is talked to on the port its device check stores in its DeviceInterface: RS232 (6), RS485 (1).</summary>
        [Fact]
        public void Atc5300OnAComPortIsTalkedToOnThePortItsDeviceCheckStores()
        {
            Project project = Project.NewProject();
            ICreatorCommand command = new CommandNewProjectItem(project.ObjectHandler, TypeId.ATC5300, InsertPosition.AsChild, null, "D1", false);
            command.Do();
            var device = command.Handles.First().GetBody<Device>();
            typeof(CommunicationParameters).GetProperty("PCInterface", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(device.Handle.Communication, "COM1");

            Assert.Equal(new[] { ComInterfaceEnum.SerialRS232, ComInterfaceEnum.SerialRS485 }, new[] { 6, 1 }.Select(x =>
            {
                device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValueRaw(x);
                return device.GetCommunicationType();
            }).ToArray());
        }

        /// <summary>
        /// Read message log of an ATC5300 on RS485 below a universal Modbus gateway (its Modbus port at the stand-in), as its message log
        /// view runs it: the device check reads its type (report slave id: code 0x61, software 7, parameters 2) and serial settings, then
        /// the log reads the most recent event's position (set register 301) and the number of events (302) and the events
        /// from the buffer (1001, four registers each: time, date, code), all as input registers.
        /// </summary>
        [Fact]
        public void Atc5300MessageLogReadsItsEvents()
        {
            WindowThread.Run(() =>
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
                var map = "unit any\nslaveid 61 07 00 02\ninput 300 2\ninput 301 2\n" + string.Concat(new[] { 63100, 63101, 63102, 63103, 63110, 63111, 63112, 63113 }.Select(r => "input " + r + " 0\n")) +
                    // 2024-06-15 14:30:45 ATC power on, 2024-06-15 14:31:00 mode changed to automatic
                    "input 1000 3614\ninput 1001 11535\ninput 1002 1560\ninput 1003 1\ninput 1004 3615\ninput 1005 15\ninput 1006 1560\ninput 1007 7\n";
                m_StandIn.Load(new StringReader(map));
                m_StandIn.Start();
                Project project = Project.NewProject();
                var gatewayCommand = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "Gateway", false);
                ((Siemens.Automation.PMC.Business.Commands.ICommand)gatewayCommand).Do();
                IProjectItemHandle gateway = ((ICreatorCommand)gatewayCommand).Handles.Single();
                gateway.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                gateway.Communication.Tcp.GatewayPort = (ushort)m_StandIn.Port;
                var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.ATC5300, InsertPosition.AsChild, project.MasterData.Handle, "ATS", false);
                ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(command, gateway)).Do();
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();

                var read = Run(device, "ReadMessageLog");

                Assert.False(read.Status.IsProblematic || read.Status.IsCancelled, read.Status.ToString());
                var events = ((Siemens.Automation.PMC.Business.Devices.ATC5300.Action.ReadMessageLog)read).Messages.ToList();
                Assert.Equal(new[] { new DateTime(2024, 6, 15, 14, 30, 45), new DateTime(2024, 6, 15, 14, 31, 0) }, events.Select(x => x.DateTime).ToArray());
            });
        }

        /// <summary>
        /// The message texts of the ATC5300 (records of four registers: time, date, code) and of the ATC6300 and ATC6500 (an ASCII record,
        /// an alarm's id after the comma) are read from their resources: texts, not the codes' names.
        /// </summary>
        [Fact]
        public void AtcMessageLogsReadTheirTexts()
        {
            var texts = new[] { 1, 7 }.Select(code => ((IMessageLogEntry)new ATC5300Message(new ushort[] { 3614, 11535, 1560, (ushort)code }, 1, false)).Text)
                .Concat(new IATC6x00MessageHandler[] { new ATC6300MessageHandler(), new ATC6500MessageHandler() }.SelectMany(handler =>
                    new[] { "E1200", "E0200,A01" }.Select(message =>
                    {
                        byte[] record = System.Text.Encoding.ASCII.GetBytes(("2026/12/01;10:00:00;" + message).PadRight(30));
                        return ((IMessageLogEntry)new ATC6x00Message(Enumerable.Range(0, 15).Select(i => (ushort)(record[2 * i] << 8 | record[2 * i + 1])).ToArray(), handler)).Text;
                    })));
            Assert.Equal(new[] { "ATC power on", "Mode changed to AUT", "Line 1 OK (instantaneous)", "Alarm begin: A01 - Alarm A01", "Line 1 OK (instantaneous)", "Alarm begin: A01 - Alarm A01" }, texts.ToArray());
        }

        /// <summary>An ATC6500 log entry whose message text holds a semicolon itself: the entry is kept, with its date and time and its text.</summary>
        [Fact]
        public void AtcMessageWithSemicolonInItsTextIsRead()
        {
            byte[] record = System.Text.Encoding.ASCII.GetBytes("2026/12/01;10:00:00;E1200;1".PadRight(30));
            var message = new ATC6x00Message(Enumerable.Range(0, 15).Select(i => (ushort)(record[2 * i] << 8 | record[2 * i + 1])).ToArray(), new ATC6500MessageHandler());

            Assert.True(message.IsValid);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), ((IMessageLogEntry)message).DateTime);
            Assert.Equal("Line 1 OK (instantaneous)", ((IMessageLogEntry)message).Text);
        }
    }
}
