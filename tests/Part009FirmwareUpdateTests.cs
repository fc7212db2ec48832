using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// Device &gt; Update &gt; Update device firmware of a PAC4200 V3 against the Modbus device stand-in on 127.0.0.1,
    /// with firmware packages made as 009's SnGFirmwareZipFile and SnGFirmwareFile read them.
    /// </summary>
    public class Part009FirmwareUpdateTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "Part009Firmware" + Guid.NewGuid().ToString("N"));
        private readonly int m_Timeout = KernelSettings.Default.TimeoutForModbusTcp;
        private readonly TcpListener m_Restarting = new TcpListener(IPAddress.Loopback, 0);

        public Part009FirmwareUpdateTests()
        {
            // the Modbus TCP adapter drops a connection idle for this time-out: at 1 s it dropped it within the update's own
            // pauses (300 ms before its first read), and under load a read sent as it dropped lost its answer
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            Directory.CreateDirectory(m_Dir);
            // a PAC4200 with firmware V3.1.0 in its I&M 0 (27 registers at 64522 of its set); its identification
            // names the firmware it runs after the update
            m_Device.Load(new StringReader("unit 255\ndevid SIEMENS\ndevid PAC4200\ndevid FW V320\n"));
            var im0 = new ushort[27];
            byte[] order = Encoding.ASCII.GetBytes("7KM4212-0BA00-3AA0".PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) m_Device.HoldingRegisters[(ushort)(64521 + i)] = im0[i];
            // password words, the block transfer and update command registers, the flash status (no error, done)
            // and the slots' empty module I&M 0 blocks (set registers 64550 and 64609)
            foreach (int register in Enumerable.Range(65293, 7).Concat(Enumerable.Range(61200, 124)).Concat(new[] { 65305, 65009, 65010 }).Concat(Enumerable.Range(64549, 87)))
                m_Device.HoldingRegisters[(ushort)register] = 0;
            m_Device.Start();
        }

        public void Dispose()
        {
            m_Device.Dispose();
            m_Restarting.Stop();
            KernelSettings.Default.TimeoutForModbusTcp = m_Timeout;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A .fwp package at the path: Content.xml naming the product and its version, one module of a 48-byte header (stream, device id, size, version), the payload and its CRC.</summary>
        internal static string MakePackage(string file, string product, string version, byte deviceId, byte[] payload, byte streamId = 9)
        {
            var module = new byte[48 + payload.Length];
            module[2] = streamId; // 9: the application stream
            module[3] = deviceId;
            BitConverter.GetBytes((uint)module.Length).CopyTo(module, 4);
            Encoding.ASCII.GetBytes((version + "-0.0.1.0").PadRight(40)).CopyTo(module, 8);
            payload.CopyTo(module, 48);
            uint crc = Crc32.Calculate(uint.MaxValue, module);
            module = module.Concat(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }).ToArray();

            using (var package = Package.Open(file, FileMode.Create))
            {
                var content = new XDocument(new XElement("Content", new XElement("ProductName", product), new XElement("ProductVersion", version),
                    new XElement("Modules", new XElement("Module", "app.bin"))));
                using (var stream = package.CreatePart(new Uri("/Content.xml", UriKind.Relative), "text/xml").GetStream()) content.Save(stream);
                using (var stream = package.CreatePart(new Uri("/app.bin", UriKind.Relative), "application/octet-stream").GetStream()) stream.Write(module, 0, module.Length);
            }
            return file;
        }

        private DeviceAction Update(string file, TestFeedback feedback, bool shown = false)
        {
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
            Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            device.Handle.Communication.ModbusAddress = 255;
            device.Password = "0";

            feedback.FileNames.Enqueue(file);
            feedback.Answer = DialogResult.Yes;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            DeviceAction action = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["UpdateDeviceFirmware"], x =>
            {
                x.DisableProgressBar = !shown;
                x.CheckConfiguration = false;
                x.DisableCommunicationError = true;
                action = x;
            });
            return action;
        }

        /// <summary>An I&amp;M 0 block (27 registers) with the order number and firmware V3.1.0 from the set register given.</summary>
        private void PutIm0(int register, string orderId)
        {
            var im0 = new ushort[27];
            byte[] order = Encoding.ASCII.GetBytes(orderId.PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) m_Device.HoldingRegisters[(ushort)(register - 1 + i)] = im0[i];
        }

        /// <summary>
        /// Device &gt; Update &gt; Update PROFINET module firmware of a meter of the type whose slot 1 holds a PROFINET module V1.2 (its
        /// I&amp;M 0 at set register 64550), on Ethernet at the port given, with the package chosen.
        /// </summary>
        private DeviceAction UpdateProfinetModule(TypeId type, int port, string file, TestFeedback feedback)
        {
            PutIm0(64550, "7KM9300-0AE02-0AA0");
            m_Device.InputRegisters[65009] = m_Device.InputRegisters[65010] = 0;
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, type, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
            Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4);
            device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValue(2);
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)port;
            device.Handle.Communication.ModbusAddress = 255;

            feedback.FileNames.Enqueue(file);
            feedback.Answer = DialogResult.Yes;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            DeviceAction action = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["UpdateModulePACProfinetFirmware"], x =>
            {
                x.DisableProgressBar = true;
                x.DisableCommunicationError = true;
                x.IsQuiet = true;
                action = x;
            });
            return action;
        }

        /// <summary>
        /// Serves Modbus TCP on 127.0.0.1 from the stand-in's map (any unit id), but answers the first identification request to the
        /// PROFINET module (unit 247) with exception 06 (busy), as a module still restarting does; returns its port.
        /// </summary>
        private int ServeRestartingModule()
        {
            int identifications = 0;
            m_Restarting.Start();
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = m_Restarting.AcceptTcpClient();
                        new System.Threading.Thread(() =>
                        {
                            using (client)
                            using (var reader = new BinaryReader(client.GetStream()))
                            {
                                try
                                {
                                    byte[] header;
                                    while ((header = reader.ReadBytes(7)).Length == 7)
                                    {
                                        byte[] pdu = reader.ReadBytes((header[4] << 8 | header[5]) - 1);
                                        byte[] answer = header[6] == 247 && pdu[0] == 0x2B && identifications++ == 0 ? new byte[] { 0xAB, 0x06 } : m_Device.Answer(pdu);
                                        if (answer == null) continue;
                                        header[4] = (byte)((answer.Length + 1) >> 8);
                                        header[5] = (byte)(answer.Length + 1);
                                        byte[] adu = header.Concat(answer).ToArray();
                                        client.GetStream().Write(adu, 0, adu.Length);
                                    }
                                }
                                catch (Exception) { } // the connection closed
                            }
                        }) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)m_Restarting.LocalEndpoint).Port;
        }

        /// <summary>The package's application (500 bytes: three blocks of 239) is written block by block, then the update command; the device comes back with the new firmware.</summary>
        [Fact]
        public void Pac4200V3FirmwarePackageIsWrittenBlockByBlock()
        {
            var payload = Enumerable.Range(0, 500).Select(i => (byte)i).ToArray();
            var feedback = new TestFeedback();

            DeviceAction update = Update(MakePackage(Path.Combine(m_Dir, "pac4200.fwp"), "PAC4200", "V3.2.0", 14, payload), feedback);

            Assert.False(update.Status.IsProblematic, update.Status.ToString());
            // the last block: its index, the number of blocks, its length with its first byte
            Assert.Equal(new ushort[] { 2, 3, (ushort)(22 << 8 | payload[478]) }, Enumerable.Range(61201, 3).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
            Assert.Equal((ushort)42422, m_Device.HoldingRegisters[65305]);
            Assert.Equal(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, feedback.Messages.Last());
        }

        /// <summary>
        /// The device's demand period (30) differs from the project's (15): the update, run on the window's thread with its progress
        /// bars shown as the main window runs it, asks there; Cancel writes nothing, the other answers go on to the package, the
        /// one loading the differences first.
        /// </summary>
        [Theory]
        [InlineData("Cancel", 0, 15)]
        [InlineData("Continue without loading", 3, 15)]
        [InlineData("Load differences from device", 3, 30)]
        public void Pac4200UpdateAsksWhenTheDeviceDiffers(string answer, int blocks, int demandPeriod)
        {
            m_Device.HoldingRegisters[50011] = 30;
            // the rest of what the upload of the device's values reads
            foreach (int register in Enumerable.Range(63000, 20).Concat(Enumerable.Range(797, 4)).Concat(new[] { 50010, 50231, 50232, 65298, 65299 }))
                m_Device.HoldingRegisters[(ushort)register] = 0;
            string file = MakePackage(Path.Combine(m_Dir, "pac4200.fwp"), "PAC4200", "V3.2.0", 14, new byte[500]);
            WindowThread.Run(() =>
            {
                System.Threading.SynchronizationContext mainContext = CommandProcessor.Instance.MainContext;
                CommandProcessor.Instance.MainContext = System.Threading.SynchronizationContext.Current;
                bool? onWindowThread = null;
                var timer = new Timer { Interval = 200, Enabled = true };
                timer.Tick += (s, e) =>
                {
                    foreach (ParameterSetConsistencyBox box in Application.OpenForms.OfType<ParameterSetConsistencyBox>().ToList())
                    {
                        onWindowThread = !box.InvokeRequired;
                        box.Controls.OfType<Button>().Single(x => x.Text == answer).PerformClick();
                    }
                };
                try
                {
                    DeviceAction update = Update(file, new TestFeedback(), true);
                    Assert.Equal(true, onWindowThread);
                    Assert.Equal(answer == "Cancel", update.Status.IsCancelled);
                    Assert.Equal((ushort)blocks, m_Device.HoldingRegisters[61202]);
                    Assert.Equal(demandPeriod, update.Device.ParameterSetProperties.Get<IProperty>("DemandPeriod").Value.ToInt());
                }
                finally
                {
                    timer.Dispose();
                    CommandProcessor.Instance.MainContext = mainContext;
                }
            });
        }

        /// <summary>A package of another device is refused; so is a valid unsigned .bin, with the code's message. Nothing is sent.</summary>
        [Fact]
        public void WrongPackagesAreRefused()
        {
            DeviceAction update = Update(MakePackage(Path.Combine(m_Dir, "pac2200.fwp"), "PAC2200", "V3.2.0", 12, new byte[10]), new TestFeedback());
            Assert.True(update.Status.Error.Is<WrongUpdatePackageError>(), update.Status.ToString());

            // a PAC4200 .bin: CRC of the rest first, layout 3, version V3.2.0 at 60, the marker at 64
            var bin = new byte[100];
            bin[4] = 3;
            new byte[] { (byte)'V', 3, 2, 0, 0xAA, 0x55, 0xAA, 0x55 }.CopyTo(bin, 60);
            uint crc = Crc32.Calculate(bin.Skip(4).ToArray());
            new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }.CopyTo(bin, 0);
            string file = Path.Combine(m_Dir, "pac4200.bin");
            File.WriteAllBytes(file, bin);
            var feedback = new TestFeedback();
            update = Update(file, feedback);
            Assert.True(update.Status.Error.Is<WrongUpdatePackageNoDowngradeError>(), update.Status.ToString());
            Assert.Contains(Siemens.Automation.PMC.Properties.Resource.ActUpdDev4200_FWUpdateToNonSigned_CAT_MESSAGE, feedback.Messages);
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[61202]);
        }

        /// <summary>A package whose name ends in capitals (.FWP, which the file dialog's filter shows) is written like a .fwp one.</summary>
        [Fact]
        public void PackageWithUpperCaseExtensionIsWritten()
        {
            var feedback = new TestFeedback();

            DeviceAction update = Update(MakePackage(Path.Combine(m_Dir, "PAC4200.FWP"), "PAC4200", "V3.2.0", 14, new byte[10]), feedback);

            Assert.False(update.Status.IsProblematic, update.Status.ToString());
            Assert.Equal((ushort)42422, m_Device.HoldingRegisters[65305]);
        }

        /// <summary>A PAC3220's PROFINET module offered a PROFINET package without the module's application stream: it is refused as a wrong package, nothing is sent.</summary>
        [Fact]
        public void ProfinetModulePackageWithoutApplicationIsRefused()
        {
            m_Device.DeviceIdentification[1] = "PAC3220";
            PutIm0(64522, "7KM3220-0BA01-1DA0");

            DeviceAction update = UpdateProfinetModule(TypeId.PAC3220, m_Device.Port, MakePackage(Path.Combine(m_Dir, "pnio.fwp"), "E024-PNIO", "V1.3.0", 21, new byte[3], 8), new TestFeedback());

            Assert.True(update.Status.Error.Is<WrongUpdatePackageError>(), update.Status.ToString());
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[61202]);
        }

        /// <summary>A PAC4200's PROFINET module still restarting after its package was written fails the first identification request: it is sent again and the update ends without error.</summary>
        [Fact]
        public void ProfinetModuleAnswersTheIdentificationAfterItsRestart()
        {
            DeviceAction update = UpdateProfinetModule(TypeId.PAC4200, ServeRestartingModule(), MakePackage(Path.Combine(m_Dir, "pnio.fwp"), "E024-PNIO", "V1.3.0", 21, new byte[3]), new TestFeedback());

            Assert.False(update.Status.IsProblematic || update.Status.IsCancelled, update.Status.ToString());
            Assert.Equal((ushort)1, m_Device.HoldingRegisters[61202]);
        }

        /// <summary>A 3WA module whose package part hands out its bytes in pieces (a compressed part may) is read whole, not refused.</summary>
        [Fact]
        public void FirmwarePartReadInPiecesIsLoaded()
        {
            var module = new byte[48 + 500];
            module[3] = 24; // a 3WA module
            Assert.True(new SnGFirmwareFile().Load(new PieceStream(module), "3WA_ETU600", "3WA_COM190RoleA"));
        }

        private class PieceStream : MemoryStream
        {
            public PieceStream(byte[] data) : base(data) { }
            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 100));
        }
    }
}
