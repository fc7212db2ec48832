using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using BcmDeviceStandIn;
using ModbusDeviceStandIn;
using Newtonsoft.Json.Linq;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The CDC's firmware update and date and time, an end device's firmware update below the CDC, and the BCM's ping,
    /// upload and sensor bus rescan, run from the Device menu's commands against the Modbus stand-in and the BCM's web
    /// stand-in on 127.0.0.1.
    /// </summary>
    public class Part009CdcBcmItemsTests : IDisposable
    {
        private readonly ModbusDevice m_StandIn = new ModbusDevice(0);
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "Part009CdcBcm" + Guid.NewGuid().ToString("N"));
        private readonly ProjectHandler m_Handler;
        private readonly Answers m_Feedback = new Answers();

        public Part009CdcBcmItemsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            Directory.CreateDirectory(m_Dir);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(app);
        }

        public void Dispose()
        {
            m_Handler.Dispose();
            m_StandIn.Dispose();
            Directory.Delete(m_Dir, true);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>Answers a question as a user going on does (Yes, OK), picks the files given and keeps the messages.</summary>
        private class Answers : IFeedbackHandler
        {
            public readonly Queue<string> FileNames = new Queue<string>();
            public readonly List<string> Messages = new List<string>();

            public IFeedbackProgressToken CreateProgress(string title, bool isStoppable) => new FeedbackProgressToken(title, isStoppable);
            public void GotoCommunicationSettings(IProjectItemHandle handle) { }

            public DialogResult Show(string message, string details, PmcFeedbackBoxButton buttons, PmcFeedbackBoxIcon icon, PmcFeedbackBoxAcceptButton acceptButton, DialogId dialogId, IProjectItemHandle handle)
            {
                Messages.Add(message);
                return buttons == PmcFeedbackBoxButton.YesNo || buttons == PmcFeedbackBoxButton.YesNoDetails ? DialogResult.Yes : DialogResult.OK;
            }

            public DialogResult ShowSaveFileDialog(FileDialogOptions options, string fileNameDefault, out string fileName, out int selectionIndex)
            {
                selectionIndex = 1;
                fileName = null;
                return DialogResult.Cancel;
            }

            public DialogResult ShowOpenFileDialog(FileDialogOptions options, out string fileName)
            {
                fileName = FileNames.Count > 0 ? FileNames.Dequeue() : null;
                return fileName == null ? DialogResult.Cancel : DialogResult.OK;
            }

            public DialogResult ShowOpenExportDialog(string filename) => DialogResult.No;
            public void Trace(Func<string> createMessage, System.Action selectedAction, System.Action doubleClickAction, Func<TraceMessageType> messageType) => Messages.Add(createMessage());
        }

        /// <summary>A device of the type in the project, reached over Ethernet at the stand-in.</summary>
        private Device NewDevice(TypeId typeId, string name)
        {
            var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, name, false);
            CommandProcessor.Instance.Do(command);
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.First();
            handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            handle.Communication.Tcp.Port = (ushort)m_StandIn.Port;
            return handle.GetBody<Device>();
        }

        /// <summary>The command as the Device menu runs it (confirmations asked, device checked), without its progress window.</summary>
        private static DeviceAction Run(Device device, string commandName)
        {
            DeviceAction action = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[commandName], x =>
            {
                x.DisableProgressBar = true;
                x.CheckConfiguration = false;
                x.DisableCommunicationError = true;
                action = x;
            });
            return action;
        }

        /// <summary>The stand-in as a CDC: identification and the map's registers, with the I&amp;M 0 of the order number at set register 1001.</summary>
        private void StartCdc(string orderNumber, string map)
        {
            byte[] order = Encoding.ASCII.GetBytes(orderNumber.PadRight(20));
            m_StandIn.Load(new StringReader("unit any\ndevid SIEMENS\ndevid 7KN Powercenter 1000\n" + map +
                string.Concat(Enumerable.Range(0, 27).Select(i => $"holding {1000 + i} {(i >= 1 && i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0)}\n"))));
            m_StandIn.Start();
        }

        /// <summary>A .fwp package of one module (stream, device id, size, version, payload, CRC) for the product.</summary>
        private string MakePackage(string product, byte stream, byte deviceId, byte[] payload)
        {
            var module = new byte[48 + payload.Length];
            module[2] = stream;
            module[3] = deviceId;
            BitConverter.GetBytes((uint)module.Length).CopyTo(module, 4);
            Encoding.ASCII.GetBytes("V1.3.0-0.0.1.0".PadRight(40)).CopyTo(module, 8);
            payload.CopyTo(module, 48);
            uint crc = Crc32.Calculate(uint.MaxValue, module);
            module = module.Concat(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }).ToArray();

            string file = Path.Combine(m_Dir, "update.fwp");
            using (var package = Package.Open(file, FileMode.Create))
            {
                var content = new XDocument(new XElement("Content", new XElement("ProductName", product), new XElement("ProductVersion", "V1.3.0"),
                    new XElement("Modules", new XElement("Module", "app.bin"))));
                using (var s = package.CreatePart(new Uri("/Content.xml", UriKind.Relative), "text/xml").GetStream()) content.Save(s);
                using (var s = package.CreatePart(new Uri("/app.bin", UriKind.Relative), "application/octet-stream").GetStream()) s.Write(module, 0, module.Length);
            }
            return file;
        }

        /// <summary>
        /// Update device firmware of a CDC, and of an AUXCOM below it with the AUXCOM's own package: the confirmation names the
        /// device's version read from it (V1.2.0 at set registers 1101-1102), then the device is told to get ready (1 at register
        /// 2058), the one block (index 0 of 1 block, 3 bytes, padded with 0xFF) is written with read/write multiple registers to
        /// 4608 and the device's answer read at 4729 (index 0, status 0), and with gateway and target status 0 the update ends
        /// with its success message.
        /// </summary>
        [Theory]
        [InlineData("CDC", "POC1000", 8, 22)]
        [InlineData("AUXCOM", "5ST3 COM AS+FC", 9, 25)]
        public void FirmwareUpdateReadsTheDeviceVersionAndSendsTheBlock(string type, string product, byte stream, byte deviceId)
        {
            StartCdc(type == "CDC" ? "7KN1000-0MC00-0AA0" : "AUXCOM", "holding 1100 22017\nholding 1101 512\n" +
                string.Concat(Enumerable.Range(2050, 10).Concat(Enumerable.Range(4600, 140)).Select(i => $"holding {i} 0\n")));
            Device device = NewDevice(TypeId.CDC, "CDC");
            if (type == "AUXCOM")
            {
                var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.AUXCOM, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "A1", false);
                CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, device.Handle));
                device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
            }
            m_Feedback.FileNames.Enqueue(MakePackage(product, stream, deviceId, new byte[] { 7, 8, 9 }));

            DeviceAction update = Run(device, "UpdateDeviceFirmware");

            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, new PmcVersion('V', 1, 2, 0).SalesVersionString, "V1.3.0"),
                m_Feedback.Messages.First());
            Assert.Equal((ushort)1, m_StandIn.HoldingRegisters[2057]);
            Assert.Equal(new ushort[] { 0, 1, 0x0307, 0x0809, 0xFFFF }, Enumerable.Range(4607, 5).Select(i => m_StandIn.HoldingRegisters[(ushort)i]));
            Assert.Equal((ushort)0xFFFF, m_StandIn.HoldingRegisters[4727]);
            Assert.False(update.Status.IsProblematic, update.Status.ToString());
            Assert.Equal(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, m_Feedback.Messages.Last());
        }

        /// <summary>An end device below a CDC (its order number among its variants): Upload configuration keeps the Modbus address it was reached at.</summary>
        [Theory]
        [InlineData("AUXCOM")]
        [InlineData("SMARTFUSE")]
        [InlineData("MCBEM")]
        [InlineData("MCBAFDDEM")]
        public void EndDeviceUploadKeepsItsModbusAddress(string type)
        {
            StartCdc(type, "");
            Device cdc = NewDevice(TypeId.CDC, "CDC");
            var create = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, (TypeId)typeof(TypeId).GetField(type).GetValue(null), InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "E1", false);
            CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(create, cdc.Handle));
            Device device = ((ICreatorCommand)create).Handles.Single().GetBody<Device>();
            device.Handle.Communication.ModbusAddress = 7;

            DeviceAction upload = Run(device, "UploadConfiguration");

            Assert.False(upload.Status.IsProblematic, upload.Status.ToString());
            Assert.Equal(7, device.ParameterSetProperties.Get<IProperty>("ModbusAddress").Value.ToInt());
        }

        /// <summary>
        /// Date and time of a CDC, as a mass operation runs it: with its SNTP mode (set register 50232) 0 the clock (set registers
        /// 1024-1025) gets the PC's time in seconds since 1970; with SNTP on it is refused with the warning and the clock stays.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void CdcDateAndTimeSetsTheClockUnlessSntpRunsIt(int sntpMode, bool written)
        {
            StartCdc("7KN1000-0MC00-0AA0", $"holding 50231 {sntpMode}\nholding 1023 0\nholding 1024 0\n");
            Device cdc = NewDevice(TypeId.CDC, "CDC");

            DeviceAction action = null;
            cdc.CmdDeviceAction((Command)cdc.GetParameterSet().DictionaryCommands["DateAndTimeSettings"], x =>
            {
                x.DisableProgressBar = true;
                x.CheckConfiguration = false;
                x.IsQuiet = true;
                x.DisableCommunicationError = true;
                x.DisableConfirmation = true;
                action = x;
            });

            int seconds = m_StandIn.HoldingRegisters[1023] << 16 | m_StandIn.HoldingRegisters[1024];
            if (written)
            {
                Assert.False(action.Status.IsProblematic, action.Status.ToString());
                Assert.InRange(new DateTime(1970, 1, 1).AddSeconds(seconds), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
            }
            else
            {
                Assert.True(action.Status.IsCancelled);
                Assert.Equal(new[] { Siemens.Automation.PMC.Properties.Resource.ErrorMsgSetDateTimeNotValid }, m_Feedback.Messages);
                Assert.Equal(0, seconds);
            }
        }

        /// <summary>The BCM's web interface: serial number, no password, identification, Modbus server on, sensor bus with two sensors found before and three on it now.</summary>
        private static BcmDevice StartBcm()
        {
            var bcm = new BcmDevice(JObject.Parse("{ 'serial': 'BCM0042', 'password': '', 'scan_ms': 2000, 'bus': [ 'S1', 'S2', 'S3' ], 'contexts': { " +
                "'system': { 'product_id': '18498', 'firmware': 'V2.3' }, 'modbus_tcp': { 'server_enabled': '1', 'client_enabled': '0' }, " +
                "'sensorbus': { 'state': 'measuring', 'progress': '0', 'sensor_count': '2', 'rescan': '0' } } }"));
            bcm.Start();
            return bcm;
        }

        /// <summary>
        /// A BCM (PAC1200): Ping reads its product id over Modbus; Upload checks it (product, manufacturer and firmware over
        /// Modbus at set registers 101-103) and takes product, firmware and the number of sensors from its web interface;
        /// Rescan sensor bus starts the scan, follows it to its end and uploads the number of sensors found.
        /// </summary>
        [Fact]
        public void BcmPingUploadAndRescan()
        {
            m_StandIn.Load(new StringReader("unit any\nholding 100 18498\nholding 101 21043\nholding 102 515\n"));
            m_StandIn.Start();
            using (StartBcm())
            {
                Device bcm = NewDevice(TypeId.PAC1200, "BCM");

                DeviceAction ping = Run(bcm, "Ping");
                Assert.False(ping.Status.IsProblematic, ping.Status.ToString());

                DeviceAction upload = Run(bcm, "UploadConfiguration");
                Assert.False(upload.Status.IsProblematic, upload.Status.ToString());
                Assert.Equal(18498, bcm.ParameterSetProperties.Get<IProperty>("ProductID").Value.ToInt());
                Assert.Equal("V2.3", bcm.ParameterSetProperties.Get<IProperty>("Firmware").Value.ToString());
                Assert.Equal(2, bcm.ParameterSetProperties.Get<IProperty>("SensorCount").Value.ToInt());

                DeviceAction rescan = Run(bcm, "RescanSensorBus");
                Assert.False(rescan.Status.IsProblematic, rescan.Status.ToString());
                Assert.Equal(3, bcm.ParameterSetProperties.Get<IProperty>("SensorCount").Value.ToInt());
            }
        }
    }
}
