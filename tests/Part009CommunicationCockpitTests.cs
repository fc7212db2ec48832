using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ModbusDeviceStandIn;
using Newtonsoft.Json.Linq;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Communication;
using UdcDeviceStandIn;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009's Communication cockpit, set in the workspace's cockpit page as the main window shows it.</summary>
    public class Part009CommunicationCockpitTests
    {
        public Part009CommunicationCockpitTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        /// <summary>The PAC2200's Communication cockpit makes its control for the device; the address typed in its host address field and taken with Enter is the device's IP address in the project.</summary>
        [Fact]
        public void AddressSetInCockpitIsDevicesAddress()
        {
            // on the window thread, where the project's notifications to the cockpit are posted
            WindowThread.Run(() => ShowCockpit(TypeId.PAC2200, (device, control) =>
            {
                var hostAddress = Descendants(control).OfType<TextEdit>().Single(x => x.Name == "textEditDeviceParameterHostAddress");
                Assert.True(hostAddress.Visible);
                Assert.NotEqual(IPAddress.Loopback, device.Handle.Communication.Tcp.HostAddress.IpAddress);
                hostAddress.Text = "127.0.0.1";
                PressEnter(hostAddress);

                Assert.Equal(IPAddress.Loopback, device.Handle.Communication.Tcp.HostAddress.IpAddress);
            }));
        }

        /// <summary>A PAC3220's cockpit offers its Ethernet port and the PROFINET modules; shown for a device on Ethernet it keeps the device there (its port stays editable) and the port taken with Enter is the device's port.</summary>
        [Fact]
        public void Pac3220StaysOnEthernetAndTakesPort()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.PAC3220, (device, control) =>
            {
                var port = Descendants(control).OfType<SpinEdit>().Single(x => x.Name == "spinEditDeviceParameterPort");
                Assert.Equal(DeviceInterfaceProtocol.Ethernet, device.Handle.Communication.DeviceInterface);
                Assert.False(port.Properties.ReadOnly);
                port.Text = "1502";
                PressEnter(port);

                Assert.Equal((ushort)1502, device.Handle.Communication.Tcp.Port);
            }));
        }

        /// <summary>A 3WL with its COM35 module (chosen from its COM list as the Properties view offers it), put on Ethernet in its cockpit, takes the address typed there; the cockpit's upload reads its Ethernet data set from the stand-in there.</summary>
        [Fact]
        public void Breaker3WLGetsAddressAndUploadReachesStandIn()
        {
            using (var standIn = new ModbusDevice(0))
            {
                // data sets 161 (registers 41216-41245: port 503, IP address 192.168.1.50) and 163 (41728-41849: station name)
                standIn.Load(new StringReader("unit 126"));
                for (ushort register = 41216; register < 41246; register++) standIn.HoldingRegisters[register] = 0;
                for (ushort register = 41728; register < 41850; register++) standIn.HoldingRegisters[register] = 0;
                standIn.HoldingRegisters[41216 + 3] = 0xC0A8;
                standIn.HoldingRegisters[41216 + 4] = 0x0132;
                standIn.HoldingRegisters[41216 + 13] = 503;
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.Sentron3WL, device => device.ParameterSetProperties.Get<IProperty>("COM").SetValue(device.ParameterSetProperties.Get<IProperty>("COM").GetFilteredDropDownCollection().Single(x => x.Text == "COM35").ValueMember), (device, control) =>
                {
                    ChooseEthernet(control);
                    SetAddress(control, device, standIn.Port);
                    Upload(device, control);

                    Assert.Equal("192.168.1.50", device.ParameterSetProperties.Get<IProperty>("IPAddress").Value.ToString());
                    Assert.Equal(503, device.ParameterSetProperties.Get<IProperty>("Port").Value.ToInt());
                }));
            }
        }

        /// <summary>A 3VL below a universal Modbus gateway: its cockpit's baud-rate row shows its value; the cockpit's upload reads the COM11's data set 160 (address 5, 9600 Bit/s, 8O1), and a COM21's registers 5161-5162 (address 7, 38400 Bit/s, 8N2).</summary>
        [Fact]
        public void Breaker3VLBelowGatewayUploadReadsItsSerialSettings()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any"));
                for (ushort register = 40960; register < 40985; register++) standIn.HoldingRegisters[register] = 0;
                standIn.HoldingRegisters[40962] = 5;
                standIn.HoldingRegisters[40984] = 0x0301;
                standIn.HoldingRegisters[5160] = 0x0700;
                standIn.HoldingRegisters[5161] = 0x0500;
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.Sentron3VL, device =>
                {
                    var command = new CommandNewProjectItem(device.Handle.Index.Project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, device.Handle.Index.Project.MasterData.Handle, "", false);
                    CommandProcessor.Instance.Do(command);
                    Device gateway = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                    Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandSetGatewayDevice(gateway.Handle, device.Handle, false, false)));
                    gateway.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                    gateway.Handle.Communication.Tcp.GatewayPort = (ushort)standIn.Port;
                }, (device, control) =>
                {
                    var grid = (DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                    Assert.Equal("19200 Bit/s", grid.GetCellDisplayText(grid.GetRowByFieldName("__CommunicationBaudRate"), 0));
                    Func<string[]> settings = () => new[] { "ModbusAddress", "CommunicationBaudRate", "CommunicationBitSettings" }.Select(x => device.ParameterSetProperties.Get<IProperty>(x).Value.ToString()).ToArray();
                    Upload(device, control);
                    Assert.Equal(new[] { "5", "9600 Bit/s", "8O1" }, settings());
                    device.Tags.Add("COM21");
                    Upload(device, control);
                    Assert.Equal(new[] { "7", "38400 Bit/s", "8N2" }, settings());
                }));
            }
        }

        /// <summary>A 3WL10 with its RS485 module in slot 2 (order number of an ETU650, so Ethernet is offered), its PC interface chosen in its cockpit: the module's baud-rate and format rows show their values.</summary>
        [Fact]
        public void Breaker3WL10ShowsItsModulesBaudRateAndFormat()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.Sentron3WL10, device =>
            {
                Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("MLFB"), "3WL1010-2AE3")).IsSuccess());
                device.Handle.Communication.Slot2 = 1;
            }, (device, control) =>
            {
                ChooseEthernet(control);
                var grid = (DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Assert.Equal("19200 Bit/s", grid.GetCellDisplayText(grid.GetRowByFieldName("__SlotRS485_BaudRate"), 0));
                Assert.Equal("8E1", grid.GetCellDisplayText(grid.GetRowByFieldName("__SlotRS485_BitSetting"), 0));
            }));
        }

        /// <summary>A PAC4200 with RS485 modules in both slots: each module's baud-rate and format rows show their values.</summary>
        [Fact]
        public void Pac4200ShowsBothRs485ModulesBaudRateAndFormat()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.PAC4200, device =>
            {
                device.Handle.Communication.Slot1 = 1;
                device.Handle.Communication.Slot2 = 1;
            }, (device, control) =>
            {
                var grid = (DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Assert.Equal(new[] { "19200 Bit/s", "8E1", "19200 Bit/s", "8E1" }, new[] { "__Slot1_PacRS485_BaudRate", "__Slot1_PacRS485_BitSettings", "__Slot2_PacRS485_BaudRate", "__Slot2_PacRS485_BitSettings" }.Select(x => grid.GetCellDisplayText(grid.GetRowByFieldName(x), 0)).ToArray());
            }));
        }

        /// <summary>A PAC4200 with a PROFINET module in slot 1 and the interface 2 (PROFINET, as the module updates take it) set in Properties: its cockpit
        /// shows "PROFINET module (slot 1)" and keeps the 2; the module picked in slot 2 is stored as interface 2 as well.</summary>
        [Fact]
        public void Pac4200ProfinetModuleIsTheProfinetInterface()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.PAC4200, device =>
            {
                Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule"), 4)).IsSuccess());
                Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("DeviceInterface"), 2)).IsSuccess());
            }, (device, control) =>
            {
                var deviceInterface = Descendants(control).OfType<ImageComboBoxEdit>().Single(x => x.Name == "imageComboBoxEditDeviceParameterDeviceInterface");
                Assert.Equal("ProfinetSlot1", deviceInterface.EditValue);
                Assert.Equal(2, device.Handle.Communication.DeviceInterface);
                deviceInterface.EditValue = "ProfinetSlot2";

                Assert.Equal(new[] { 2, 0, 4 }, new[] { device.Handle.Communication.DeviceInterface, device.Handle.Communication.Slot1, device.Handle.Communication.Slot2 });
            }));
        }

        /// <summary>An ATC5300's cockpit shows (its address limit comes from its set) with its RS232 port's baud-rate and format rows showing their values.</summary>
        [Fact]
        public void Atc5300ShowsItsRs232BaudRateAndFormat()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.ATC5300, (device, control) =>
            {
                var grid = (DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Assert.Equal("19200 Bit/s", grid.GetCellDisplayText(grid.GetRowByFieldName("__RS232_BaudRate"), 0));
                Assert.Equal("8E1", grid.GetCellDisplayText(grid.GetRowByFieldName("__RS232_BitSettings"), 0));
            }));
        }

        /// <summary>Serial ports as Mono gives them: the port search fails and the bare names (e.g. /dev/ttyS0) are listed.</summary>
        class BarePortNames : IPortAccess
        {
            public List<PCInterfacePortData> GetPorts() => throw new PlatformNotSupportedException();
            public string[] GetPortNames() => new[] { "/dev/ttyS7" };
        }

        /// <summary>A PC with a Bluetooth serial port (as the port search names it).</summary>
        class BluetoothPort : IPortAccess
        {
            public List<PCInterfacePortData> GetPorts() => new List<PCInterfacePortData> { new PCInterfacePortData("COM7", "Bluetooth Device (RFCOMM Protocol TDI)") };
            public string[] GetPortNames() => new[] { "COM7" };
        }

        /// <summary>A TD400 whose project keeps the Bluetooth device it is reached at, with the Bluetooth PC interface picked in its cockpit: the refresh
        /// of the cockpit's Bluetooth device list, which lacks that device (none is in reach), keeps the device kept; with none kept, the list's first
        /// entry ("---") is taken.</summary>
        [Fact]
        public void Td400KeepsItsBluetoothDeviceTheListLacks()
        {
            const string kept = "BluetoothLE#BluetoothLE00:1a:7d:da:71:13-e8:eb:11:0a:3c:52";
            PCIPort.Instance.SwapPortAccess(new BluetoothPort());
            try
            {
                foreach (var stored in new[] { kept, "" })
                    WindowThread.Run(() => ShowCockpit(TypeId.TD400, device => device.Handle.Communication.BluetoothLeDeviceId = stored, (device, control) =>
                    {
                        var pcInterface = Descendants(control).OfType<ImageComboBoxEdit>().Single(x => x.Name == "imageComboBoxEditPcInterface");
                        pcInterface.EditValue = pcInterface.Properties.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(x => x.Value).OfType<PcInterface>().Single(x => x.InterfaceKind == InterfaceKind.Bluetooth);
                        Descendants(control).OfType<SimpleButton>().Single(x => x.Name == "simpleButtonRefresh").PerformClick();

                        Assert.Equal(stored == "" ? "---" : kept, device.Handle.Communication.BluetoothLeDeviceId);
                    }));
            }
            finally
            {
                PCIPort.Instance.SwapPortAccess(new PortAccessWmi());
            }
        }

        /// <summary>An ATC5300's PC interface picked in its cockpit: a serial port the list offers under its bare name. The cockpit shown
        /// again for the device selects that port's entry.</summary>
        [Fact]
        public void Atc5300KeepsTheSerialPortPicked()
        {
            PCIPort.Instance.SwapPortAccess(new BarePortNames());
            try
            {
                WindowThread.Run(() => ShowCockpit(TypeId.ATC5300, (device, control) =>
                {
                    var pcInterface = Descendants(control).OfType<ImageComboBoxEdit>().Single(x => x.Name == "imageComboBoxEditPcInterface");
                    var port = pcInterface.Properties.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(x => x.Value).OfType<PcInterface>().First(x => x.InterfaceKind == InterfaceKind.Serial);
                    pcInterface.EditValue = port;
                    Assert.Equal(port.Value, device.Handle.Communication.PCInterface);
                    var page = (CockpitControl)control.Parent;
                    page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Communication"]);

                    pcInterface = Descendants(page.GetChild<CommunicationDisplayControl>()).OfType<ImageComboBoxEdit>().Single(x => x.Name == "imageComboBoxEditPcInterface");
                    Assert.Equal(port.Name, ((PcInterface)pcInterface.EditValue).Name);
                }));
            }
            finally
            {
                PCIPort.Instance.SwapPortAccess(new PortAccessWmi());
            }
        }

        /// <summary>A PAC3100's PC interface picked in its cockpit (the undefined serial one "---" for Ethernet) is an edit of the project, which
        /// undo takes back: the device and the cockpit's list have Ethernet again.</summary>
        [Fact]
        public void PcInterfacePickedIsUndone()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.PAC3100, (device, control) =>
            {
                ChooseEthernet(control);
                CommandProcessor.Instance.Do(new CommandClearUndo());
                var pcInterface = Descendants(control).OfType<ImageComboBoxEdit>().Single(x => x.Name == "imageComboBoxEditPcInterface");
                pcInterface.EditValue = pcInterface.Properties.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(x => x.Value).OfType<PcInterface>().Single(x => x.InterfaceKind == InterfaceKind.SerialUndefined);
                Assert.Equal("---", device.Handle.Communication.PCInterface);

                CommandProcessor.Instance.Do(new CommandUndo());
                Application.DoEvents();
                Assert.Equal("Ethernet", device.Handle.Communication.PCInterface);
                Assert.Equal(InterfaceKind.Ethernet, ((PcInterface)pcInterface.EditValue).InterfaceKind);
            }));
        }

        /// <summary>An ATC5300 whose project keeps a serial port this machine lacks (Mono's name of it): its cockpit shows the undefined interface "---", as
        /// for a kept COM port the list lacks, instead of throwing at every showing.</summary>
        [Fact]
        public void Atc5300KeepingAPortTheMachineLacksShowsNoInterface()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.ATC5300, device => device.Handle.Communication.PCInterface = "/dev/ttyS99", (device, control) =>
            {
                var pcInterface = Descendants(control).OfType<ImageComboBoxEdit>().Single(x => x.Name == "imageComboBoxEditPcInterface");
                Assert.Equal("---", ((PcInterface)pcInterface.EditValue).Name);
            }));
        }

        /// <summary>A 3WL10 with its Modbus TCP module, on Ethernet at the stand-in: the cockpit's download (static IP address chosen) writes the module's address and
        /// sets the static-IP bit (bit 0) of its flags (set registers 2207-2208), the SNTP bit (8) the device has kept.</summary>
        [Fact]
        public void Breaker3WL10DownloadSetsStaticIpFlag()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\ninput 2206 256\ninput 2207 0\n" + string.Concat(new[] { 2200, 2201, 2202, 2203, 2204, 2205, 2206, 2207, 2300, 2301 }.Select(r => $"holding {r} {(r == 2206 ? 256 : 0)}\n"))));
                standIn.Start();
                // the breaker is written by a serial master over Modbus TCP, with the serial timeout
                int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
                KernelSettings.Default.TimeoutForModbusRtu = 10000;
                try
                {
                    WindowThread.Run(() => ShowCockpit(TypeId.Sentron3WL10, device =>
                    {
                        Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("MLFB"), "3WL1010-2AE3")).IsSuccess());
                    }, (device, control) =>
                    {
                        ChooseEthernet(control);
                        // its Modbus TCP module only (no RS485 module), on Modbus TCP at the stand-in
                        device.Handle.Communication.Slot2 = 0;
                        device.Handle.Communication.DeviceInterface = DeviceInterfaceEnum.Tcp;
                        device.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                        device.Handle.Communication.Tcp.Port = (ushort)standIn.Port;
                        var grid = (PropertyGridProperties)((DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control)).GetSource();
                        grid.First(x => x.Name == "__ETU_COM_MODBUS_TCP_FLAGS/ETU_COM_MODBUS_TCP_FLAGS_BITFIELD_ETU_COM_MODBUS_TCP_FLAGS_USE_STATIC_IP").SetValue(grid, "1");
                        grid.First(x => x.Name == "__SlotModbus_IPAddress").SetValue(grid, "127.0.0.1");
                        DeviceAction action = RunWithGrid(device, "ChangeConnection", grid, x => x.ValidateDevice = false);
                        Assert.False(action.Status.IsProblematic, action.Status.ToString());

                        Assert.Equal(new ushort[] { 0x7F00, 0x0001, 0x0101, 0 }, new ushort[] { 2200, 2201, 2206, 2207 }.Select(r => standIn.HoldingRegisters[r]).ToArray());
                    }));
                }
                finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }
            }
        }

        /// <summary>A 3WL10 with its RS485 module below a universal Modbus gateway at the stand-in: the cockpit's download (Accept) writes the module's address,
        /// baud rate (code 2, 38400 Bit/s) and format (code 0, 8E1) at set registers 2209-2211, 4000 up through the gateway (login and logout at COMMAND, 2301).</summary>
        [Fact]
        public void Breaker3WL10BelowGatewayDownloadWritesItsRs485Settings()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\n" + string.Concat(new[] { 2300, 2301, 6208, 6209, 6210 }.Select(r => $"holding {r} 0\n"))));
                standIn.Start();
                int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
                KernelSettings.Default.TimeoutForModbusRtu = 10000;
                try
                {
                    WindowThread.Run(() => ShowCockpit(TypeId.Sentron3WL10, device =>
                    {
                        Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("MLFB"), "3WL1010-2AE3")).IsSuccess());
                        device.Handle.Communication.Slot2 = 1;
                        var command = new CommandNewProjectItem(device.Handle.Index.Project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, device.Handle.Index.Project.MasterData.Handle, "", false);
                        CommandProcessor.Instance.Do(command);
                        Device gateway = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                        Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandSetGatewayDevice(gateway.Handle, device.Handle, false, false)));
                        gateway.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                        gateway.Handle.Communication.Tcp.GatewayPort = (ushort)standIn.Port;
                    }, (device, control) =>
                    {
                        var grid = (PropertyGridProperties)((DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control)).GetSource();
                        grid.First(x => x.Name == "__SlotRS485_SlaveAddress").SetValue(grid, "7");
                        grid.First(x => x.Name == "__SlotRS485_BaudRate").SetValue(grid, BaudRate.BaudRate38400);
                        DeviceAction action = RunWithGrid(device, "ChangeConnection", grid, x => x.ValidateDevice = false);
                        Assert.False(action.Status.IsProblematic, action.Status.ToString());
                        Assert.Equal(new ushort[] { 7, 2, 0 }, new ushort[] { 6208, 6209, 6210 }.Select(r => standIn.HoldingRegisters[r]).ToArray());
                    }));
                }
                finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }
            }
        }

        /// <summary>A 3WA on Ethernet takes the address typed in its cockpit; the cockpit's upload reads its active communication role from the stand-in there.</summary>
        [Fact]
        public void Breaker3WAGetsAddressAndUploadReachesStandIn()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\nholding 42000 1\n"));
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.Sentron3WA, null, (device, control) =>
                {
                    SetAddress(control, device, standIn.Port);
                    Upload(device, control);

                    Assert.Equal(1, device.ParameterSetProperties.Get<IProperty>("ActiveCommunicationRole").Value.ToInt());
                }));
            }
        }

        /// <summary>A UDC takes the address and HTTP port typed in its cockpit; the cockpit's upload reads its interfaces' parameters from the UDC stand-in there.</summary>
        [Fact]
        public void UdcGetsAddressAndUploadReachesStandIn()
        {
            var data = JObject.Parse(@"{ 'items': [ { 'id': '5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71', 'type_name': 'powercenter3000', 'name': 'UDC' } ], 'parameters': { '5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71': [] } }");
            var values = new[] { "10.0.0.5", "502", "8080", "255.255.255.0", "10.0.0.1", "00:1B:1B:00:00:01", "10.0.0.2", "192.168.0.5", "502", "80", "255.255.255.0", "192.168.0.1", "00:1B:1B:00:00:02", "192.168.0.2" };
            for (int i = 0; i < values.Length; i++)
                ((JArray)data["parameters"]["5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71"]).Add(new JObject { ["id"] = (101 + i).ToString(), ["internal_name"] = "P" + (101 + i), ["value"] = values[i] });
            var port = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            port.Start();
            using (var standIn = new UdcDevice(data, ((IPEndPoint)port.LocalEndpoint).Port))
            {
                port.Stop();
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.UDC, null, (device, control) =>
                {
                    var httpPort = Descendants(control).OfType<SpinEdit>().Single(x => x.Name == "spinEditDeviceParameterHttpPort");
                    Assert.True(httpPort.Visible);
                    SetAddress(control, device, null);
                    httpPort.Text = standIn.BaseAddress.Port.ToString();
                    PressEnter(httpPort);
                    Assert.Equal(standIn.BaseAddress.Port, device.Handle.Communication.Tcp.HttpPort);
                    Upload(device, control);

                    Assert.Equal("10.0.0.5", device.ParameterSetProperties.Get<IProperty>("ExternalIpAddress").Value.ToString());
                    Assert.Equal(8080, device.ParameterSetProperties.Get<IProperty>("ExternalHttpPort").Value.ToInt());
                }));
            }
        }

        /// <summary>A PAC3100 added below a UDC whose address is typed in its cockpit is reached through the UDC: at its address and Modbus gateway port.</summary>
        [Fact]
        public void Pac3100BelowUdcIsReachedThroughIt()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.UDC, null, (udc, control) =>
            {
                SetAddress(control, udc, null);
                Project project = udc.Handle.Index.Project;
                var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC3100, InsertPosition.AsChild, project.MasterData.Handle, "", false);
                Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(command, udc.Handle)));
                udc.Handle.Communication.Tcp.GatewayPort = 1503;

                RSxxxInterface serial = ((ICreatorCommand)command).Handles.First().GetBody<Device>().GetRSxxxInterface();
                Assert.Equal(IPAddress.Loopback, serial.GatewayInterface.HostAddress.IpAddress);
                Assert.Equal(1503, serial.GatewayPort);
            }));
        }

        /// <summary>A PAC3100 below a UDC, whose other PAC3100 holds external identifier 1: typing that identifier in its cockpit and taking it
        /// with Enter warns and keeps its own identifier.</summary>
        [Fact]
        public void DeviceBelowUdcKeepsItsExternalIdentifierWhenTakenOneIsEntered()
        {
            var feedback = new TestFeedback();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            Device other = null;
            try
            {
                WindowThread.Run(() => ShowCockpit(TypeId.PAC3100, device =>
                {
                    var command = new CommandNewProjectItem(device.Handle.Index.Project.ObjectHandler, TypeId.UDC, InsertPosition.AsChild, device.Handle.Index.Project.MasterData.Handle, "", false);
                    CommandProcessor.Instance.Do(command);
                    Device udc = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                    other = AddBelow(udc, TypeId.PAC3100);
                    Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandSetGatewayDevice(udc.Handle, device.Handle, false, false)));
                }, (device, control) =>
                {
                    int own = device.Handle.Communication.ExternalIdentifier;
                    Assert.NotEqual(own, other.Handle.Communication.ExternalIdentifier);
                    var identifier = Descendants(control).OfType<SpinEdit>().Single(x => x.Name == "spinEditDeviceParameterExternalIdentifier");
                    identifier.EditValue = other.Handle.Communication.ExternalIdentifier;
                    PressEnter(identifier);
                    Assert.Equal(own, device.Handle.Communication.ExternalIdentifier);
                    Assert.NotEmpty(feedback.Messages);
                }));
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }

        /// <summary>A 3VA with a legacy ETU (type 3) on an undefined serial interface is offered no COM100 as its gateway, as the new-gateway list
        /// for it leaves out COM100 and COM800.</summary>
        [Fact]
        public void Legacy3VAIsNotOfferedCom100AsGateway()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.Sentron3VA, device => device.Handle.Communication.EtuType = 3, (device, control) =>
            {
                var command = new CommandNewProjectItem(device.Handle.Index.Project.ObjectHandler, TypeId.COM100, InsertPosition.AsChild, device.Handle.Index.Project.MasterData.Handle, "", false);
                CommandProcessor.Instance.Do(command);
                Assert.False(CommunicationDisplayFactory.IsGatewayEnabled(InterfaceKind.SerialUndefined, ((ICreatorCommand)command).Handles.First(), device.Handle));
            }));
        }

        /// <summary>A PAC4200 added below a UDC is put on its LAN module, in its first free slot.</summary>
        [Fact]
        public void Pac4200BelowUdcTakesLanModule()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.UDC, null, (udc, control) =>
            {
                Device device = AddBelow(udc, TypeId.PAC4200);

                Assert.Equal(5, device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule").Value.ToInt());
            }));
        }

        /// <summary>A third-party device whose address is typed in its cockpit answers the Ping command there.</summary>
        [Fact]
        public void ThirdPartyDeviceIsPingedAtItsAddress()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.ThirdPartyDevice, null, (device, control) =>
            {
                SetAddress(control, device, null);
                DeviceAction action = null;
                device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["Ping"], x =>
                {
                    x.DisableProgressBar = true;
                    x.IsQuiet = true;
                    action = x;
                });

                Assert.False(action.Status.IsProblematic, action.Status.ToString());
            }));
        }

        /// <summary>A PAC3100 below a universal Modbus gateway at the stand-in: the cockpit's Ping (its set's command, as the view runs it) succeeds while the
        /// stand-in answers as a PAC3100 and fails once it is stopped.</summary>
        [Fact]
        public void Pac3100BelowGatewayPingsOnlyWhileItAnswers()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\ndevid SIEMENS\ndevid PAC3100\nholding 65298 0\nholding 65299 0\n"));
                // its I&M 0 (27 registers at set register 64522): Siemens (42), firmware V3.1
                for (ushort register = 64521; register < 64548; register++) standIn.HoldingRegisters[register] = 0;
                standIn.HoldingRegisters[64521] = 42;
                standIn.HoldingRegisters[64541] = 'V' << 8 | 3;
                standIn.HoldingRegisters[64542] = 1 << 8;
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.PAC3100, device => SetGateway(device, standIn.Port), (device, control) =>
                {
                    Assert.True(Ping(device));
                    standIn.Dispose();
                    Assert.False(Ping(device));
                }));
            }
        }

        /// <summary>A 3WL10 with its RS485 module below a universal Modbus gateway whose stand-in answers only unit 12: Ping fails at the RS485 address a new
        /// breaker has, and reaches it once 12 is typed in the device grid's RS485 address row.</summary>
        [Fact]
        public void Breaker3WL10BelowGatewayIsReachedAtItsRs485Address()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit 12\n"));
                standIn.Start();
                int rtuTimeout = KernelSettings.Default.TimeoutForModbusRtu;
                KernelSettings.Default.TimeoutForModbusRtu = 10000;
                try
                {
                    WindowThread.Run(() => ShowCockpit(TypeId.Sentron3WL10, device =>
                    {
                        Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("MLFB"), "3WL1010-2AE3")).IsSuccess());
                        device.Handle.Communication.Slot2 = 1;
                        SetGateway(device, standIn.Port);
                    }, (device, control) =>
                    {
                        Assert.False(Ping(device));
                        Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                        TypeInRow(DeviceGrid(control), "__SlotRS485_SlaveAddress", "12");
                        Assert.True(Ping(device));
                    }));
                }
                finally { KernelSettings.Default.TimeoutForModbusRtu = rtuTimeout; }
            }
        }

        /// <summary>The device put below a new universal Modbus gateway at 127.0.0.1 and the given gateway port.</summary>
        private static void SetGateway(Device device, int port)
        {
            var command = new CommandNewProjectItem(device.Handle.Index.Project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, device.Handle.Index.Project.MasterData.Handle, "", false);
            CommandProcessor.Instance.Do(command);
            Device gateway = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
            Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandSetGatewayDevice(gateway.Handle, device.Handle, false, false)));
            gateway.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            gateway.Handle.Communication.Tcp.GatewayPort = (ushort)port;
        }

        /// <summary>The Ping command of the device's set, run as the cockpit's Ping button runs it; whether it succeeded.</summary>
        internal static bool Ping(Device device)
        {
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands["Ping"], x =>
            {
                x.CheckConfiguration = false;
                x.DisableProgressBar = true;
                x.DisableCommunicationError = true;
                x.IsQuiet = true;
                x.ValidateDevice = false;
            });
            return device.CmdDeviceActionSucceed;
        }

        /// <summary>A new device of the type added below the gateway as the project tree's add-below does.</summary>
        private static Device AddBelow(Device gateway, TypeId typeId)
        {
            Project project = gateway.Handle.Index.Project;
            var command = new CommandNewProjectItem(project.ObjectHandler, typeId, InsertPosition.AsChild, project.MasterData.Handle, "", false);
            Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandAddDeviceAndSetGateway(command, gateway.Handle)));
            return ((ICreatorCommand)command).Handles.First().GetBody<Device>();
        }

        /// <summary>A PAC2200's cockpit upload reads its Ethernet settings (IP address 192.168.1.60) from the stand-in at the address typed there.</summary>
        [Fact]
        public void Pac2200UploadReachesStandIn()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\nholding 65298 0\nholding 65299 0\n"));
                for (ushort register = 63000; register < 63020; register++) standIn.HoldingRegisters[register] = 0;
                standIn.HoldingRegisters[63008] = 0xC0A8;
                standIn.HoldingRegisters[63009] = 0x013C;
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.PAC2200, null, (device, control) =>
                {
                    SetAddress(control, device, standIn.Port);
                    Upload(device, control);

                    Assert.Equal("192.168.1.60", device.ParameterSetProperties.Get<IProperty>("IPAddress").Value.ToString());
                }));
            }
        }

        /// <summary>A COM800 takes the address typed in its cockpit; the cockpit's upload reads its Ethernet settings (IP address 192.168.1.60) from the stand-in there.</summary>
        [Fact]
        public void Com800GetsAddressAndUploadReachesStandIn()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\nholding 63000 0\nholding 63001 0\nholding 63002 0\nholding 63004 65535\nholding 63005 65280\nholding 63006 0\nholding 63007 0\nholding 63008 49320\nholding 63009 316\nholding 63010 0\nholding 63011 0\n"));
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.COM800, null, (device, control) =>
                {
                    SetAddress(control, device, standIn.Port);
                    Upload(device, control);

                    Assert.Equal("192.168.1.60", device.ParameterSetProperties.Get<IProperty>("IPAddress").Value.ToString());
                }));
            }
        }

        /// <summary>A PAC4200 on the stand-in: the cockpit's edit switch makes its device grid editable; 300.1.1.1 typed in the IP address row is refused
        /// with an error on the row, 127.0.0.1 and the subnet mask 255.0.0.0 are taken; the change-connection action of Accept writes them to the
        /// stand-in (set registers 63009-63010 and 63005-63006), and an upload reads them back.</summary>
        [Fact]
        public void Pac4200TakesAddressAndMaskEditedInGrid()
        {
            using (var standIn = StartPac("PAC4200", "7KM4212-0BA00-3AA0"))
                WindowThread.Run(() => ShowCockpit(TypeId.PAC4200, (device, control) => AcceptAddressAndMaskEditedInGrid(device, control, standIn)));
        }

        /// <summary>The same for a PAC3200, whose change-connection action writes the settings through the PACs' common helper.</summary>
        [Fact]
        public void Pac3200TakesAddressAndMaskEditedInGrid()
        {
            using (var standIn = StartPac("PAC3200", "7KM2112-0BA00-3AA0"))
                WindowThread.Run(() => ShowCockpit(TypeId.PAC3200, (device, control) => AcceptAddressAndMaskEditedInGrid(device, control, standIn)));
        }

        /// <summary>The same for a CDC (POWERCENTER 1000): its change-connection action sends the Ethernet items the grid shows.</summary>
        [Fact]
        public void CdcTakesAddressAndMaskEditedInGrid()
        {
            using (var standIn = StartPac("7KN Powercenter 1000", "7KN1110-0MC00-0AA0"))
                WindowThread.Run(() => ShowCockpit(TypeId.CDC, (device, control) => AcceptAddressAndMaskEditedInGrid(device, control, standIn)));
        }

        /// <summary>A PAC4200 (MAC address 08:00:06:01:02:03 at set register 63001) with DHCP switched on in its Communication grid: Accept's
        /// action writes DHCP 1 (set register 63019) and finds the device by the IP-less query (the stand-in's ipless line), taking the address
        /// it answers with (127.0.0.1, not the 192.168.1.50 uploaded); switched off with 127.0.0.1 typed, both are written and an upload reads
        /// them back. An IP-less answer with another order number (a PAC3200's) fails the action: the device has changed. A PAC3220 (its own
        /// action: write protection read at set register 65303, the activation command sent) and a CDC (its own action, identified as
        /// 7KN Powercenter 1000, answering with its order number 7KN1110-0MC00) run the same.</summary>
        [Fact]
        public void Pac4200DhcpSwitchedOnIsFoundByTheIpLessQuery()
        {
            var feedback = new TestFeedback();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", feedback);
            try
            {
                foreach (string[] run in new[] { new[] { "PAC4200", "7KM4212-0BA00-3AA0", "7KM4212-0BA00-3AA0" }, new[] { "PAC4200", "7KM4212-0BA00-3AA0", "7KM2112-0BA00-3AA0" }, new[] { "PAC3220", "7KM3220-0BA01-1DA0", "7KM3220-0BA01-1DA0" }, new[] { "POC1000", "7KN1110-0MC00-0AA0", "7KN1110-0MC00-0AA0" } })
                    using (var standIn = StartPac(run[0] == "POC1000" ? "7KN Powercenter 1000" : run[0], run[1], "holding 65302 0\nholding 65303 0\nipless 08:00:06:01:02:03 127.0.0.1 " + run[2]))
                        WindowThread.Run(() => ShowCockpit(TypeId.FromString(run[0]), (device, control) =>
                        {
                            standIn.HoldingRegisters[63000] = 0x0800;
                            standIn.HoldingRegisters[63001] = 0x0601;
                            standIn.HoldingRegisters[63002] = 0x0203;
                            SetAddress(control, device, standIn.Port);
                            Upload(device, control);
                            var view = DeviceGrid(control);
                            var grid = (PropertyGridProperties)view.GetSource();
                            // editing switched on, DHCP picked in its row's list (Off, On)
                            Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                            Action<int> dhcp = index =>
                            {
                                view.FocusedRow = view.GetRowByFieldName("__DHCP");
                                view.ShowEditor();
                                ((ImageComboBoxEdit)view.ActiveEditor).SelectedIndex = index;
                            };
                            Func<DeviceAction> accept = () => RunWithGrid(device, "ChangeConnection", grid);
                            dhcp(1);
                            DeviceAction on = accept();
                            if (run[2] != run[1])
                            {
                                Assert.IsType<Siemens.Automation.PMC.Business.Devices.DeviceActionError.DeviceChangedError>(on.Status.Error);
                                return;
                            }
                            Assert.False(on.Status.IsProblematic, on.Status.ToString() + string.Join("|", feedback.Messages));
                            Assert.Equal(1, standIn.HoldingRegisters[63019]);
                            Assert.Equal("127.0.0.1", grid.First(x => x.Name == "__IPAddress").Value.ToString());

                            dhcp(0);
                            TypeInRow(view, "__IPAddress", "127.0.0.1");
                            DeviceAction off = accept();
                            Assert.False(off.Status.IsProblematic, off.Status.ToString());
                            device.ParameterSetProperties.Get<IProperty>("IPAddress").Value = null;
                            Upload(device, control);
                            Assert.Equal(0, device.ParameterSetProperties.Get<IProperty>("DHCP").Value.ToInt());
                            Assert.Equal("127.0.0.1", device.ParameterSetProperties.Get<IProperty>("IPAddress").Value.ToString());
                        }));
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }

        /// <summary>A PAC4200 (firmware 3.1) with its RS485 module in slot 1 at the stand-in: in the device grid (switched to edit) the module's
        /// protocol and baud rate are picked from their lists, its address and the IP address typed; Accept's action writes the IP address and the
        /// module's block from set register 63201 (protocol, address, baud-rate code, format code), and an upload reads them back.</summary>
        [Theory]
        [InlineData("Modbus gateway", 3, "38400 Bit/s", 3)]
        public void Pac4200AcceptWritesItsRs485Module(string protocol, int protocolCode, string baudRate, int baudRateCode)
        {
            using (var standIn = StartPac("PAC4200", "7KM4212-0BA00-3AA0"))
            {
                // the module's I&M 0 (set register 64550) and its settings: the other protocol, address 5, 19200 Bit/s, 8E1
                byte[] order = System.Text.Encoding.ASCII.GetBytes("7KM9300-0AM00-0AA0".PadRight(20));
                for (int i = 0; i < 27; i++) standIn.HoldingRegisters[(ushort)(64549 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
                ushort[] module = { 0, (ushort)(3 - protocolCode), 0, 5, 0, 2, 0, 1, 0, 0 };
                for (int i = 0; i < module.Length; i++) standIn.HoldingRegisters[(ushort)(63200 + i)] = module[i];
                // the block is sent without awaiting an answer: the module takes its new settings
                standIn.Unanswered.Add(63200);
                WindowThread.Run(() => ShowCockpit(TypeId.PAC4200, device => device.Handle.Communication.Slot1 = 1, (device, control) =>
                {
                    SetAddress(control, device, standIn.Port);
                    // the view's Upload: the read, then the grid shown anew
                    Upload(device, control);
                    typeof(CommunicationDisplayControl).GetMethod("UpdateDeviceInterface", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
                    var grid = DeviceGrid(control);
                    Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                    foreach (var pick in new[] { Tuple.Create("__Slot1_PacRS485_Protocol", protocol), Tuple.Create("__Slot1_PacRS485_BaudRate", baudRate) })
                    {
                        grid.FocusedRow = grid.GetRowByFieldName(pick.Item1);
                        grid.ShowEditor();
                        var list = (ImageComboBoxEdit)grid.ActiveEditor;
                        list.SelectedIndex = list.Properties.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().ToList().FindIndex(x => x.Description == pick.Item2);
                    }
                    TypeInRow(grid, "__Slot1_PacRS485_Address", "17");
                    TypeInRow(grid, "__IPAddress", "127.0.0.1");
                    Assert.Equal(protocol, grid.GetCellDisplayText(grid.GetRowByFieldName("__Slot1_PacRS485_Protocol"), 0));
                    DeviceAction action = RunWithGrid(device, "ChangeConnection", (PropertyGridProperties)grid.GetSource(), x => x.DeviceValidationDifferenceIsAllowed = false);
                    Assert.False(action.Status.IsProblematic, action.Status.ToString());
                    Assert.Equal(new ushort[] { 0x7F00, 1, 0, (ushort)protocolCode, 0, 17, 0, (ushort)baudRateCode, 0, 1 },
                        new ushort[] { 63008, 63009, 63200, 63201, 63202, 63203, 63204, 63205, 63206, 63207 }.Select(r => standIn.HoldingRegisters[r]).ToArray());

                    foreach (string name in new[] { "IPAddress", "Slot1_PacRS485_Protocol", "Slot1_PacRS485_Address", "Slot1_PacRS485_BaudRate" })
                        device.ParameterSetProperties.Get<IProperty>(name).Value = null;
                    Upload(device, control);
                    Assert.Equal(new[] { "127.0.0.1", protocol, "17", baudRate }, new[] { "IPAddress", "Slot1_PacRS485_Protocol", "Slot1_PacRS485_Address", "Slot1_PacRS485_BaudRate" }
                        .Select(x => device.ParameterSetProperties.Get<IProperty>(x).Value.ToString()).ToArray());
                }));
            }
        }

        /// <summary>A PAC4200's device grid switched to edit: a three-part address ("192.168.0") typed in its subnet mask row and in its PROFINET
        /// module's IP address row does not match the rows' address mask and is refused (the editor stays open, nothing is taken); a full
        /// address is taken.</summary>
        [Fact]
        public void Pac4200RefusesAThreePartAddress()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.PAC4200, device =>
                Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule"), 4)).IsSuccess()),
                (device, control) =>
            {
                var grid = DeviceGrid(control);
                Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                // typed into the row editor's box, as the keys reach it
                Action<string> type = text =>
                {
                    grid.ActiveEditor.Controls.OfType<TextBox>().Single().Text = text;
                    PressKey(grid.ActiveEditor, Keys.Enter);
                };
                foreach (string row in new[] { "SubnetMask", "Slot1_PROFINET_IPAddress" })
                {
                    object before = device.ParameterSetProperties.Get<IProperty>(row).Value;
                    grid.FocusedRow = grid.GetRowByFieldName("__" + row);
                    grid.ShowEditor();
                    type("192.168.0");
                    Assert.NotNull(grid.ActiveEditor);
                    Assert.Equal(before, device.ParameterSetProperties.Get<IProperty>(row).Value);
                    type("255.255.0.0");
                    Assert.Null(grid.ActiveEditor);
                    Assert.Equal("255.255.0.0", device.ParameterSetProperties.Get<IProperty>(row).Value.ToString());
                }
            }));
        }

        /// <summary>A PAC4200's and a PAC3220's Ethernet protocol and subnet firewall rows read their set lists' texts; switched to edit, the protocol
        /// picked from its list is kept.</summary>
        [Fact]
        public void PacProtocolAndSubnetFirewallRowsReadTheirTexts()
        {
            foreach (TypeId typeId in new[] { TypeId.PAC4200, TypeId.PAC3220 })
                WindowThread.Run(() => ShowCockpit(typeId, (device, control) =>
                {
                    var grid = DeviceGrid(control);
                    Assert.Equal(new[] { "Modbus TCP", "Off" }, new[] { "__Protocol", "__SubnetFirewallProtection" }.Select(x => grid.GetCellDisplayText(grid.GetRowByFieldName(x), 0)).ToArray());
                    Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                    grid.FocusedRow = grid.GetRowByFieldName("__Protocol");
                    grid.ShowEditor();
                    ((ImageComboBoxEdit)grid.ActiveEditor).SelectedIndex = 0;
                    grid.PostEditor();
                    Assert.Equal("Modbus TCP", grid.GetCellDisplayText(grid.GetRowByFieldName("__Protocol"), 0));
                    Assert.Equal(0, device.ParameterSetProperties.Get<IProperty>("Protocol").Value.ToInt());
                }));
        }

        /// <summary>Runs the view's command (ChangeConnection for Accept) with the grid's values, quietly; <paramref name="setUp"/> sets what a test changes besides.</summary>
        private static DeviceAction RunWithGrid(Device device, string commandName, PropertyGridProperties grid, Action<DeviceAction> setUp = null)
        {
            DeviceAction action = null;
            device.CmdDeviceAction((Command)device.GetParameterSet().DictionaryCommands[commandName], x =>
            {
                ((IConnectionProperties)x).ConnectionProperties = () => grid;
                x.DisableProgressBar = true;
                x.IsQuiet = true;
                x.DisableConfirmation = true;
                setUp?.Invoke(x);
                action = x;
            });
            return action;
        }

        private static void AcceptAddressAndMaskEditedInGrid(Device device, CommunicationDisplayControl control, ModbusDevice standIn)
        {
            SetAddress(control, device, standIn.Port);
            Upload(device, control);
            var grid = DeviceGrid(control);
            ToolStripItem accept = Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.Cast<ToolStripItem>()).Single(x => x.Text == "Accept");
            Assert.False(accept.Enabled || grid.OptionsBehavior.Editable);
            accept.Owner.Items.OfType<ToolStripButton>().Single(x => x.Alignment == ToolStripItemAlignment.Right && x.Text == "Off").PerformClick();
            Assert.True(accept.Enabled && grid.OptionsBehavior.Editable);

            TypeInRow(grid, "__IPAddress", "300.1.1.1");
            Assert.NotNull(grid.ActiveEditor);
            Assert.Equal("Invalid value", grid.GetRowError(grid.FocusedRow.Properties));
            PressKey(grid.ActiveEditor, Keys.Escape);
            TypeInRow(grid, "__IPAddress", "127.0.0.1");
            TypeInRow(grid, "__SubnetMask", "255.0.0.0");
            Assert.Null(grid.ActiveEditor);
            // Accept's action, quietly
            DeviceAction action = RunWithGrid(device, "ChangeConnection", (PropertyGridProperties)grid.GetSource(), x => x.DeviceValidationDifferenceIsAllowed = false);
            Assert.False(action.Status.IsProblematic, action.Status.ToString());
            Assert.Equal(new ushort[] { 0x7F00, 1, 0xFF00, 0 }, new ushort[] { 63008, 63009, 63004, 63005 }.Select(r => standIn.HoldingRegisters[r]).ToArray());

            device.ParameterSetProperties.Get<IProperty>("IPAddress").Value = null;
            Upload(device, control);
            Assert.Equal("127.0.0.1", device.ParameterSetProperties.Get<IProperty>("IPAddress").Value.ToString());
            Assert.Equal("255.0.0.0", device.ParameterSetProperties.Get<IProperty>("SubnetMask").Value.ToString());
        }

        /// <summary>An ATC6300's data format, stop bits and protocol rows show their list texts; switched to edit, each row's list editor takes another
        /// value, as its baud-rate row does, and the device's parameter holds it.</summary>
        [Fact]
        public void Atc6300RowsShowTextsAndTakeValuesFromTheirLists()
        {
            WindowThread.Run(() => ShowCockpit(TypeId.ATC6300, (device, control) =>
            {
                var grid = DeviceGrid(control);
                var rows = new[] { "__COM1_DataFormat", "__COM1_StopBits", "__COM1_Protocol", "__COM1_BaudRate" };
                Assert.Equal(new[] { "8 data bits, no parity", "1 stop bit", "Modbus RTU", "19200 Bit/s" }, rows.Select(x => grid.GetCellDisplayText(grid.GetRowByFieldName(x), 0)).ToArray());
                Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                foreach (var choice in new[] { Tuple.Create(rows[0], 2), Tuple.Create(rows[1], 1), Tuple.Create(rows[2], 1), Tuple.Create(rows[3], 3) })
                {
                    grid.FocusedRow = grid.GetRowByFieldName(choice.Item1);
                    grid.ShowEditor();
                    ((ImageComboBoxEdit)grid.ActiveEditor).SelectedIndex = choice.Item2;
                }

                Assert.Equal(new[] { "8 data bits, even parity", "2 stop bits", "Modbus ASCII", "9600 Bit/s" }, rows.Select(x => grid.GetCellDisplayText(grid.GetRowByFieldName(x), 0)).ToArray());
                Assert.Equal(new[] { 2, 1, 1 }, new[] { "COM1_DataFormat", "COM1_StopBits", "COM1_Protocol" }.Select(x => device.ParameterSetProperties.Get<IProperty>(x).Value.ToInt()).ToArray());
            }));
        }

        /// <summary>With a Modbus gateway in the project, a PAC3100 on PC interface Ethernet picks it in its Gateway field's popup (the gateway
        /// list's node confirmed with Enter) and is below it, as Gateway topology shows it.</summary>
        [Fact]
        public void Pac3100PicksGatewayInItsGatewayField()
        {
            Device gateway = null;
            WindowThread.Run(() => ShowCockpit(TypeId.PAC3100, device =>
            {
                Project project = device.Handle.Index.Project;
                var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "", false);
                CommandProcessor.Instance.Do(command);
                gateway = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
            }, (device, control) =>
            {
                ChooseEthernet(control);
                var gatewayArea = (Control)typeof(CommunicationDisplayControl).GetField("gatewayParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Assert.True(gatewayArea.Visible);
                var field = Descendants(gatewayArea).OfType<PopupContainerEdit>().Single(x => x.Name == "popupContainerEditGateway");
                field.PerformClick(field.Properties.Buttons[0]);
                Assert.True(field.IsPopupOpen);
                var list = Descendants(field.Properties.PopupControl).OfType<DevExpress.XtraTreeList.TreeList>().Single(x => x.Name == "treeListPopupGateway");
                list.FocusedNode = list.FindNodeByFieldValue("Name", gateway.Handle.Name);
                PressEnter(list);

                Assert.False(field.IsPopupOpen);
                Assert.Equal(gateway.Handle, device.Handle.GetGatewayParent());
            }));
        }

        /// <summary>The stand-in as a PAC of the type: identification, I&amp;M 0 with the order number (set register 64522), password and Ethernet
        /// registers (IP address 192.168.1.50, subnet mask 255.255.255.0, port 502).</summary>
        private static ModbusDevice StartPac(string type, string orderId, string map = "")
        {
            var standIn = new ModbusDevice(0);
            standIn.Load(new StringReader("unit any\ndevid SIEMENS\ndevid " + type + "\n" + map));
            var im0 = new ushort[27];
            im0[0] = 42;
            byte[] order = System.Text.Encoding.ASCII.GetBytes(orderId.PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) standIn.HoldingRegisters[(ushort)(64521 + i)] = im0[i];
            for (ushort register = 65297; register < 65302; register++) standIn.HoldingRegisters[register] = 0;
            for (ushort register = 62999; register < 63021; register++) standIn.HoldingRegisters[register] = 0;
            standIn.HoldingRegisters[63004] = 0xFFFF;
            standIn.HoldingRegisters[63005] = 0xFF00;
            standIn.HoldingRegisters[63008] = 0xC0A8;
            standIn.HoldingRegisters[63009] = 0x0132;
            standIn.HoldingRegisters[63013] = 502;
            standIn.Start();
            return standIn;
        }

        private static DevExpress.XtraVerticalGrid.PropertyGridControl DeviceGrid(CommunicationDisplayControl control)
        {
            return (DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
        }

        /// <summary>The row's editor opened, the text typed into it and Enter pressed.</summary>
        private static void TypeInRow(DevExpress.XtraVerticalGrid.PropertyGridControl grid, string field, string text)
        {
            grid.FocusedRow = grid.GetRowByFieldName(field);
            grid.ShowEditor();
            grid.ActiveEditor.Text = text;
            PressKey(grid.ActiveEditor, Keys.Enter);
        }

        private static void PressKey(Control edit, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edit, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>The PC interface chosen in the cockpit's list: Ethernet.</summary>
        internal static void ChooseEthernet(Control control)
        {
            var pcInterface = Descendants(control).OfType<ImageComboBoxEdit>().Single(x => x.Name == "imageComboBoxEditPcInterface");
            pcInterface.EditValue = pcInterface.Properties.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(x => x.Value).OfType<PcInterface>().Single(x => x.InterfaceKind == InterfaceKind.Ethernet);
        }

        /// <summary>127.0.0.1 typed in the host address field (and the port, when given), each taken with Enter.</summary>
        internal static void SetAddress(Control control, Device device, int? port)
        {
            var hostAddress = Descendants(control).OfType<TextEdit>().Single(x => x.Name == "textEditDeviceParameterHostAddress");
            Assert.True(hostAddress.Visible);
            hostAddress.Text = "127.0.0.1";
            PressEnter(hostAddress);
            Assert.Equal(IPAddress.Loopback, device.Handle.Communication.Tcp.HostAddress.IpAddress);
            if (port != null)
            {
                var portEdit = Descendants(control).OfType<SpinEdit>().Single(x => x.Name == "spinEditDeviceParameterPort");
                portEdit.Text = port.ToString();
                PressEnter(portEdit);
                Assert.Equal((ushort)port, device.Handle.Communication.Tcp.Port);
            }
        }

        /// <summary>The read the cockpit's upload button runs, with the cockpit's parameters, quietly (no confirmation box or progress window).</summary>
        internal static void Upload(Device device, CommunicationDisplayControl control)
        {
            var grid = (PropertyGridProperties)((DevExpress.XtraVerticalGrid.PropertyGridControl)typeof(CommunicationDisplayControl).GetField("propertyGridControlDeviceParameter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control)).GetSource();
            Assert.NotEmpty(grid);
            DeviceAction action = RunWithGrid(device, "ReadConnectionSettings", grid, x =>
            {
                x.ValidateDevice = false;
                x.DisableCommunicationError = true;
            });
            Assert.False(action.Status.IsProblematic, action.Status.ToString());
        }

        private static void PressEnter(Control edit)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(edit, new object[] { new KeyPressEventArgs('\r') });
        }

        private static void ShowCockpit(TypeId typeId, Action<Device, CommunicationDisplayControl> check)
        {
            ShowCockpit(typeId, null, check);
        }

        internal static void ShowCockpit(TypeId typeId, Action<Device> prepare, Action<Device, CommunicationDisplayControl> check)
        {
            var processor = (ICommandProcessor)CommandProcessor.Instance;
            SynchronizationContext mainContext = processor.MainContext;
            processor.MainContext = new SynchronizationContext();
            var app = new TestApplication();
            var handler = app.ProjectHandler = new ProjectHandler(app);
            handler.CreateProject(app);
            try
            {
                var command = new CommandNewProjectItem(handler.Project.ObjectHandler, typeId, InsertPosition.AsChild, handler.Project.MasterData.Handle, "", false);
                CommandProcessor.Instance.Do(command);
                Device device = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                prepare?.Invoke(device);
                using (var form = new Form { Width = 800, Height = 600 })
                {
                    var page = new CockpitControl { Dock = DockStyle.Fill };
                    form.Controls.Add(page);
                    form.Show();
                    page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Communication"]);

                    check(device, page.GetChild<CommunicationDisplayControl>());
                    page.CloseProject();
                }
            }
            finally
            {
                handler.Dispose();
                processor.MainContext = mainContext;
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        /// <summary>Typed in the device grid (switched to edit), a 3WL10's RS485 address 300 and an ATC6300's COM2 address 999 are not taken (the rows'
        /// masks keep to the range 1 to 247 of their set items), the addresses stay; 12 is taken.</summary>
        [Fact]
        public void AddressOutsideItsRangeIsNotTaken()
        {
            foreach (var row in new[] { Tuple.Create(TypeId.Sentron3WL10, "SlotRS485_SlaveAddress", "300"), Tuple.Create(TypeId.ATC6300, "COM2_Address", "999") })
                WindowThread.Run(() => ShowCockpit(row.Item1, device =>
                {
                    // a 3WL10 with an ETU650 (Ethernet offered) and its RS485 module in slot 2
                    device.Handle.Communication.Slot2 = 1;
                    if (row.Item1 == TypeId.Sentron3WL10)
                        Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("MLFB"), "3WL1010-2AE3")).IsSuccess());
                }, (device, control) =>
                {
                    ChooseEthernet(control);
                    var grid = DeviceGrid(control);
                    Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                    // typed into the row editor's box, as the keys reach it
                    Action<string> type = text =>
                    {
                        grid.FocusedRow = grid.GetRowByFieldName("__" + row.Item2);
                        grid.ShowEditor();
                        grid.ActiveEditor.Controls.OfType<TextBox>().Single().Text = text;
                        PressKey(grid.ActiveEditor, Keys.Enter);
                    };
                    int address = device.ParameterSetProperties.Get<IProperty>(row.Item2).Value.ToInt();
                    type(row.Item3);
                    Assert.Equal(address, device.ParameterSetProperties.Get<IProperty>(row.Item2).Value.ToInt());
                    type("12");
                    Assert.Equal(12, device.ParameterSetProperties.Get<IProperty>(row.Item2).Value.ToInt());
                }));
        }

        /// <summary>An ATC6300 on the stand-in: COM2 address 12 typed in its device grid is written by Accept's action to the address's set register
        /// 421 (one below at the stand-in), then saved with the save-and-reboot command (303).</summary>
        [Fact]
        public void Atc6300AcceptWritesItsCom2Address()
        {
            using (var standIn = new ModbusDevice(0))
            {
                // the commands, password management (20524), the module trigger and slots, the L1N voltage channel (100) and COM2's address
                standIn.Load(new StringReader("unit any\nslaveid 76\n" + string.Join("\n", new[] { 300, 302, 8432, 20523, 32781, 32783, 32785, 99, 100, 420 }.Select(r => "holding " + r + " 0"))));
                // I&M 0 (set register 64522): an unprotected ATC6300 answers it (a refused read means password protection)
                byte[] order = System.Text.Encoding.ASCII.GetBytes("3KC9000-8TL40".PadRight(20));
                for (int i = 0; i < 27; i++) standIn.HoldingRegisters[(ushort)(64521 + i)] = (ushort)(i == 0 ? 42 : i <= 10 ? order[2 * i - 2] << 8 | order[2 * i - 1] : 0);
                standIn.Start();
                WindowThread.Run(() => ShowCockpit(TypeId.ATC6300, (device, control) =>
                {
                    ChooseEthernet(control);
                    SetAddress(control, device, standIn.Port);
                    var grid = DeviceGrid(control);
                    Descendants(control).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Alignment == ToolStripItemAlignment.Right).PerformClick();
                    TypeInRow(grid, "__COM2_Address", "12");
                    DeviceAction action = RunWithGrid(device, "ChangeConnection", (PropertyGridProperties)grid.GetSource(), x => x.ValidateDevice = false);
                    Assert.False(action.Status.IsProblematic, action.Status.ToString());
                    Assert.Equal(new ushort[] { 12, 5 }, new ushort[] { 420, 302 }.Select(r => standIn.HoldingRegisters[r]).ToArray());
                }));
            }
        }
    }
}
