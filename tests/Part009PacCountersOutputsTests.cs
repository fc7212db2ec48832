using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraBars;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.PowerConfig;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The PAC1020, PAC3100, PAC3120, PAC3200T and PAC1600 jobs whose set items were missing (energy counters, digital
    /// outputs, LED colours, the PAC1600's variant items) and the Device menu's Update firmware of a firmware package
    /// (PAC3100, COM800), run as the Device menu runs them against the Modbus device stand-in on 127.0.0.1.
    /// </summary>
    public class Part009PacCountersOutputsTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);

        public Part009PacCountersOutputsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        public void Dispose()
        {
            m_Device.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>The stand-in as a meter of the given type: identification, I&amp;M 0 (27 registers at 64522), password and write protection words and the map's registers.</summary>
        private void StartDevice(string type, string orderId, string map)
        {
            m_Device.Load(new StringReader("unit any\ndevid SIEMENS\ndevid " + type + "\n" + map));
            var im0 = new ushort[27];
            im0[0] = 42;
            byte[] order = Encoding.ASCII.GetBytes(orderId.PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) m_Device.HoldingRegisters[(ushort)(64521 + i)] = im0[i];
            for (ushort register = 65298; register < 65306; register++) m_Device.HoldingRegisters[register] = 0;
            for (ushort register = 63000; register < 63020; register++) m_Device.HoldingRegisters[register] = 0;
            m_Device.Start();
        }

        /// <summary>A meter of the type in a new project: on Ethernet at the stand-in, or on RS485 below a universal Modbus gateway whose Modbus port is the stand-in.</summary>
        private Device CreateDevice(TypeId typeId, bool belowGateway)
        {
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            if (!belowGateway)
            {
                ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
                Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
                device.Handle.Communication.ModbusAddress = 255;
                return device;
            }
            var gatewayCommand = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "Gateway", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)gatewayCommand).Do();
            IProjectItemHandle gateway = ((ICreatorCommand)gatewayCommand).Handles.Single();
            gateway.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            gateway.Communication.Tcp.GatewayPort = (ushort)m_Device.Port;
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(command, gateway)).Do();
            return ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
        }

        /// <summary>Runs the command as the Device menu does (its dialogs shown), without the progress bar; the user answers each dialog of type T by <paramref name="user"/> and the action's message boxes by OK or Yes; <paramref name="init"/> is given the action before it runs.</summary>
        private static DeviceAction Run<T>(Device device, string commandName, Action<T> user, Action<DeviceAction> init = null) where T : Form
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dialog = user == null ? null : Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (dialog == null)
                {
                    // the action's own question (a message box): the user answers OK
                    var question = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "MessageBoxForm");
                    if (question != null) Descendants(question).OfType<Button>().First(x => x.Text == "OK" || x.Text == "Yes").PerformClick();
                    return;
                }
                timer.Stop();
                user(dialog);
                timer.Start();
            };
            timer.Start();
            DeviceAction action = null;
            try
            {
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[commandName], x =>
                {
                    x.DisableProgressBar = true;
                    x.CheckConfiguration = false;
                    x.DisableCommunicationError = true;
                    action = x;
                    init?.Invoke(x);
                });
            }
            finally
            {
                timer.Dispose();
            }
            return action;
        }

        private static TypeId Type(string name)
        {
            return (TypeId)typeof(TypeId).GetField(name).GetValue(null);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        private ushort[] Registers(int first, int count)
        {
            return Enumerable.Range(first, count).Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray();
        }

        /// <summary>
        /// Digital output control lists the output set for remote switching (PAC3200T: action 2 read from set register 50037;
        /// PAC1020: output 0.0's action 1 in the project; PAC3120: output 0.1's action 2) with its state (set register 207);
        /// the user ticks it and OK writes its command to 60009 (0xEA69).
        /// </summary>
        [Theory]
        [InlineData("PAC3200T", "7KM3200-0BA00-1AA0", false, null, 0, (ushort)1)]
        [InlineData("PAC1020", "7KM1020-0BA01-1DA0", true, "DigitalOutput0.0Action", 1, (ushort)1)]
        [InlineData("PAC3120", "7KM3120-0BA01-1DA0", true, "DigitalOutput0.1Action", 2, (ushort)0x0101)]
        public void DigitalOutputIsSwitched(string type, string orderId, bool belowGateway, string actionProperty, int action, ushort command)
        {
            StartDevice(type, orderId, "holding 50036 0\nholding 50037 2\nholding 206 0\nholding 207 0\nholding 60008 0\n");
            Device device = CreateDevice(Type(type), belowGateway);
            if (actionProperty != null) device.ParameterSetProperties.Get<IProperty>(actionProperty).SetValue(action);
            var offered = new List<string>();

            DeviceAction control = Run<ChangingDigitalOutputs>(device, "DigitalOutputControl", dialog =>
            {
                foreach (CheckBox box in Descendants(dialog).OfType<CheckBox>())
                {
                    offered.Add(box.Text);
                    box.Checked = true;
                }
                dialog.AcceptButton.PerformClick();
            });

            Assert.False(control.Status.IsProblematic || control.Status.IsCancelled, control.Status.ToString());
            Assert.Single(offered);
            Assert.Equal(command, m_Device.HoldingRegisters[60008]);
        }

        /// <summary>
        /// Set energy counters lists the ten energy counters (active, reactive import and export, apparent, tariffs 1 and 2, at
        /// set registers 801-840, doubles) with the device's values; two of them set, OK writes them; Reset energy counters
        /// then writes 0 to all.
        /// </summary>
        [Theory]
        [InlineData("PAC1020", "7KM1020-0BA01-1DA0")]
        [InlineData("PAC3100", "7KM3133-0BA00-3AA0")]
        [InlineData("PAC3120", "7KM3120-0BA01-1DA0")]
        public void EnergyCountersAreSetAndReset(string type, string orderId)
        {
            var map = new StringBuilder("holding 0 0\nholding 1 0\n");
            ushort[] hundred = TransportValueConverter.DoubleToTransportValue(100);
            for (int i = 800; i < 840; i++) map.AppendFormat("holding {0} {1}\n", i, hundred[i % 4]);
            StartDevice(type, orderId, map.ToString());
            Device device = CreateDevice(Type(type), true);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            var listed = new List<string>();

            DeviceAction set = Run<SetCountersForm>(device, "SetEnergyCounters", dialog =>
            {
                var boxes = Descendants(dialog).OfType<CheckBox>().ToList();
                var values = Descendants(dialog).OfType<TextBox>().ToList();
                listed.AddRange(boxes.Select((x, i) => x.Text + " " + values[i].Text));
                boxes[0].Checked = boxes[9].Checked = true;
                values[0].Text = "1234.5";
                values[9].Text = "42";
                dialog.AcceptButton.PerformClick();
            });

            Assert.False(set.Status.IsProblematic || set.Status.IsCancelled, set.Status.ToString());
            Assert.Equal(10, listed.Count);
            Assert.Equal("Active energy import tariff 1 100", listed[0]);
            Assert.Equal("Apparent energy tariff 2 100", listed[9]);
            Assert.Equal(TransportValueConverter.DoubleToTransportValue(1234.5), Registers(800, 4));
            Assert.Equal(TransportValueConverter.DoubleToTransportValue(42), Registers(836, 4));
            Assert.Equal(hundred, Registers(804, 4));

            DeviceAction reset = Run<SetCountersForm>(device, "ResetEnergyCounters", dialog => dialog.AcceptButton.PerformClick());

            Assert.False(reset.Status.IsProblematic || reset.Status.IsCancelled, reset.Status.ToString());
            Assert.All(Registers(800, 40), x => Assert.Equal(0, x));
        }

        /// <summary>
        /// A PAC1600 below a gateway: Switch tariff reads its input 1 function (set register 16641; 0: not the tariff input, so switching
        /// is possible; its password words at 401-410 0: none), the user picks tariff 2, answers its question OK
        /// and 2 is written.
        /// </summary>
        [Fact]
        public void Pac1600TariffIsSwitched()
        {
            StartDevice("PAC1600", "7KT1665", string.Concat(Enumerable.Range(400, 10).Select(x => "holding " + x + " 0\n")) + "holding 16640 0\nholding 16895 0\nholding 20479 0\nholding 20480 0\nholding 20481 0\nholding 20482 0\nholding 20483 0\n");
            Device device = CreateDevice(TypeId.PAC1600, true);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });

            DeviceAction tariff = Run<TariffSwitchPAC1600Dialog>(device, "TariffSwitch", dialog =>
            {
                Descendants(dialog).OfType<RadioButton>().Last().Checked = true;
                dialog.AcceptButton.PerformClick();
            });

            Assert.False(tariff.Status.IsProblematic || tariff.Status.IsCancelled, tariff.Status.ToString());
            // the tariff register 0x4200 (16895 on the wire), not the content of whatever menu parameter was selected last
            Assert.Equal((ushort)2, m_Device.HoldingRegisters[16895]);
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[20483]);
        }

        /// <summary>
        /// A PAC3120's Update firmware and Update device firmware as the Device menu runs them take the LED colours
        /// (ColorOnProp/Color_on) into the project, then reach the file dialog (the user picks a file that is no update
        /// package: nothing is written).
        /// </summary>
        [Theory]
        [InlineData("UpdateFirmware")]
        [InlineData("UpdateDeviceFirmware")]
        public void Pac3120UpdateFirmwareReachesTheFileDialog(string commandName)
        {
            StartDevice("PAC3120", "7KM3120-0BA01-1DA0", "");
            Device device = CreateDevice(TypeId.PAC3120, true);
            device.ParameterSetProperties.Get<IProperty>("ColorOnProp").SetValue(System.Drawing.Color.Green);
            var feedback = new TestFeedback(Path.Combine(Path.GetTempPath(), "hpacb_no_package.zip")) { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);

            DeviceAction update = Run<Form>(device, commandName, null);

            Assert.Empty(feedback.FileNames);
            Assert.Equal(3, device.ParameterSetProperties.Get<IProperty>("Color_on").Value.ToInt());
            Assert.True(update.Status.IsProblematic || update.Status.IsCancelled, update.Status.ToString());
        }

        /// <summary>
        /// A PAC3100 below a universal Modbus gateway: Update language pack takes a PAC3100 pack (V22 header), reads the
        /// device's language pack revision (set registers 65320-65321) for its question, answered Yes; the write is then
        /// refused, as the gateway's network is not an internal one, and no block reaches 61802.
        /// </summary>
        [Fact]
        public void Pac3100LanguagePackStopsAtTheGatewaysNetwork()
        {
            StartDevice("PAC3100", "7KM3133-0BA00-3AA0", "holding 0 0\nholding 1 0\nholding 65319 22018\nholding 65320 256\nholding 65321 0\nholding 61801 0\n");
            Device device = CreateDevice(TypeId.PAC3100, true);
            var pack = new byte[64];
            pack[0] = 0x34;
            pack[3] = 1;
            pack[14] = (byte)pack.Length;
            new byte[] { (byte)'V', 3, 2, 0 }.CopyTo(pack, 16);
            Encoding.ASCII.GetBytes("PAC3100").CopyTo(pack, 20);
            string file = Path.Combine(Path.GetTempPath(), "hpacb_pac3100_lp.bin");
            File.WriteAllBytes(file, pack);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback(file) { Answer = DialogResult.Yes });

            DeviceAction update = Run<Form>(device, "UpdateLanguagePack", null);

            Assert.True(update.Status.Error.Is<Siemens.Automation.PMC.Business.Devices.DeviceActionError.WriteRejectedError>(), update.Status.ToString());
            Assert.Equal(0, m_Device.HoldingRegisters[61801]);
        }

        /// <summary>
        /// A PAC1600's order number changed in Properties takes its variant's phases, approval, tariffs and transformer
        /// connection from the variant catalogue; the approval changed then keeps the rest.
        /// </summary>
        [Fact]
        public void Pac1600VariantAndApprovalAreChanged()
        {
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC1600, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
            Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            Func<string, string> value = name => device.ParameterSetProperties.Get<IProperty>(name).Value.ToString();

            device.SetValue(device.ParameterSetProperties.Get<IProperty>("Variant"), "7KT1682");
            string afterVariant = string.Join(" ", new[] { "Variant", "Phase", "MID", "TariffCount", "Transformator" }.Select(value));
            device.SetValue(device.ParameterSetProperties.Get<IProperty>("MID"), 0);

            Assert.Equal("7KT1682 3 1 2 1", afterVariant);
            Assert.Equal("7KT1682 3 0 2 1", string.Join(" ", new[] { "Variant", "Phase", "MID", "TariffCount", "Transformator" }.Select(value)));
        }

        /// <summary>
        /// Device > Update firmware of a firmware package (its action picks no file itself) shows the package's parameter page
        /// (the mass operation's); its firmware row's button opens the file dialog. Cancel ends it with nothing run.
        /// </summary>
        [Theory]
        [InlineData("PAC3100")]
        [InlineData("COM800")]
        public void UpdateFirmwareFromTheDeviceMenuReachesTheFileDialog(string type)
        {
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, Type(type), InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.Single();
            var feedback = new TestFeedback(Path.Combine(Path.GetTempPath(), "hpacb_missing.bin"));
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            var menu = new DeviceMenu(new BarSubItem());
            menu.Update(handle);
            string page = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<ParameterControlForm>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                page = string.Join("|", Descendants(form).OfType<Label>().Where(x => x.Visible).Select(x => x.Text));
                Descendants(form).OfType<Button>().First(x => x.Text == "...").PerformClick();
                ((Button)form.CancelButton).PerformClick();
            };
            timer.Start();
            try
            {
                menu.OnItemClick("UpdateFirmware");
            }
            finally
            {
                timer.Dispose();
            }

            Assert.StartsWith("Firmware", page);
            Assert.Empty(feedback.FileNames);
        }

        // a new project's meter below a PAC4200 whose RS485 module is a Modbus gateway, the gateway at the stand-in
        private IProjectItemHandle MeterBelowModbusGateway(TypeId type)
        {
            Project project = Project.NewProject();
            var gatewayCommand = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Gateway", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)gatewayCommand).Do();
            IProjectItemHandle gateway = ((ICreatorCommand)gatewayCommand).Handles.Single();
            gateway.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            gateway.Communication.Slot1 = (int)ModuleSlotType.SlotRS485;
            gateway.Communication.Rs485.Protocol = SerialProtocolType.GatewayModbus;
            var command = new CommandNewProjectItem(project.ObjectHandler, type, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(command, gateway)).Do();
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.Single();
            gateway.Communication.Tcp.GatewayPort = (ushort)m_Device.Port;
            return handle;
        }

        /// <summary>
        /// A PAC3100 below a PAC4200 whose RS485 module is a Modbus gateway (an internal network, as the update needs):
        /// Device &gt; Update firmware, its page's firmware row given a PAC3100 firmware file (layout 1: marker 31 00 41 64 bytes
        /// from the end, version V3.2.0, CRC last) and the language pack row left empty, OK: the update parameters go to 62502,
        /// the restart to 65311 (the device answers no more), the file in blocks of 239 bytes to 61202, the flash state is read
        /// at 65010, then the closing parameters and the restart again.
        /// </summary>
        [Fact]
        public void Pac3100FirmwareIsWrittenFromTheDeviceMenu()
        {
            StartDevice("PAC3100", "7KM3133-0BA00-3AA0", "unanswered 65310\nholding 0 0\nholding 1 0\n" + string.Concat(Enumerable.Range(62501, 22).Concat(Enumerable.Range(61201, 122)).Concat(new[] { 65009, 65010, 65310 }).Select(x => "holding " + x + " 0\n")));
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            IProjectItemHandle handle = MeterBelowModbusGateway(TypeId.PAC3100);

            var firmware = new byte[300];
            for (int i = 0; i < 236; i++) firmware[i] = (byte)i;
            new byte[] { 0x31, 0x00, 0x41 }.CopyTo(firmware, 236);
            new byte[] { (byte)'V', 3, 2, 0 }.CopyTo(firmware, 288);
            firmware[292] = 1;
            uint crc = Crc32.Calculate(firmware.Take(296).ToArray());
            new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }.CopyTo(firmware, 296);
            string file = Path.Combine(Path.GetTempPath(), "hpacfw_pac3100.bin");
            File.WriteAllBytes(file, firmware);
            feedback.FileNames.Enqueue(file);
            var menu = new DeviceMenu(new BarSubItem());
            menu.Update(handle);
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<ParameterControlForm>().FirstOrDefault(x => x.Visible);
                if (form == null) return;
                timer.Stop();
                Descendants(form).OfType<Button>().First(x => x.Text == "...").PerformClick();
                ((Button)form.AcceptButton).PerformClick();
                if (!((Button)form.AcceptButton).Enabled) ((Button)form.CancelButton).PerformClick();
            };
            timer.Start();
            try
            {
                menu.OnItemClick("UpdateFirmware");
            }
            finally
            {
                timer.Dispose();
            }

            Assert.Empty(feedback.FileNames);
            Assert.Empty(feedback.Messages);
            // the last block: its index, the number of blocks, its length with its first byte
            Assert.Equal(new ushort[] { 1, 2, (ushort)(61 << 8 | firmware[239]) }, Registers(61201, 3));
            // the closing parameters: reset reason 1, update reset reason 0x40, no length
            Assert.Equal(new ushort[] { 0, 1, 0x4000, 0, 0 }, Registers(62501, 2).Concat(Registers(62520, 3)).ToArray());
            Assert.Equal((ushort)4711, m_Device.HoldingRegisters[65310]);
        }

        /// <summary>
        /// A PAC3120 (firmware V3.1.0 by its device identification) below a PAC4200 Modbus gateway: Device &gt; Update firmware
        /// with an own package (.fwp: Content.xml product PAC3120 V3.2.0, one module of stream 9, device 16) asks, enters update
        /// mode (ENTER_UPDATE_MODE 1511, no answer), prepares (PREPARE_UPDATE 1512: the file id and size), writes the payload as
        /// a device file, verifies (1515) and leaves update mode (1516). The stand-in takes the meter's update state from its
        /// map: update mode (set register 511 bit 0) on after the enter command, prepared (512 bit 0) after the prepare, off
        /// after the verify and the leave. A meter whose display and Modbus access are password protected (3; the project's
        /// protection 0) has its protection switched off with its password for the update and back on at its level.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(3, 888)]
        public void Pac3120FirmwareIsWrittenFromTheDeviceMenu(ushort protection, ushort password)
        {
            StartDevice("PAC3120", "7KM3120-0BA01-1DA0", "devid V3.1.0\nunanswered 1510\nonwrite 1510 510 256\nonwrite 1511 511 256\nonwrite 1514 511 0\nonwrite 1515 510 0\nfile 16 9\nholding 0 0\nholding 1 0\n"
                + string.Concat(Enumerable.Range(65290, 20).Concat(new[] { 510, 511 }).Concat(Enumerable.Range(1510, 8)).Select(x => "holding " + x + " 0\n")));
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            m_Device.HoldingRegisters[65299] = protection;
            IProjectItemHandle handle = MeterBelowModbusGateway(TypeId.PAC3120);
            handle.GetBody<Device>().Password = password.ToString();
            byte[] payload = Enumerable.Range(48, 300).Select(x => (byte)x).ToArray();
            feedback.FileNames.Enqueue(Part009FirmwareUpdateTests.MakePackage(Path.Combine(Path.GetTempPath(), "hpacfw_pac3120.fwp"), "PAC3120", "V3.2.0", 16, payload));
            var menu = new DeviceMenu(new BarSubItem());
            menu.Update(handle);

            menu.OnItemClick("UpdateFirmware");

            // enter, the prepare naming the file (device 16, stream 9) and the module's size without its CRC, verify, leave
            // with confirm and the package's version; the file holds the payload
            Assert.Equal(new ushort[] { 0x815, 16 << 8 | 9, 0, (ushort)(48 + payload.Length), 0x815, 0 }, Registers(1510, 6));
            Assert.Equal(payload, m_Device.Files[16 << 8 | 9].ToArray());
            Assert.Contains(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, feedback.Messages);
            Assert.Equal(new ushort[] { 0, password, 0, password, 0, protection }, Registers(65294, 6));
        }

        /// <summary>
        /// A PAC3220 or PAC2200 on Ethernet at firmware V3.1.0 (its device identification): Device &gt; Update firmware with its
        /// own package runs the update path the PAC3220, PAC2200, PAC3200T and PAC1020 share (their sets' FirmwareList, update
        /// mode bit, FirmwareState and update commands): a V3.2.0 package enters update mode (1511), prepares (1512), is
        /// written as the device file (the type's device id, stream 9), verified (1515) and update mode is left (1516), and
        /// the update's closing check takes the firmware read back into the set's I&amp;M 0. The stand-in's update mode: bit 1
        /// of the PAC3220's Local_Device_Status/DiagnosticsAndStatus (set register 203, value 2), bit 0 of the PAC2200's (511,
        /// value 256). A package of an older version is refused before anything is written.
        /// </summary>
        [Theory]
        [InlineData("PAC3220", "7KM3220-0BA01-1DA0", 15, 202, 2, "V3.2.0", true)]
        [InlineData("PAC2200", "7KM2200-2EA30-1EA1", 12, 510, 256, "V3.2.0", true)]
        [InlineData("PAC3220", "7KM3220-0BA01-1DA0", 15, 202, 2, "V3.0.0", false)]
        public void MeterFirmwareIsUpdatedFromItsOwnPackage(string type, string orderId, byte deviceId, int updateMode, int updateModeValue, string version, bool written)
        {
            StartDevice(type, orderId, "devid V3.1.0\nunanswered 1510\nonwrite 1510 " + updateMode + " " + updateModeValue + "\nonwrite 1511 511 256\nonwrite 1514 511 0\nonwrite 1515 " + updateMode + " 0\nfile " + deviceId + " 9\nholding 0 0\nholding 6 0\n"
                + string.Concat(new[] { 202, 203, 510, 511 }.Concat(Enumerable.Range(1510, 8)).Select(x => "holding " + x + " 0\n")));
            var feedback = new TestFeedback { Answer = DialogResult.Yes };
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            Device device = CreateDevice((TypeId)typeof(TypeId).GetField(type).GetValue(null), false);
            byte[] payload = Enumerable.Range(48, 300).Select(x => (byte)x).ToArray();
            feedback.FileNames.Enqueue(Part009FirmwareUpdateTests.MakePackage(Path.Combine(Path.GetTempPath(), "hpacfw_" + type + version + ".fwp"), type, version, deviceId, payload));
            var menu = new DeviceMenu(new BarSubItem());
            menu.Update(device.Handle);

            menu.OnItemClick("UpdateFirmware");

            Assert.Equal(written ? new ushort[] { 0x815, (ushort)(deviceId << 8 | 9), 0, (ushort)(48 + payload.Length), 0x815, 0 } : new ushort[6], Registers(1510, 6));
            Assert.Equal(written ? payload : new byte[0], m_Device.Files[(ushort)(deviceId << 8 | 9)].ToArray());
            Assert.Equal(written, feedback.Messages.Contains(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE));
        }

        /// <summary>
        /// PAC4200 process energy (set registers 841-852, their saved copies 853-864): Reset process energy counters lists the
        /// three counters, the reactive one ticked writes its selection 2 to 65325; Copy process energy counters lists the three
        /// copies, the apparent one ticked writes 3 to 65324.
        /// </summary>
        [Fact]
        public void Pac4200ProcessEnergyIsResetAndSaved()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", string.Concat(Enumerable.Range(840, 24).Select(x => "holding " + x + " 0\n")) + "holding 65323 0\nholding 65324 0\n");
            Device device = CreateDevice(TypeId.PAC4200, false);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            var listed = new List<string>();
            Action<Form, int> tick = (dialog, index) =>
            {
                var list = Descendants(dialog).OfType<CheckedListBox>().Single();
                listed.AddRange(list.Items.Cast<object>().Select(list.GetItemText));
                list.SetItemChecked(index, true);
                dialog.AcceptButton.PerformClick();
            };

            DeviceAction reset = Run<ResetCounterForm>(device, "ProcessEnergyReset", dialog => tick(dialog, 1));
            DeviceAction save = Run<CopyCountersForm>(device, "ProcessEnergySaveReset", dialog => tick(dialog, 2));

            Assert.False(reset.Status.IsProblematic || reset.Status.IsCancelled, reset.Status.ToString());
            Assert.False(save.Status.IsProblematic || save.Status.IsCancelled, save.Status.ToString());
            Assert.Equal(new[] { "Process active energy", "Process reactive energy", "Process apparent energy", "Saved process active energy", "Saved process reactive energy", "Saved process apparent energy" }, listed);
            Assert.Equal((ushort)2, m_Device.HoldingRegisters[65324]);
            Assert.Equal((ushort)3, m_Device.HoldingRegisters[65323]);
        }

        /// <summary>
        /// PAC4200 process energy: the communication with the device closed while the ticked counter is reset or copied
        /// (the action's master gone, so the send throws): neither command reaches the device and each action ends with an error.
        /// </summary>
        [Fact]
        public void Pac4200ProcessEnergyResetAndSaveFailWhenTheCommunicationIsClosed()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", string.Concat(Enumerable.Range(840, 24).Select(x => "holding " + x + " 0\n")) + "holding 65323 0\nholding 65324 0\n");
            Device device = CreateDevice(TypeId.PAC4200, false);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            DeviceAction running = null;
            Action<Form> tick = dialog =>
            {
                Descendants(dialog).OfType<CheckedListBox>().Single().SetItemChecked(1, true);
                running.Master.Dispose();
                dialog.AcceptButton.PerformClick();
            };

            DeviceAction reset = Run<ResetCounterForm>(device, "ProcessEnergyReset", tick, x => running = x);
            DeviceAction save = Run<CopyCountersForm>(device, "ProcessEnergySaveReset", tick, x => running = x);

            Assert.False(reset.Status.Error.IsNull, reset.Status.ToString());
            Assert.False(save.Status.Error.IsNull, save.Status.ToString());
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[65324]);
            Assert.Equal((ushort)0, m_Device.HoldingRegisters[65323]);
        }

        /// <summary>
        /// A PAC1600 below a gateway, its display protected by the general password 1234 (set registers 401-402), whose order and
        /// serial number the device search put into the project (its communication parameters, the I&amp;M 0 elements) and
        /// whose project holds an old password: Enable/Disable access protection, the old one refused by the display password
        /// check, takes the password the safe keeps for the project's order and serial number, asks none, and disables the
        /// protection.
        /// </summary>
        [Fact]
        public void Pac1600PasswordIsFoundByItsOrderAndSerialNumber()
        {
            StartDevice("PAC1600", "7KT1665", string.Concat(Enumerable.Range(400, 10).Select(x => "holding " + x + (x == 401 ? " 1234\n" : " 0\n"))) + "holding 20479 0\nholding 20480 0\nholding 20481 0\nholding 20482 0\nholding 20483 0\n");
            // a serial number shorter than its 16 bytes: the I&M 0 read gives it with the zeros after it
            byte[] serial = Encoding.ASCII.GetBytes("SN1600".PadRight(16, '\0'));
            for (int i = 0; i < 8; i++) m_Device.HoldingRegisters[(ushort)(64532 + i)] = (ushort)(serial[2 * i] << 8 | serial[2 * i + 1]);
            string safe = PasswordSafe.DefaultPSafeFile;
            Directory.CreateDirectory(Path.GetDirectoryName(safe));
            new XDocument(new XElement("PasswordSafe", new XAttribute("version", "1.2"),
                new XElement("DevicePasswords", new XElement("Entry", new XAttribute("orderNumber", "7KT1665"), new XAttribute("serialNumber", "SN1600"),
                    new XAttribute("lastUsed", "2020-01-02T03:04:05"), new XAttribute("lastChanged", "2020-01-02T03:04:05"), new XAttribute("password", PasswordCryptography.Encrypt("1234")))),
                new XElement("GeneralPasswords", new XAttribute("orderBySuccessfulUseDesc", "True")))).Save(safe);
            Device device = CreateDevice(TypeId.PAC1600, true);
            device.Handle.Communication.OrderNumber = "7KT1665";
            device.Handle.Communication.SerialNumber = "SN1600";
            // the project's password is an old one (the display password was changed on the device)
            device.Password = "1111";
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback { Answer = DialogResult.Yes });
            bool asked = false;

            DeviceAction protection = Run<PasswordDialog>(device, "EnableDisable", dialog =>
            {
                asked = true;
                dialog.DialogResult = DialogResult.Cancel;
            });

            Assert.False(asked);
            Assert.False(protection.Status.IsProblematic || protection.Status.IsCancelled, protection.Status.ToString());
            Assert.Equal("1234", device.Password);
        }
    }
}
