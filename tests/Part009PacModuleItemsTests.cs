using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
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
using Siemens.Automation.PMC.Controls.Cockpits.Communication;
using Siemens.Automation.PMC.Controls.Dialogs;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.SNGPSE.SnGPowerConfigInterface.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The PAC meters' actions that read their sets' module, output, counter and serial items, run as the Device menu runs
    /// them against the Modbus device stand-in on 127.0.0.1.
    /// </summary>
    public class Part009PacModuleItemsTests : IDisposable
    {
        private const string Rs485Module = "7KM9300-0AM00-0AA0";
        private const string ProfinetModule = "7KM9300-0AE02-0AA0";
        private const string DidoModule = "7KM9200-0AB00-0AA0";

        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly TestFeedback m_Feedback = new TestFeedback { Answer = DialogResult.Yes };

        public Part009PacModuleItemsTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        public void Dispose()
        {
            m_Device.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>An I&amp;M 0 block (27 registers) with the order number and firmware V3.1.0 from the set register given.</summary>
        private void PutIm0(int register, string orderId)
        {
            var im0 = new ushort[27];
            im0[0] = 42;
            byte[] order = Encoding.ASCII.GetBytes(orderId.PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) m_Device.HoldingRegisters[(ushort)(register - 1 + i)] = im0[i];
        }

        /// <summary>The stand-in as a meter of the type: identification, its I&amp;M 0, password, Ethernet registers, the given set registers zero, and the map's lines.</summary>
        private void StartDevice(string type, string orderId, IEnumerable<int> zeros, string map = "")
        {
            m_Device.Load(new StringReader("unit 255\ndevid SIEMENS\ndevid " + type + "\n" + map));
            PutIm0(64522, orderId);
            foreach (int register in zeros.Concat(Enumerable.Range(65293, 14)).Concat(Enumerable.Range(63001, 20)))
                if (!m_Device.HoldingRegisters.ContainsKey((ushort)(register - 1))) m_Device.HoldingRegisters[(ushort)(register - 1)] = 0;
            m_Device.Start();
        }

        private Device CreateDevice(TypeId typeId)
        {
            Project project = Project.NewProject();
            var command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, project.MasterData.Handle, "Meter", false);
            ((Siemens.Automation.PMC.Business.Commands.ICommand)command).Do();
            Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            device.Handle.Communication.ModbusAddress = 255;
            return device;
        }

        /// <summary>Runs the command as the Device menu does (its confirmation and the device check on, no progress bar), a user answering its
        /// forms and Yes to its questions (kept in m_Feedback).</summary>
        private DeviceAction Run(Device device, string commandName, Func<Form, bool> user = null, Action<DeviceAction> setUp = null)
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (user != null && form.Visible && user(form)) timer.Stop();
            };
            timer.Start();
            try
            {
                DeviceAction action = null;
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[commandName], x =>
                {
                    x.DisableProgressBar = true;
                    x.DisableCommunicationError = true;
                    x.IsQuiet = true;
                    setUp?.Invoke(x);
                    action = x;
                });
                return action;
            }
            finally
            {
                timer.Dispose();
            }
        }

        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        private double ReadDouble(int register)
        {
            var bytes = Enumerable.Reverse(Enumerable.Range(register - 1, 4).SelectMany(x => new[] { (byte)(m_Device.HoldingRegisters[(ushort)x] >> 8), (byte)m_Device.HoldingRegisters[(ushort)x] })).ToArray();
            return BitConverter.ToDouble(bytes, 0);
        }

        /// <summary>
        /// A PAC2200's Digital output control: with its output set for remote switching (action 2 at set register 50037) the dialog
        /// lists output 0.0 with its state (set register 207) and OK writes its command (1: on) to 0xEA69; with another action the
        /// dialog lists nothing and nothing is written.
        /// </summary>
        [Theory]
        [InlineData(2, 1)]
        [InlineData(0, 0)]
        public void Pac2200DigitalOutputIsListedWhenSetForRemoteSwitching(int action, int written)
        {
            StartDevice("PAC2200", "7KM2200-2EA30-1EA1", new[] { 50037, 50038, 207, 208, 60009 });
            m_Device.HoldingRegisters[50037] = (ushort)action;
            Device device = CreateDevice(TypeId.PAC2200);
            int listed = -1;

            DeviceAction control = Run(device, "DigitalOutputControl", form =>
            {
                if (!(form is ChangingDigitalOutputs)) return false;
                var boxes = Descendants(form).OfType<CheckBox>().ToList();
                listed = boxes.Count;
                boxes.ForEach(x => x.Checked = true);
                form.AcceptButton.PerformClick();
                return true;
            });

            Assert.False(control.Status.IsProblematic, control.Status.ToString());
            Assert.Equal(written, listed);
            Assert.Equal((ushort)written, m_Device.HoldingRegisters[60008]);
        }

        /// <summary>
        /// A PAC4200 and a PAC3220 with a digital I/O module in slot 1 (its I&amp;M 0 at set register 64550; the project's Slot 1
        /// plugged module DI/DO tags it MOD_DIDO_SLOT1): Digital output control lists the module's output 4.0, whose action (read
        /// from the PAC4200 at set register 50045, the PAC3220's project value) is 2, with its state (set register 219 or 209), and
        /// OK writes its command 0x4001 (output 4.0 on) to 60009 or 0xEA69.
        /// </summary>
        [Theory]
        [InlineData("PAC4200", 60008)]
        [InlineData("PAC3220", 0xEA68)]
        public void ModuleOutputIsSwitched(string type, int commandRegister)
        {
            bool pac4200 = type == "PAC4200";
            StartDevice(type, pac4200 ? "7KM4212-0BA00-3AA0" : "7KM3220-0BA01-1DA0",
                new[] { 50041, 50043, 50045, 50047, 50049, 50051, 207, 208, 209, 210, 211, 212, 219, 220, 221, 222, commandRegister + 1, 65302, 65303, 65304 });
            m_Device.HoldingRegisters[50044] = 2;
            PutIm0(64550, DidoModule);
            Device device = CreateDevice(pac4200 ? TypeId.PAC4200 : TypeId.PAC3220);
            // the module chosen as the Properties view sets it
            ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule"), "3")).Do();
            if (!pac4200) device.ParameterSetProperties.Get<IProperty>("DigitalOutput4.0Action").SetValue(2);
            List<string> listed = null;

            DeviceAction control = Run(device, "DigitalOutputControl", form =>
            {
                if (!(form is ChangingDigitalOutputs)) return false;
                var boxes = Descendants(form).OfType<CheckBox>().ToList();
                listed = boxes.Select(x => x.Text).ToList();
                boxes.ForEach(x => x.Checked = true);
                form.AcceptButton.PerformClick();
                return true;
            });

            Assert.False(control.Status.IsProblematic || control.Status.IsCancelled, control.Status.ToString());
            Assert.Equal(new[] { "Digital output 4.0" }, listed);
            Assert.Equal((ushort)0x4001, m_Device.HoldingRegisters[(ushort)commandRegister]);
        }

        /// <summary>
        /// Set energy counters lists the meter's ten energy counters (import/export active and reactive, apparent, tariffs 1 and 2,
        /// set registers 801-840) with the device's values; two changed and OK are written; Reset energy counters writes 0 to all.
        /// The PAC3220's Set counters also lists its operating hours and universal counters (213-218).
        /// </summary>
        [Theory]
        [InlineData("PAC3220", "7KM3220-0BA01-1DA0")]
        [InlineData("PAC4200", "7KM4212-0BA00-3AA0")]
        public void EnergyCountersAreListedSetAndReset(string type, string orderId)
        {
            TypeId typeId = type == "PAC3220" ? TypeId.PAC3220 : TypeId.PAC4200;
            StartDevice(type, orderId, Enumerable.Range(801, 40).Concat(Enumerable.Range(213, 6)).Concat(new[] { 50232, 50233 }));
            byte[] value = Enumerable.Reverse(BitConverter.GetBytes(1500.0)).ToArray();
            for (int i = 0; i < 4; i++) m_Device.HoldingRegisters[(ushort)(804 + i)] = (ushort)(value[2 * i] << 8 | value[2 * i + 1]);
            Device device = CreateDevice(typeId);
            device.Password = "0";
            List<string> rows = null;
            Func<Form, bool> user = form =>
            {
                if (!(form is SetCountersForm)) return false;
                var boxes = Descendants(form).OfType<CheckBox>().ToList();
                var values = Descendants(form).OfType<TextBox>().ToList();
                rows = boxes.Select((x, i) => x.Text + "=" + values[i].Text).ToList();
                boxes[0].Checked = boxes[1].Checked = true;
                values[0].Text = "1234";
                values[1].Text = "5678";
                form.AcceptButton.PerformClick();
                return true;
            };

            DeviceAction set = Run(device, "SetEnergyCounters", user);

            Assert.False(set.Status.IsProblematic || set.Status.IsCancelled, set.Status.ToString());
            Assert.Equal(10, rows.Count);
            Assert.Equal("Active energy import tariff 2=1500", rows[1]);
            Assert.Equal(1234.0, ReadDouble(801));
            Assert.Equal(5678.0, ReadDouble(805));

            DeviceAction reset = Run(device, "ResetEnergyCounters");
            Assert.False(reset.Status.IsProblematic, reset.Status.ToString());
            Assert.All(Enumerable.Range(800, 40), x => Assert.Equal((ushort)0, m_Device.HoldingRegisters[(ushort)x]));

            if (typeId == TypeId.PAC3220)
            {
                Run(device, "SetCounters", user);
                Assert.Equal(13, rows.Count);
                Assert.Contains("Operating hours=0", rows);
            }
        }

        /// <summary>
        /// A PAC4200 with a PROFINET module in slot 1 and a digital I/O module in slot 2 (their I&amp;M 0 at set registers 64550 and
        /// 64609; its code lets one communication module be plugged), a PAC3220 with an RS485 module in slot 1, a PAC3200 with a PROFINET module: Read communication
        /// settings checks the device. A project holding the modules is not asked; one holding none is asked whether to take the
        /// device's configuration, and Yes sets the slots. The PAC4200's and PAC3200's MAC address being its PROFINET module's (set register
        /// 63248), it is taken as reached through the module.
        /// </summary>
        [Theory]
        [InlineData("PAC4200", true)]
        [InlineData("PAC4200", false)]
        [InlineData("PAC3220", true)]
        [InlineData("PAC3200", true)]
        public void ModulesAreTakenByTheDeviceCheck(string type, bool projectHasModules)
        {
            bool pac4200 = type == "PAC4200", pac3200 = type == "PAC3200", pac3220 = type == "PAC3220";
            StartDevice(type, pac4200 ? "7KM4212-0BA00-3AA0" : pac3200 ? "7KM2112-0BA00-3AA0" : "7KM3220-0BA01-1DA0",
                Enumerable.Range(64577, 32).Concat(Enumerable.Range(64636, 32)).Concat(Enumerable.Range(63248, 3)).Concat(Enumerable.Range(64609, 27)));
            PutIm0(64550, pac4200 || pac3200 ? ProfinetModule : Rs485Module);
            if (pac4200) PutIm0(64609, DidoModule);
            m_Device.HoldingRegisters[63000] = m_Device.HoldingRegisters[63247] = 0x0800;
            m_Device.HoldingRegisters[63001] = m_Device.HoldingRegisters[63248] = 0x0601;
            m_Device.HoldingRegisters[63002] = m_Device.HoldingRegisters[63249] = 0x0203;
            Device device = CreateDevice(pac4200 ? TypeId.PAC4200 : pac3200 ? TypeId.PAC3200 : TypeId.PAC3220);
            if (projectHasModules)
            {
                device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(pac4200 || pac3200 ? 4 : 1);
                if (pac4200) device.ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule").SetValue(3);
            }

            DeviceAction read = Run(device, "UpdateCommunicationProperties");

            Assert.False(read.Status.IsProblematic || read.Status.IsCancelled, read.Status.ToString());
            Assert.Equal(projectHasModules ? 0 : 1, m_Feedback.Messages.Count);
            Assert.Equal(pac4200 ? new[] { 4, 3 } : pac3200 ? new[] { 4 } : new[] { 1, 0 }, (pac3200 ? new[] { 1 } : new[] { 1, 2 }).Select(x => device.ParameterSetProperties.Get<IProperty>("Slot" + x + "_PluggedModule").Value.ToInt()));
            if (!pac3220) Assert.Equal(2, device.ParameterSetProperties.Get<IProperty>("DeviceInterface").Value.ToInt());
        }

        /// <summary>
        /// A PAC4200, a PAC3220 and a PAC3200 with a PROFINET module (V1.2, firmware V3.1.0) in slot 1, reached through it: Update PROFINET
        /// module firmware reads the slots' modules, so the module's order number (set register 64550) picks the .fwp path; the package's
        /// version (V1.3.0) and the module's are confirmed, its one block (1 of 1, 3 bytes; the PAC3200 numbers its blocks from 0) is
        /// written to 61202, the module restarted (input registers 65009-65010 read) and the update ends with success after its
        /// post-check has read the device's I&amp;M 0 again.
        /// </summary>
        [Theory]
        [InlineData("PAC4200", "7KM4212-0BA00-3AA0")]
        [InlineData("PAC3220", "7KM3220-0BA01-1DA0")]
        [InlineData("PAC3200", "7KM2112-0BA00-3AA0")]
        public void ProfinetModuleFirmwareIsSent(string type, string orderId)
        {
            StartDevice(type, orderId, Enumerable.Range(61202, 122).Concat(Enumerable.Range(64609, 27)), "unit any\ninput 65009 0\ninput 65010 0\n");
            PutIm0(64550, ProfinetModule);
            Device device = CreateDevice(type == "PAC4200" ? TypeId.PAC4200 : type == "PAC3200" ? TypeId.PAC3200 : TypeId.PAC3220);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4);
            device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValue(2);
            device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            var module = new byte[] { 0, 0, 9, 21, 51, 0, 0, 0 }.Concat(Encoding.ASCII.GetBytes("V1.3.0-0.0.1.0".PadRight(40))).Concat(new byte[] { 7, 8, 9 }).ToArray();
            uint crc = Crc32.Calculate(uint.MaxValue, module);
            module = module.Concat(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }).ToArray();
            string file = Path.Combine(Path.GetTempPath(), "pnio" + Guid.NewGuid().ToString("N") + ".fwp");
            using (var package = Package.Open(file, FileMode.Create))
            {
                var content = new XDocument(new XElement("Content", new XElement("ProductName", "E024-PNIO"), new XElement("ProductVersion", "V1.3.0"),
                    new XElement("Modules", new XElement("Module", "app.bin"))));
                using (var stream = package.CreatePart(new Uri("/Content.xml", UriKind.Relative), "text/xml").GetStream()) content.Save(stream);
                using (var stream = package.CreatePart(new Uri("/app.bin", UriKind.Relative), "application/octet-stream").GetStream()) stream.Write(module, 0, module.Length);
            }
            m_Feedback.FileNames.Enqueue(file);

            DeviceAction update = Run(device, "UpdateModulePACProfinetFirmware");
            File.Delete(file);

            Assert.False(update.Status.IsProblematic || update.Status.IsCancelled, update.Status.ToString());
            Assert.Equal(ProfinetModule, device.ParameterSetProperties.Get<ICompoundElement>("Slot1_ModuleInfo_OrderNumber").Value.ToString().Trim());
            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.ActUpdModule_Confirm_Format_CAT_MESSAGE, new PmcVersion('V', 3, 1, 0).SalesVersionString, "V1.3.0"),
                m_Feedback.Messages.First());
            Assert.Equal(new ushort[] { (ushort)(type == "PAC3200" ? 0 : 1), 1, 3 << 8 | 7, 8 << 8 | 9 }, Enumerable.Range(61201, 4).Select(x => m_Device.HoldingRegisters[(ushort)x]));
        }

        /// <summary>A PAC3220 and a PAC3200 with a PROFINET module V1.1 in slot 1: Update PROFINET module firmware takes a module file (its type PNIO
        /// 16 bytes, its layout 2 12 bytes and its version V1.3.0 8 bytes before its end), whose sender writes its one block (0 of 1, 16 bytes)
        /// to 61202, and the update ends with success after its post-check has read the device's I&amp;M 0 again.</summary>
        [Theory]
        [InlineData("PAC3220", "7KM3220-0BA01-1DA0")]
        [InlineData("PAC3200", "7KM2112-0BA00-3AA0")]
        public void ProfinetModuleV11FirmwareIsSent(string type, string orderId)
        {
            StartDevice(type, orderId, Enumerable.Range(61202, 122).Concat(Enumerable.Range(64609, 27)), "unit any\ninput 65009 0\ninput 65010 0\n");
            PutIm0(64550, "7KM9300-0AE01-0AA0");
            Device device = CreateDevice(type == "PAC3200" ? TypeId.PAC3200 : TypeId.PAC3220);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4);
            device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValue(2);
            device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            string file = Path.Combine(Path.GetTempPath(), "pnio" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(file, Encoding.ASCII.GetBytes("PNIO").Concat(new byte[] { 2, 0, 0, 0, (byte)'V', 1, 3, 0, 0, 0, 0, 0 }).ToArray());
            m_Feedback.FileNames.Enqueue(file);

            DeviceAction update = Run(device, "UpdateModulePACProfinetFirmware");
            File.Delete(file);

            Assert.Equal(new ushort[] { 0, 1, 16 << 8 | 'P' }, Enumerable.Range(61201, 3).Select(x => m_Device.HoldingRegisters[(ushort)x]));
            Assert.False(update.Status.IsProblematic || update.Status.IsCancelled, update.Status.ToString());
        }

        /// <summary>
        /// A PAC3200 with a PROFIBUS module (firmware V3.1.0) in slot 1 and a module image of one 16384-byte cycle (the PROFIBUS trailer
        /// 0x01 12 bytes and the version V4.1.0 8 bytes before its end): Update PROFIBUS module firmware sends the slot 1 update command
        /// (41) to 65307 and the image in 69 data commands to 61502 (the last one: number 68 of 69, 132 bytes), each after the device
        /// status (203-204) shows the module's buffer free (bit 3 clear).
        /// </summary>
        [Fact]
        public void Pac3200ProfibusModuleFirmwareIsSent()
        {
            StartDevice("PAC3200", "7KM2112-0BA00-3AA0", Enumerable.Range(61502, 122).Concat(Enumerable.Range(64609, 27)).Concat(new[] { 203, 204, 65307 }), "unit any\n");
            PutIm0(64550, "7KM9300-0AB00-0AA0");
            Device device = CreateDevice(TypeId.PAC3200);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(2);
            var image = Enumerable.Range(0, 64 * 256).Select(x => (byte)(x % 251)).ToArray();
            image[image.Length - 12] = 0x01;
            new byte[] { (byte)'V', 4, 1, 0 }.CopyTo(image, image.Length - 8);
            string file = Path.Combine(Path.GetTempPath(), "profibus" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(file, image);
            m_Feedback.FileNames.Enqueue(file);

            DeviceAction update = Run(device, "UpdateModulePACProfibusFirmware");
            File.Delete(file);

            Assert.False(update.Status.IsProblematic || update.Status.IsCancelled, update.Status.ToString());
            Assert.Equal(41, m_Device.HoldingRegisters[65306]);
            Assert.Equal(new[] { 68 << 8, 69 << 8, 132 << 8 | image[16252] }, Enumerable.Range(61501, 3).Select(x => (int)m_Device.HoldingRegisters[(ushort)x]).ToArray());
        }

        /// <summary>
        /// A PAC4200 and a PAC3220 with a PROFINET module in slot 1, on Ethernet: Change communication settings with a new subnet mask in the
        /// Communication view's grid first reads the module's PROFINET diagnostics counter (set register 63251); at 0 the mask is written
        /// (63005-63006), above 0 the user is warned that the station name cannot be written and nothing is written.
        /// </summary>
        [Theory]
        [InlineData("PAC4200", 0)]
        [InlineData("PAC4200", 1)]
        [InlineData("PAC3220", 0)]
        public void ProfinetModuleDiagCounterDecidesTheWrite(string type, int counter)
        {
            bool pac4200 = type == "PAC4200";
            StartDevice(type, pac4200 ? "7KM4212-0BA00-3AA0" : "7KM3220-0BA01-1DA0", Enumerable.Range(63201, 52).Concat(Enumerable.Range(64577, 59)));
            PutIm0(64550, ProfinetModule);
            m_Device.HoldingRegisters[63008] = 0x7F00;
            m_Device.HoldingRegisters[63009] = 1;
            m_Device.HoldingRegisters[63004] = 0xFFFF;
            m_Device.HoldingRegisters[63005] = 0xFF00;
            m_Device.HoldingRegisters[63250] = (ushort)counter;
            Device device = CreateDevice(pac4200 ? TypeId.PAC4200 : TypeId.PAC3220);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4);
            // the view's grid, shown anew after its Upload
            Func<PropertyGridProperties> view = () => (PropertyGridProperties)CommunicationDisplayFactory.CreateDeviceInterface(device.Handle, new PcInterface(InterfaceKind.Ethernet, "", "")).GetProperties();
            PropertyGridProperties grid = view();
            Run(device, "ReadConnectionSettings", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);
            grid = view();
            grid.First(x => x.Name == "__SubnetMask").SetValue(grid, "255.0.0.0");

            DeviceAction change = Run(device, "ChangeConnection", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);

            Assert.Equal(counter > 0, change.Status.IsCancelled);
            Assert.Equal(counter > 0 ? 0xFFFF : 0xFF00, m_Device.HoldingRegisters[63004]);
            Assert.Equal(counter > 0, m_Feedback.Messages.Contains(Siemens.Automation.PMC.Properties.Resource.ErrorMsgStationNameCannotBeWrittenAfterV201_CAT_MESSAGE));
        }

        /// <summary>
        /// A PAC4200 with a PROFINET module in slot 1, on Ethernet, its diagnostics counter 0: a new module IP address and subnet mask set in
        /// the Communication view's grid are written with the module's settings (Slot1_ProfinetData from set register 63222: IP address,
        /// subnet mask, gateway, SNTP server, station name, protocol, diagnostics counter), then taken by the module: coil 1 set, which the
        /// code writes unanswered, and bit 0 of set register 203 read clear.
        /// </summary>
        [Fact]
        public void ProfinetModuleSettingsAreWritten()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", Enumerable.Range(63201, 52).Concat(Enumerable.Range(64577, 59)).Concat(new[] { 203, 204 }), "coil 0 0\nunanswered 0\n");
            PutIm0(64550, ProfinetModule);
            m_Device.HoldingRegisters[63008] = 0x7F00;
            m_Device.HoldingRegisters[63009] = 1;
            m_Device.HoldingRegisters[63221] = 0xC0A8;
            m_Device.HoldingRegisters[63222] = 2;
            m_Device.HoldingRegisters[63223] = 0xFFFF;
            m_Device.HoldingRegisters[63224] = 0xFF00;
            Device device = CreateDevice(TypeId.PAC4200);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4);
            Func<PropertyGridProperties> view = () => (PropertyGridProperties)CommunicationDisplayFactory.CreateDeviceInterface(device.Handle, new PcInterface(InterfaceKind.Ethernet, "", "")).GetProperties();
            PropertyGridProperties grid = view();
            Run(device, "ReadConnectionSettings", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);
            grid = view();
            grid.First(x => x.Name == "__Slot1_PROFINET_IPAddress").SetValue(grid, "192.168.0.3");
            grid.First(x => x.Name == "__Slot1_PROFINET_Subnet").SetValue(grid, "255.255.0.0");

            DeviceAction change = Run(device, "ChangeConnection", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);

            Assert.False(change.Status.IsProblematic || change.Status.IsCancelled, change.Status.ToString());
            Assert.Equal(new ushort[] { 0xC0A8, 3, 0xFFFF, 0 }, Enumerable.Range(63221, 4).Select(x => m_Device.HoldingRegisters[(ushort)x]));
        }

        /// <summary>
        /// A PAC4200 with a PROFIBUS module in slot 1, on Ethernet: a new PROFIBUS address set in the Communication view's grid is written
        /// with the module's data (Slot1_ProfibusData1 from set register 63211, the address its element) to 63211-63212.
        /// </summary>
        [Fact]
        public void ProfibusModuleAddressIsWritten()
        {
            StartDevice("PAC4200", "7KM4212-0BA00-3AA0", Enumerable.Range(63201, 52).Concat(Enumerable.Range(64577, 59)));
            PutIm0(64550, "7KM9300-0AB00-0AA0");
            m_Device.HoldingRegisters[63008] = 0x7F00;
            m_Device.HoldingRegisters[63009] = 1;
            m_Device.HoldingRegisters[63211] = 3;
            Device device = CreateDevice(TypeId.PAC4200);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(2);
            Func<PropertyGridProperties> view = () => (PropertyGridProperties)CommunicationDisplayFactory.CreateDeviceInterface(device.Handle, new PcInterface(InterfaceKind.Ethernet, "", "")).GetProperties();
            PropertyGridProperties grid = view();
            Run(device, "ReadConnectionSettings", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);
            grid = view();
            grid.First(x => x.Name == "__Slot1_PROFIBUSAddress").SetValue(grid, 9);
            var processor = (ICommandProcessor)CommandProcessor.Instance;
            System.Threading.SynchronizationContext mainContext = processor.MainContext;
            processor.MainContext = new System.Threading.SynchronizationContext();
            try
            {
                DeviceAction change = Run(device, "ChangeConnection", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);

                Assert.False(change.Status.IsProblematic || change.Status.IsCancelled, change.Status.ToString());
                Assert.Equal(new ushort[] { 0, 9 }, Enumerable.Range(63210, 2).Select(x => m_Device.HoldingRegisters[(ushort)x]));
            }
            finally
            {
                processor.MainContext = mainContext;
            }
        }

        /// <summary>
        /// A COM800 with a PROFINET module (its I&amp;M 0 at set register 1601), on Ethernet, the module's diagnostics counter (set register
        /// 63251) 0: a new module IP address set in the Communication view's grid is written with the module's settings (from set register 63222).
        /// </summary>
        [Fact]
        public void Com800ProfinetModuleSettingsAreWritten()
        {
            StartDevice("COM800", "3VW9011-0AB80", Enumerable.Range(63201, 52).Concat(Enumerable.Range(1601, 27)).Concat(new[] { 1512, 1531 }), "holding 510 0\n");
            PutIm0(1601, ProfinetModule);
            m_Device.HoldingRegisters[63008] = 0x7F00;
            m_Device.HoldingRegisters[63009] = 1;
            m_Device.HoldingRegisters[63221] = 0xC0A8;
            m_Device.HoldingRegisters[63222] = 2;
            Device device = CreateDevice(TypeId.COM800);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(4);
            Func<PropertyGridProperties> view = () => (PropertyGridProperties)CommunicationDisplayFactory.CreateDeviceInterface(device.Handle, new PcInterface(InterfaceKind.Ethernet, "", "")).GetProperties();
            PropertyGridProperties grid = view();
            Run(device, "ReadConnectionSettings", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);
            grid = view();
            grid.First(x => x.Name == "__SCRATCHPAD_MODULE_0_PROFINET_PowerConfig_SCRATCHPAD_PROFINET_IP_ADDRESS_IPV4_ADDR").SetValue(grid, "192.168.0.3");

            DeviceAction change = Run(device, "ChangeConnection", null, x => ((IConnectionProperties)x).ConnectionProperties = () => grid);

            Assert.False(change.Status.IsProblematic || change.Status.IsCancelled, change.Status.ToString() + string.Join("|", m_Feedback.Messages));
            Assert.Equal(new ushort[] { 0xC0A8, 3 }, Enumerable.Range(63221, 2).Select(x => m_Device.HoldingRegisters[(ushort)x]));
        }

        /// <summary>
        /// Update language pack of a PAC4200 (firmware V2.0.0: a later one refuses language packs) and a PAC3200 on Ethernet and of a
        /// PAC3100 on RS485 below the PAC4200 (its RS485 module a Modbus gateway), with a pack of their own (V22 header: device code at
        /// byte 20, length at bytes 13-14, acceptance code 7 at byte 15, version V3.2.0 at byte 16; 70 bytes): the question names the
        /// device's language pack revision (set registers 64700-64701, the PAC3100's 65320-65321) and the pack's version; the device's
        /// acceptance code (64702-64703, its second word, checked; the PAC3100's 65322, read) matches, and the pack goes to 61802 in
        /// 64-byte blocks (index from 0, count, length, the bytes), the last one (1 of 2, 6 bytes) read back; the PAC4200 sends it
        /// unanswered (the stand-in's lastblock) and, run quietly, shows no success box. The PAC3200 first reads its MAC address (63001) and
        /// finds it by the IP-less query (the stand-in's ipless line).
        /// </summary>
        [Theory]
        [InlineData("PAC4200", "7KM4212-0BA00-3AA0")]
        [InlineData("PAC3200", "7KM2112-0BA00-3AA0")]
        [InlineData("PAC3100", "7KM3133-0BA00-3AA0")]
        public void LanguagePackIsSent(string type, string orderId)
        {
            bool pac4200 = type == "PAC4200", pac3100 = type == "PAC3100";
            StartDevice(type, orderId, Enumerable.Range(64700, 4).Concat(Enumerable.Range(61802, 35)).Concat(Enumerable.Range(64550, 27)).Concat(Enumerable.Range(64609, 27)).Concat(new[] { 65320, 65321, 65322 }),
                pac4200 ? "lastblock 61801\n" : pac3100 ? "unit any\n" : "ipless 08:00:06:01:02:03 127.0.0.1 " + orderId + "\n");
            m_Device.HoldingRegisters[65319] = 'V' << 8 | 3;
            m_Device.HoldingRegisters[65320] = 1 << 8;
            if (pac4200)
            {
                m_Device.HoldingRegisters[64541] = 'V' << 8 | 2;
                m_Device.HoldingRegisters[64542] = 0;
            }
            m_Device.HoldingRegisters[64699] = 'V' << 8 | 3;
            m_Device.HoldingRegisters[64700] = 1 << 8;
            m_Device.HoldingRegisters[64702] = 7;
            m_Device.HoldingRegisters[63000] = 0x0800;
            m_Device.HoldingRegisters[63001] = 0x0601;
            m_Device.HoldingRegisters[63002] = 0x0203;
            Device device = CreateDevice(pac4200 || pac3100 ? TypeId.PAC4200 : TypeId.PAC3200);
            device.Handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            if (pac3100)
            {
                // a PAC3100 on RS485 below the PAC4200 (an RS485 module in slot 1, Modbus gateway protocol, its gateway port the stand-in)
                device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").SetValue(1);
                device.Handle.Communication.Tcp.GatewayPort = (ushort)m_Device.Port;
                device.Handle.Communication.Rs485.Protocol = Siemens.Automation.PMC.Business.Devices.SerialProtocolType.GatewayModbus;
                var command = new CommandNewProjectItem(device.Project.ObjectHandler, TypeId.PAC3100, InsertPosition.AsChild, device.Project.MasterData.Handle, "Meter 2", false);
                ((Siemens.Automation.PMC.Business.Commands.ICommand)new CommandAddDeviceAndSetGateway(command, device.Handle)).Do();
                device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            }
            string question = null;
            Func<Form, bool> user = form =>
            {
                if (form.GetType().Name != "MessageBoxForm") return false;
                question = (string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                Descendants(form).OfType<Button>().First(x => x.Text == "Yes").PerformClick();
                return true;
            };
            var pack = Enumerable.Range(0, 70).Select(x => (byte)x).ToArray();
            new byte[] { 0x34, 0, 0, 1 }.CopyTo(pack, 0);
            new byte[] { 0, 70, 7, (byte)'V', 3, 2, 0 }.CopyTo(pack, 13);
            Encoding.ASCII.GetBytes(type.PadRight(8, '\0')).CopyTo(pack, 20);
            string file = Path.Combine(Path.GetTempPath(), "lp" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(file, pack);
            m_Feedback.FileNames.Enqueue(file);
            DeviceAction update;
            try
            {
                update = Run(device, "UpdateLanguagePack", user);
            }
            finally
            {
                File.Delete(file);
            }

            Assert.False(update.Status.IsProblematic || update.Status.IsCancelled, update.Status.ToString() + string.Join("|", m_Feedback.Messages));
            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.ActUpdDevLanguagePack_Confirm_Format_CAT_MESSAGE, "V3.1.0", "V3.2.0"), pac3100 ? question : m_Feedback.Messages.First());
            Assert.Equal(new ushort[] { 1, 2, 6, 64 << 8 | 65, 66 << 8 | 67, 68 << 8 | 69, 0 }, Enumerable.Range(61801, 7).Select(x => m_Device.HoldingRegisters[(ushort)x]));
            if (pac4200) Assert.DoesNotContain(Siemens.Automation.PMC.Properties.Resource.ActUpdDevLanguagePack_Finished_Success, m_Feedback.Messages);
        }

        /// <summary>
        /// The last block of a language pack of odd length (69 bytes: 5 left after the first block) is built as the others are, its
        /// last byte in the high byte of a word padded with 0.
        /// </summary>
        [Fact]
        public void LanguagePackOfOddLengthEndsInAPaddedWord()
        {
            var pack = Enumerable.Range(1, 69).Select(x => (byte)x).ToArray();

            var block = (ushort[])typeof(PacDeviceAction).GetMethod("CreateLpDataBlock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { (ushort)2, (ushort)1, 64, pack });

            Assert.Equal(new ushort[] { 1, 2, 5, 65 << 8 | 66, 67 << 8 | 68, 69 << 8, 0 }, block.Take(7));
        }

        /// <summary>
        /// The Properties view shows a PAC3220's plugged module rows by their list texts and its RS485 protocol in words, as the
        /// Communication view does, and its DHCP row by the Off/On list the Communication view offers; a PAC3200's Ethernet protocol, plugged module
        /// and RS485 protocol and a DSP800's protocol likewise.
        /// </summary>
        [Fact]
        public void PropertiesViewShowsModulesAndProtocolsInWords()
        {
            var app = new TestApplication();
            var handler = app.ProjectHandler = new ProjectHandler(app);
            WindowThread.Run(() =>
            {
                handler.CreateProject(new NewProject("", "", "Plant"));
                try
                {
                    Func<TypeId, string[], IEnumerable<string>> shown = (typeId, names) =>
                    {
                        var command = new CommandNewProjectItem(handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, handler.Project.MasterData.Handle, "Meter");
                        Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                        Device device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
                        using (var form = new Form { Width = 900, Height = 600 })
                        {
                            var workspace = new Siemens.Automation.PMC.Controls.Cockpits.WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = handler };
                            form.Controls.Add(workspace);
                            form.Show();
                            ((Siemens.Automation.PMC.Controls.Navigation.INavigationContext)workspace).SetContext(new Siemens.Automation.PMC.Controls.Navigation.NavigationContext { Handle = device.Handle, Topic = "Properties" });
                            ItemNodeContainer lines = Descendants(workspace).OfType<ItemGrid>().Single().ItemNodeContainer;
                            return names.Select(x => lines.GetItemNode(device.ParameterSetProperties.Get<IProperty>(x)).Content).ToArray();
                        }
                    };
                    Assert.Equal(new[] { "None", "None", "Modbus RTU", "Modbus RTU", "Off" }, shown(TypeId.PAC3220, new[] { "Slot1_PluggedModule", "Slot2_PluggedModule", "Slot1_PacRS485_Protocol", "Slot2_PacRS485_Protocol", "DHCP" }));
                    Assert.Equal(new[] { "Modbus TCP", "None", "Modbus RTU" }, shown(TypeId.PAC3200, new[] { "Protocol", "Slot1_PluggedModule", "Slot1_PacRS485_Protocol" }));
                    Assert.Equal(new[] { "Modbus TCP" }, shown(TypeId.DSP800, new[] { "Protocol" }));
                }
                finally
                {
                    handler.CloseProject();
                }
            });
        }

        /// <summary>
        /// A PAC1500 on RS485 below a universal Modbus gateway (its Modbus port at the stand-in): address 17, 38400 baud and 8N2 set in
        /// the Communication view and taken by Accept's action are written one register each (set registers 63101-63105: address,
        /// baud rate, parity 0 and stop bits 2 of the bit settings, protocol), then committed (1 to the save register 301).
        /// </summary>
        [Fact]
        public void Pac1500SerialSettingsAreWritten()
        {
            var map = new StringBuilder("unit any\nholding 200 3\nholding 201 0\nholding 300 0\n");
            byte[] serialNumber = Encoding.ASCII.GetBytes("7G7A000012345678");
            for (int i = 0; i < 8; i++) map.AppendFormat("holding {0} {1}\n", 210 + i, serialNumber[2 * i] << 8 | serialNumber[2 * i + 1]);
            for (int i = 63100; i < 63105; i++) map.AppendFormat("holding {0} 0\n", i);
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
            device.ParameterSetProperties.Get<IProperty>("Slot1_PacRS485_Address").SetValue(17);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PacRS485_BaudRate").SetValue(38400);
            device.ParameterSetProperties.Get<IProperty>("Slot1_PacRS485_BitSettings").SetValue("8N2");

            DeviceAction change = Run(device, "ChangeConnection");

            Assert.False(change.Status.IsProblematic || change.Status.IsCancelled, change.Status.ToString());
            Assert.Equal(new ushort[] { 17, 38400, 0, 2, 0, 1 }, new[] { 63100, 63101, 63102, 63103, 63104, 300 }.Select(x => m_Device.HoldingRegisters[(ushort)x]).ToArray());
        }
    }
}
