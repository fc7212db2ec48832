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
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// PAC4200/PAC3200 device actions run as a mass operation runs them (quiet, no progress bar, no
    /// confirmation) against the Modbus device stand-in on 127.0.0.1.
    /// </summary>
    public class Part009PacDeviceTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);

        public Part009PacDeviceTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        public void Dispose()
        {
            m_Device.Dispose();
        }

        /// <summary>The stand-in as a meter of the given type: identification, I&amp;M 0 (27 registers at 64522), password and Ethernet registers and the map's registers.</summary>
        private void StartDevice(string type, string orderId, string map)
        {
            m_Device.Load(new StringReader("unit 255\ndevid SIEMENS\ndevid " + type + "\n" + map));
            var im0 = new ushort[27];
            im0[0] = 42;
            byte[] order = Encoding.ASCII.GetBytes(orderId.PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) m_Device.HoldingRegisters[(ushort)(64521 + i)] = im0[i];
            // password protection (off); Ethernet settings: MAC address, subnet mask, gateway, IP address, protocol, port, HTTP port, subnet firewall, DHCP
            m_Device.HoldingRegisters[65298] = m_Device.HoldingRegisters[65299] = 0;
            for (ushort register = 63000; register < 63020; register++) m_Device.HoldingRegisters[register] = 0;
            m_Device.Start();
        }

        /// <summary>A device of the type in a new project, reached over Ethernet at the stand-in.</summary>
        private Device CreateDevice(TypeId typeId)
        {
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            // the command's own Do: CommandProcessor.Do has no project notification handler to record it with yet
            ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
            Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            // the stand-in answers one unit id: the one the actions address the device by over TCP
            device.Handle.Communication.ModbusAddress = 255;
            return device;
        }

        /// <summary>Runs the command as MassOperationCommand does, with the settings of a mass operation.</summary>
        private static DeviceAction Run(Device device, string commandName, Action<DeviceAction> init = null)
        {
            var command = (Command)device.GetParameterSet().DictionaryCommands[commandName];
            DeviceAction action = null;
            device.CmdDeviceAction(command, x =>
            {
                x.DisableProgressBar = true;
                x.CheckConfiguration = false;
                x.IsQuiet = true;
                x.DisableCommunicationError = true;
                x.DisableConfirmation = true;
                init?.Invoke(x);
                action = x;
            });
            return action;
        }

        [Fact]
        public void Pac4200ParametersAreUploadedAndDownloaded()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 50010 0\nholding 50011 30\n");
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction upload = Run(device, "UploadConfiguration");
            Assert.False(upload.Status.IsProblematic, upload.Status.ToString());
            var demandPeriod = device.ParameterSetProperties.Get<IProperty>("DemandPeriod");
            Assert.Equal(30, demandPeriod.Value.ToInt());

            demandPeriod.SetValue(60);
            DeviceAction download = Run(device, "DownloadConfiguration");
            Assert.False(download.Status.IsProblematic, download.Status.ToString());
            Assert.Equal((ushort)60, m_Device.HoldingRegisters[50011]);
        }

        /// <summary>A PAC3200 at SEAbus TCP (a new one's protocol) is reached in SEAbus IP frames, one set to Modbus TCP in Modbus TCP frames (the stand-in answers only those);
        /// the protocol uploaded (set registers 63011-63012) reads as its list text.</summary>
        [Theory]
        [InlineData(EthernetProtocol.SeabusTcp, "seabus 1")]
        [InlineData(EthernetProtocol.ModbusTcp, "seabus 0")]
        public void Pac3200ParametersAreUploadedAndDownloaded(EthernetProtocol protocol, string framing)
        {
            StartDevice("PAC3200", "7KM2112-0BA00-3AA0", framing + "\nholding 50034 0\nholding 50035 5\n");
            Device device = CreateDevice(TypeId.PAC3200);
            device.Handle.Communication.Tcp.Protocol = protocol;
            device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            m_Device.HoldingRegisters[63011] = (ushort)protocol;

            DeviceAction upload = Run(device, "UploadConfiguration");
            Assert.False(upload.Status.IsProblematic, upload.Status.ToString());
            Assert.Equal(protocol == EthernetProtocol.SeabusTcp ? "SEAbus TCP" : "Modbus TCP", device.ParameterSetProperties.Get<IProperty>("Protocol").ToString());
            var menuScreen = device.ParameterSetProperties.Get<IProperty>("DeafaultMenuScreen");
            Assert.Equal(5, menuScreen.Value.ToInt());
            Assert.Equal(EditStatusEnum.Synchron, device.EditStatus);

            menuScreen.SetValue(7);
            DeviceAction download = Run(device, "DownloadConfiguration");
            Assert.False(download.Status.IsProblematic, download.Status.ToString());
            Assert.Equal((ushort)7, m_Device.HoldingRegisters[50035]);
        }
    
        [Fact]
        public void Pac4200ExtremaAreReset()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 60002 1\nholding 60003 1\n");
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction reset = Run(device, "ResetExtrema");

            Assert.False(reset.Status.IsProblematic, reset.Status.ToString());
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[60002]);
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[60003]);
        }

        /// <summary>The energy counters are reset: each resettable counter is written 0.</summary>
        [Fact]
        public void Pac4200EnergyCountersAreReset()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 800 16531\n" + string.Concat(Enumerable.Range(801, 39).Select(x => "holding " + x + " 0\n")));
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction reset = Run(device, "ResetEnergyCounters");

            Assert.False(reset.Status.IsProblematic, reset.Status.ToString());
            Assert.Equal(new ushort[] { 0, 0, 0, 0 }, Enumerable.Range(800, 4).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
        }

        /// <summary>A write-protected device answers writes with Modbus exception 07: the download ends with that error.</summary>
        [Fact]
        public void DownloadToWriteProtectedDeviceEndsWithModbusException()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 50010 0\nholding 50011 30\n");
            m_Device.WriteProtected = true;
            Device device = CreateDevice(TypeId.PAC4200);
            device.ParameterSetProperties.Get<IProperty>("DemandPeriod").SetValue(60);

            DeviceAction download = Run(device, "DownloadConfiguration");

            Assert.False(device.CmdDeviceActionSucceed);
            Assert.True(download.Status.Error.Is<ModbusExceptionError>(), download.Status.ToString());
            Assert.Equal((ushort)30, m_Device.HoldingRegisters[50011]);
        }

        /// <summary>The user stops an upload once the device's identification and I&amp;M 0 are read (its second progress step): the action ends stopped and the rest is not read.</summary>
        [Fact]
        public void UploadStoppedByUserEndsStopped()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 50010 0\nholding 50011 30\n");
            Device device = CreateDevice(TypeId.PAC4200);

            int steps = 0;
            DeviceAction upload = Run(device, "UploadConfiguration", x => x.Progress += (s, e) => { if (++steps == 2) x.Stop(); });

            Assert.True(device.CmdDeviceActionStoppedByUser);
            Assert.True(upload.Status.IsStopped);
            Assert.Equal(15, device.ParameterSetProperties.Get<IProperty>("DemandPeriod").Value.ToInt());
            Assert.Equal(EditStatusEnum.Undefined, device.EditStatus);
        }
    
        /// <summary>With SNTP off, the device clock is set to the PC's time (seconds since 1970 in its first two registers).</summary>
        [Fact]
        public void Pac4200DateAndTimeAreSet()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 50231 0\nholding 50232 0\nholding 797 0\nholding 798 0\nholding 799 0\nholding 800 0\n");
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction setTime = Run(device, "DateAndTimeSettings");

            Assert.False(setTime.Status.IsProblematic, setTime.Status.ToString());
            int seconds = m_Device.HoldingRegisters[797] << 16 | m_Device.HoldingRegisters[798];
            Assert.InRange(new DateTime(1970, 1, 1).AddSeconds(seconds), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
        }
    
        /// <summary>A PAC3200 answers where the project's PAC4200 is (SNTP off): the device check fails and the clock is not set.</summary>
        [Fact]
        public void Pac4200DateAndTimeAreNotSetOnAnotherDeviceType()
        {
            StartDevice("PAC3200", "7KM2112-0BA00-3AA0", "holding 50231 0\nholding 50232 0\nholding 797 0\nholding 798 0\nholding 799 0\nholding 800 0\n");
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction setTime = Run(device, "DateAndTimeSettings");

            Assert.True(setTime.Status.IsProblematic, setTime.Status.ToString());
            Assert.Equal(0, m_Device.HoldingRegisters[797] | m_Device.HoldingRegisters[798]);
        }
    
        /// <summary>The PAC3220 with SNTP off and no write protection: its clock is set to the PC's time (seconds since 1970 at register 800).</summary>
        [Fact]
        public void Pac3220DateAndTimeAreSet()
        {
            StartDevice("PAC3220", "7KM3220-0BA01-1DA0", "holding 50231 0\nholding 50232 0\nholding 65302 0\nholding 65303 0\nholding 799 0\nholding 800 0\n");
            Device device = CreateDevice(TypeId.PAC3220);

            DeviceAction setTime = Run(device, "DateAndTimeSettings");

            Assert.False(setTime.Status.IsProblematic, setTime.Status.ToString());
            int seconds = m_Device.HoldingRegisters[799] << 16 | m_Device.HoldingRegisters[800];
            Assert.InRange(new DateTime(1970, 1, 1).AddSeconds(seconds), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
        }
    
        /// <summary>The PAC3220 with its SNTP client on: setting its clock is refused with the warning, the clock stays.</summary>
        [Fact]
        public void Pac3220WithSntpKeepsItsClock()
        {
            StartDevice("PAC3220", "7KM3220-0BA01-1DA0", "holding 50231 0\nholding 50232 1\nholding 65302 0\nholding 65303 0\nholding 799 0\nholding 800 0\n");
            Device device = CreateDevice(TypeId.PAC3220);
            var feedback = new TestFeedback();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            DeviceAction setTime;
            try
            {
                setTime = Run(device, "DateAndTimeSettings");
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }

            Assert.True(setTime.Status.IsCancelled);
            Assert.Equal(new[] { Siemens.Automation.PMC.Properties.Resource.ErrorMsgSetDateTimeNotValid }, feedback.Messages);
            Assert.Equal(0, m_Device.HoldingRegisters[799] | m_Device.HoldingRegisters[800]);
        }
    
        /// <summary>A PAC3220 added from the Library (its Ethernet rows empty): Download configuration writes the changed digital output action
        /// (set register 50041) and leaves the device's Ethernet registers (set registers 63001-63020) as they are.</summary>
        [Fact]
        public void Pac3220DownloadLeavesTheEthernetRegisters()
        {
            StartDevice("PAC3220", "7KM3220-0BA01-1DA0", string.Concat(new[] { 50040, 50042, 50052, 50054, 65302 }.Select(x => "holding " + x + " 0\nholding " + (x + 1) + " 0\n")));
            new ushort[] { 0xFFFF, 0xFF00, 0x7F00, 1, 0x7F00, 1, 0, 0, 0, 502 }.Select((x, i) => m_Device.HoldingRegisters[(ushort)(63004 + i)] = x).ToList();
            ushort[] ethernet = Enumerable.Range(63000, 20).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray();
            Device device = CreateDevice(TypeId.PAC3220);
            device.ParameterSetProperties.Get<IProperty>("DigitalOutput0.0Action").SetValue(2);

            DeviceAction download = Run(device, "DownloadConfiguration");
            Assert.False(download.Status.IsProblematic, download.Status.ToString());
            Assert.Equal((ushort)2, m_Device.HoldingRegisters[50041]);
            Assert.Equal(ethernet, Enumerable.Range(63000, 20).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
        }

        /// <summary>A PAC3220's LED colours: the download writes the codes of the picked colours (Green 3, Purple 6) to set registers 50053 and 50055;
        /// an upload shows the colours of the device's codes (5 Blue, 7 White).</summary>
        [Fact]
        public void Pac3220LedColoursAreDownloadedAndUploaded()
        {
            StartDevice("PAC3220", "7KM3220-0BA01-1DA0", string.Concat(new[] { 50040, 50042, 50052, 50054, 65302 }.Select(x => "holding " + x + " 0\nholding " + (x + 1) + " 0\n")));
            Device device = CreateDevice(TypeId.PAC3220);
            device.ParameterSetProperties.Get<IProperty>("ColorOnProp").SetValue(System.Drawing.Color.Green);
            device.ParameterSetProperties.Get<IProperty>("ColorOffProp").SetValue(System.Drawing.Color.Purple);

            DeviceAction download = Run(device, "DownloadConfiguration");
            Assert.False(download.Status.IsProblematic, download.Status.ToString());
            Assert.Equal(new ushort[] { 3, 6 }, new[] { m_Device.HoldingRegisters[50053], m_Device.HoldingRegisters[50055] });

            // the codes 5 and 7; subnet mask 255.255.255.0, gateway and IP address 127.0.0.1 (an upload warns of an IP address 0.0.0.0)
            new ushort[] { 0xFFFF, 0xFF00, 0x7F00, 1, 0x7F00, 1 }.Select((x, i) => m_Device.HoldingRegisters[(ushort)(63004 + i)] = x).ToList();
            m_Device.HoldingRegisters[50053] = 5;
            m_Device.HoldingRegisters[50055] = 7;
            DeviceAction upload = Run(device, "UploadConfiguration");
            Assert.False(upload.Status.IsProblematic, upload.Status.ToString());
            Assert.Equal(new[] { System.Drawing.Color.Blue, System.Drawing.Color.White }, new[] { "ColorOnProp", "ColorOffProp" }.Select(x => (System.Drawing.Color)device.ParameterSetProperties.Get<IProperty>(x).Value.Value));
        }
    
        /// <summary>The message log lists the device's event memory up to its event counter, with each event's id and time.</summary>
        [Fact]
        public void Pac4200MessageLogIsRead()
        {
            // records: OID, time (seconds since 1970), event id, ..., byte 14 bit 7 = coming
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 50235 0\nholding 50236 0\nholding 50237 0\nholding 50238 0\n"
                + "holding 412 0\nholding 413 1\n"
                + "event 00 00 00 00 65 00 00 00 00 01 00 00 00 00 80 00 00 00 00 00\n"
                + "event 00 00 00 01 65 00 00 3C 00 05 00 00 00 00 80 00 65 00 00 00\n");
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction read = Run(device, "ReadMessageLog");

            Assert.False(read.Status.IsProblematic, read.Status.ToString());
            var messages = ((IReadMessageLog)read).Messages.Cast<IMessageLogEntry>().ToList();
            Assert.Equal(new[] { 1, 5 }, messages.Select(x => x.EventID).ToArray());
            Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(0x6500003C), messages[1].DateTime);
        }
    

        /// <summary>A PAC3200 firmware file (V2 layout) is sent in blocks of 122 registers, then the update command; the device is back after its reboot.</summary>
        [Fact]
        public void Pac3200FirmwareBlocksAreSent()
        {
            var map = new StringBuilder("holding 65305 0\n");
            for (int i = 0; i < 27; i++) map.Append("holding " + (64549 + i) + " 0\n");
            for (int i = 0; i < 122; i++) map.Append("holding " + (61201 + i) + " 0\n");
            StartDevice("PAC3200", "7KM2112-0BA00-3AA0", map.ToString());
            Device device = CreateDevice(TypeId.PAC3200);

            // 300 bytes: payload, sales version V3.2.0 at 12 from the end, layout 2 at 8 from the end, the CRC last
            var firmware = new byte[300];
            for (int i = 0; i < 288; i++) firmware[i] = (byte)i;
            new byte[] { (byte)'V', 3, 2, 0 }.CopyTo(firmware, 288);
            firmware[292] = 2;
            uint crc = Crc32.Calculate(firmware.Take(296).ToArray());
            new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }.CopyTo(firmware, 296);
            string file = Path.Combine(Path.GetTempPath(), "h2_pac3200.bin");
            File.WriteAllBytes(file, firmware);

            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback(file) { Answer = DialogResult.Yes });
            DeviceAction update;
            try
            {
                update = Run(device, "UpdateDeviceFirmware", x => x.DisableConfirmation = false);
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }

            Assert.False(update.Status.IsProblematic, update.Status.ToString());
            Assert.Equal((ushort)1, m_Device.HoldingRegisters[61201]); // the last of the two blocks
            Assert.Equal((ushort)2, m_Device.HoldingRegisters[61202]);
            Assert.Equal((ushort)42422, m_Device.HoldingRegisters[65305]);
        }
    
        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        /// <summary>
        /// The user changes the password in the dialog the action shows (old 0): with the new password empty OK is
        /// disabled, a confirmation typed differently is told and both are cleared; new 1234 confirmed, the device gets
        /// old and new password with the protection switched on. A PAC3120 (RS485, below a gateway) whose display only is
        /// protected (1; the project's protection 0) keeps that protection.
        /// </summary>
        [Theory]
        [InlineData("PAC4200", "7KM4212-0BA00-3AA0", 0)]
        [InlineData("PAC3120", "7KM3120-0BA01-1DA0", 1)]
        public void PasswordIsChanged(string type, string orderId, ushort protection)
        {
            StartDevice(type, orderId, "unit any\nholding 65294 0\nholding 65295 0\nholding 65296 0\nholding 65297 0\n");
            m_Device.HoldingRegisters[65299] = protection;
            Device device = type == "PAC4200" ? CreateDevice(TypeId.PAC4200) : CreateDeviceBelowGateway(TypeId.PAC3120);
            device.Password = "0";
            var feedback = new TestFeedback();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var okWithEmptyPassword = true;
            string afterMismatch = null;
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<SetPasswordDialog>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                var boxes = Descendants(dialog).OfType<TextBox>().ToList();
                var ok = (Button)dialog.AcceptButton;
                boxes[0].Text = "0";
                okWithEmptyPassword = ok.Enabled;
                boxes[1].Text = "1234";
                boxes[2].Text = "4321";
                ok.PerformClick();
                afterMismatch = boxes[1].Text + boxes[2].Text;
                boxes[1].Text = boxes[2].Text = "1234";
                ok.PerformClick();
            };
            user.Start();

            DeviceAction change;
            try
            {
                change = Run(device, "ChangePassword", x => x.DisableConfirmation = false);
            }
            finally
            {
                user.Dispose();
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }

            Assert.False(okWithEmptyPassword);
            Assert.Equal("", afterMismatch);
            Assert.Equal(new[] { Siemens.Automation.PMC.Properties.Resource.ErrorMsgNewPasswordDoNotMatch_CAT_MESSAGE }, feedback.Messages);
            Assert.False(change.Status.IsProblematic, change.Status.ToString());
            Assert.Equal(new ushort[] { 0, 0, 0, 1234, 0, 1 }, Enumerable.Range(65294, 6).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
            Assert.Equal("1234", device.Password);
        }
    
        /// <summary>
        /// The security cockpit switches the password protection off: with the project's password the device gets the
        /// password twice and protection 0.
        /// </summary>
        [Fact]
        public void Pac4200PasswordProtectionIsSwitchedOff()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 65294 0\nholding 65295 1234\nholding 65296 0\nholding 65297 1234\n");
            m_Device.HoldingRegisters[65299] = 1;
            m_Device.Password = 1234;
            m_Device.PasswordRegister = 65294;
            Device device = CreateDevice(TypeId.PAC4200);
            device.Password = "1234";

            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["EnableDisable"], x =>
            {
                x.DisableProgressBar = true;
                x.CheckPassword = true;
                x.PasswordProtected = true;
                ((IProtectionCommand)x).Silent = true;
                ((IProtectionCommand)x).SetProtection = 0;
            });

            Assert.True(device.CmdDeviceActionSucceed);
            Assert.Equal(new ushort[] { 0, 1234, 0, 1234, 0, 0 }, Enumerable.Range(65294, 6).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
        }

        /// <summary>
        /// Enable access protection (protection off): with "abc" as password OK is disabled (the caller sends it as a
        /// number); 1234 is taken and written twice with the protection switched on.
        /// </summary>
        [Fact]
        public void Pac4200AccessProtectionIsEnabledWithANumber()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 65294 0\nholding 65295 0\nholding 65296 0\nholding 65297 0\n");
            Device device = CreateDevice(TypeId.PAC4200);
            var okWithLetters = true;
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<PasswordDialog>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                var password = Descendants(dialog).OfType<TextBox>().First();
                password.Text = "abc";
                okWithLetters = ((Button)dialog.AcceptButton).Enabled;
                password.Text = "1234";
                ((Button)dialog.AcceptButton).PerformClick();
            };
            user.Start();

            DeviceAction enable = Run(device, "EnableDisable", x => x.DisableConfirmation = false);
            user.Dispose();

            Assert.False(okWithLetters);
            Assert.False(enable.Status.IsProblematic || enable.Status.IsCancelled, enable.Status.ToString());
            Assert.Equal(new ushort[] { 0, 1234, 0, 1234, 0, 1 }, Enumerable.Range(65294, 6).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
        }

        /// <summary>
        /// PAC3220 and PAC3120 (RS485, below a gateway; protection off): Enable offers what the password protects, a
        /// letter in the password keeps OK disabled, and the ticked boxes are written as the protection bits (1 display,
        /// 2 Modbus).
        /// </summary>
        [Theory]
        [InlineData("PAC3220", "7KM3220-0BA01-1DA0", true, 3)]
        [InlineData("PAC3120", "7KM3120-0BA01-1DA0", false, 1)]
        public void Pac3x20AccessProtectionIsEnabledForTheTickedInterfaces(string type, string orderId, bool modbus, int protection)
        {
            StartDevice(type, orderId, "unit any\nholding 65294 0\nholding 65295 0\nholding 65296 0\nholding 65297 0\n");
            Device device = type == "PAC3220" ? CreateDevice(TypeId.PAC3220) : CreateDeviceBelowGateway(TypeId.PAC3120);
            var okWithLetters = true;
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<PasswordDialog>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                var boxes = Descendants(dialog).OfType<CheckBox>().ToDictionary(x => x.Text);
                boxes["Protect display"].Checked = true;
                boxes["Protect Modbus access"].Checked = modbus;
                var password = Descendants(dialog).OfType<TextBox>().First();
                password.Text = "55a";
                okWithLetters = ((Button)dialog.AcceptButton).Enabled;
                password.Text = "555";
                ((Button)dialog.AcceptButton).PerformClick();
            };
            user.Start();

            DeviceAction enable = Run(device, "EnableDisable", x => x.DisableConfirmation = false);
            user.Dispose();

            Assert.False(okWithLetters);
            Assert.False(enable.Status.IsProblematic || enable.Status.IsCancelled, enable.Status.ToString());
            Assert.Equal(new ushort[] { 0, 555, 0, 555, 0, (ushort)protection }, Enumerable.Range(65294, 6).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
        }

        /// <summary>
        /// Download security settings of a PAC3220 whose display and Modbus access are protected (3) sends the project's
        /// protection (display only, 1) with the device's password; the project keeps it.
        /// </summary>
        [Fact]
        public void Pac3220SecuritySettingsSendTheProjectsPasswordProtection()
        {
            StartDevice("PAC3220", "7KM3220-0BA01-1DA0", "holding 65294 0\nholding 65295 888\nholding 65296 0\nholding 65297 888\nholding 65302 0\nholding 65303 0\nholding 62997 0\nholding 62998 0\n");
            m_Device.HoldingRegisters[65299] = 3;
            m_Device.HoldingRegisters[63013] = 502;
            Device device = CreateDevice(TypeId.PAC3220);
            device.Password = "888";
            IDeviceProperty protection = device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection");
            device.SetValue(protection, 1);

            DeviceAction download = Run(device, "DownloadSecuritySettings");

            Assert.False(download.Status.IsProblematic || download.Status.IsCancelled, download.Status.ToString());
            Assert.Equal(new ushort[] { 0, 888, 0, 888, 0, 1 }, Enumerable.Range(65294, 6).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
            Assert.Equal(1, protection.Value.ToInt());
        }

        /// <summary>
        /// A protected device rejects the project's wrong password; the user cancels the password dialog the action then
        /// shows: a mass operation's action ends finished without running, the extrema stay.
        /// </summary>
        [Fact]
        public void WrongPasswordEndsWithoutReset()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 65294 0\nholding 65295 0\nholding 65296 0\nholding 65297 0\nholding 60002 1\nholding 60003 1\n");
            m_Device.HoldingRegisters[65299] = 1;
            m_Device.Password = 1234;
            m_Device.PasswordRegister = 65294;
            Device device = CreateDevice(TypeId.PAC4200);
            device.Password = "99";
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<PasswordDialog>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                ((Button)dialog.CancelButton).PerformClick();
            };
            user.Start();

            DeviceAction reset = Run(device, "ResetExtrema");
            user.Dispose();

            Assert.True(reset.Status.IsFinishedForMassOp);
            Assert.False(reset.Status.IsCancelled);
            Assert.Equal((ushort)1, m_Device.HoldingRegisters[60002]);
            Assert.Equal((ushort)1, m_Device.HoldingRegisters[60003]);
        }

        /// <summary>The load profile is read from the device's load profile memory up to its load profile counter.</summary>
        [Fact]
        public void Pac4200LoadProfileIsRead()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 50235 0\nholding 50236 0\nholding 50237 0\nholding 50238 0\nholding 414 0\nholding 415 1\n"
                + LoadProfileRecord(0, "3F C0 00 00") + LoadProfileRecord(1, "40 20 00 00"));
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction read = Run(device, "ReadLoadProfile");

            Assert.False(read.Status.IsProblematic, read.Status.ToString());
            var profiles = ((Siemens.Automation.PMC.Business.Devices.PAC4200.Action.ReadLoadProfile)read).Profiles.ToList();
            Assert.Equal(new uint[] { 0, 1 }, profiles.Select(x => x.Oid).ToArray());
            Assert.Equal(new[] { 1.5f, 2.5f }, profiles.Select(x => x.AvgActivePowerImportActivePeriod).ToArray());
        }

        /// <summary>
        /// A PAC1500 on RS485 below a universal Modbus gateway (its Modbus port at the stand-in): Reset energy counters as the
        /// Device menu runs it checks the meter (connection type, serial number, data format), the user ticks all counters in
        /// its dialog and the reset command (3) is written to the set's command register 302.
        /// </summary>
        [Fact]
        public void Pac1500EnergyCountersAreReset()
        {
            var map = new StringBuilder("unit any\nholding 200 3\nholding 201 0\nholding 301 0\n");
            byte[] serialNumber = Encoding.ASCII.GetBytes("7G7A000012345678");
            for (int i = 0; i < 8; i++) map.AppendFormat("holding {0} {1}\n", 210 + i, serialNumber[2 * i] << 8 | serialNumber[2 * i + 1]);
            m_Device.Load(new StringReader(map.ToString()));
            m_Device.Start();
            Project project = Project.NewProject();
            var gatewayCommand = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "Gateway", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)gatewayCommand).Do();
            IProjectItemHandle gateway = ((ICreatorCommand)gatewayCommand).Handles.Single();
            gateway.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            gateway.Communication.Tcp.GatewayPort = (ushort)m_Device.Port;
            var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC1500, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(command, gateway)).Do();
            Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<RestoreEnergyCountersForm>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                Descendants(dialog).OfType<CheckBox>().Last().Checked = true;
                dialog.AcceptButton.PerformClick();
            };
            user.Start();

            DeviceAction reset;
            try
            {
                reset = Run(device, "ResetEnergyCounters", x => x.DisableConfirmation = false);
            }
            finally
            {
                user.Dispose();
            }

            Assert.False(reset.Status.IsProblematic, reset.Status.ToString());
            Assert.Equal((ushort)3, m_Device.HoldingRegisters[301]);
        }

        /// <summary>Digital output control as the Device menu runs it: the user ticks every output its dialog offers and clicks OK.</summary>
        private DeviceAction SwitchDigitalOutputsOn(Device device)
        {
            var user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<ChangingDigitalOutputs>().FirstOrDefault();
                if (dialog == null) return;
                user.Stop();
                foreach (CheckBox box in Descendants(dialog).OfType<CheckBox>()) box.Checked = true;
                dialog.AcceptButton.PerformClick();
            };
            user.Start();
            try
            {
                return Run(device, "DigitalOutputControl", x => x.DisableConfirmation = false);
            }
            finally
            {
                user.Dispose();
            }
        }

        /// <summary>
        /// A PAC3200's digital output control: its output set for remote switching (action 2 at set register 50037) is offered
        /// with its state (set register 205), the user ticks it and OK writes the output's command (1: on) to 0xEA69.
        /// </summary>
        [Fact]
        public void Pac3200DigitalOutputIsSwitched()
        {
            StartDevice("PAC3200", "7KM2112-0BA00-3AA0", "holding 50036 0\nholding 50037 2\nholding 204 0\nholding 205 0\nholding 60008 0\n");
            Device device = CreateDevice(TypeId.PAC3200);

            DeviceAction control = SwitchDigitalOutputsOn(device);

            Assert.False(control.Status.IsProblematic || control.Status.IsCancelled, control.Status.ToString());
            Assert.Equal((ushort)1, m_Device.HoldingRegisters[0xEA68]);
        }

        /// <summary>
        /// A PAC3220's digital output control: output 0.1, whose action in the project is 2 (remote switching), is offered with
        /// its state (set register 207), the user ticks it and OK writes its command 0x0101 (output 0.1 on) to 0xEA69.
        /// </summary>
        [Fact]
        public void Pac3220DigitalOutputIsSwitched()
        {
            StartDevice("PAC3220", "7KM3220-0BA01-1DA0", "holding 206 0\nholding 207 0\nholding 60008 0\nholding 65302 0\nholding 65303 0\n");
            Device device = CreateDevice(TypeId.PAC3220);
            device.ParameterSetProperties.Get<IProperty>("DigitalOutput0.1Action").SetValue(2);

            DeviceAction control = SwitchDigitalOutputsOn(device);

            Assert.False(control.Status.IsProblematic || control.Status.IsCancelled, control.Status.ToString());
            Assert.Equal((ushort)0x0101, m_Device.HoldingRegisters[0xEA68]);
        }

        /// <summary>
        /// A PAC4200's digital output control: output 0.0, whose action read from the meter is 2 (set register 50041), is
        /// offered with its state (set register 211), the user ticks it and OK writes its command (0x0001, output 0.0 on) to 60009.
        /// </summary>
        [Fact]
        public void Pac4200DigitalOutputIsSwitched()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", "holding 50040 2\nholding 50042 0\nholding 210 0\nholding 211 0\nholding 60008 0\n");
            Device device = CreateDevice(TypeId.PAC4200);

            DeviceAction control = SwitchDigitalOutputsOn(device);

            Assert.False(control.Status.IsProblematic || control.Status.IsCancelled, control.Status.ToString());
            Assert.Equal((ushort)1, m_Device.HoldingRegisters[60008]);
        }

        /// <summary>A meter of the type on RS485 in a new project, below a universal Modbus gateway whose Modbus port is the stand-in.</summary>
        private Device CreateDeviceBelowGateway(TypeId typeId)
        {
            Project project = Project.NewProject();
            var gatewayCommand = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "Gateway", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)gatewayCommand).Do();
            IProjectItemHandle gateway = ((ICreatorCommand)gatewayCommand).Handles.Single();
            gateway.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            gateway.Communication.Tcp.GatewayPort = (ushort)m_Device.Port;
            var command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(command, gateway)).Do();
            return ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
        }

        /// <summary>
        /// A PAC1600 below a gateway: its upload as the Device menu runs it checks the meter (its I&amp;M 0, order number
        /// 7KT1665, and its general password word at 401-402, 0: no password), then runs to its end.
        /// </summary>
        [Fact]
        public void Pac1600ConfigurationIsUploaded()
        {
            StartDevice("PAC1600", "7KT1665", "unit any\nholding 400 0\nholding 401 0\n");
            Device device = CreateDeviceBelowGateway(TypeId.PAC1600);

            DeviceAction upload = Run(device, "UploadConfiguration", x => x.CheckConfiguration = true);

            Assert.False(upload.Status.IsProblematic || upload.Status.IsCancelled, upload.Status.ToString());
        }

        /// <summary>A PAC3100 below a gateway: its upload checks the meter's I&amp;M 0 and password protection word, then runs to its end.</summary>
        [Fact]
        public void Pac3100ConfigurationIsUploaded()
        {
            StartDevice("PAC3100", "7KM3133-0BA00-3AA0", "unit any\nholding 0 0\nholding 1 0\n");
            Device device = CreateDeviceBelowGateway(TypeId.PAC3100);

            DeviceAction upload = Run(device, "UploadConfiguration", x => x.CheckConfiguration = true);

            Assert.False(upload.Status.IsProblematic || upload.Status.IsCancelled, upload.Status.ToString());
        }

        /// <summary>A PAC1020 below a gateway: its upload checks the meter's I&amp;M 0 and password protection word, then runs to its end.</summary>
        [Fact]
        public void Pac1020ConfigurationIsUploaded()
        {
            StartDevice("PAC1020", "7KM1020-0BA01-1DA0", "unit any\n");
            Device device = CreateDeviceBelowGateway(TypeId.PAC1020);

            DeviceAction upload = Run(device, "UploadConfiguration", x => x.CheckConfiguration = true);

            Assert.False(upload.Status.IsProblematic || upload.Status.IsCancelled, upload.Status.ToString());
        }

        /// <summary>A load profile record (96 bytes): time (seconds since 1970), OID, then the period's averages, the first the active power imported.</summary>
        private static string LoadProfileRecord(byte oid, string activePowerImport)
        {
            return "event 65 00 00 00 00 00 00 00 00 00 00 " + oid.ToString("X2") + " " + activePowerImport + string.Concat(Enumerable.Repeat(" 00", 80)) + "\n";
        }
    }
}
