using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ModbusDeviceStandIn;
using Newtonsoft.Json.Linq;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Cockpits.Security;
using Siemens.Automation.PMC.Controls.Cockpits.Status;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using UdcDeviceStandIn;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009's Security and Status cockpits, set in the workspace's cockpit page as the main window shows them, online with the device stand-ins on 127.0.0.1.</summary>
    [Collection("009 Runtime")]
    public class Part009SecurityStatusCockpitTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;

        public Part009SecurityStatusCockpitTests()
        {
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(app);
        }

        public void Dispose()
        {
            Runtime.Instance.StartRuntime(false);
            m_Handler.Dispose();
            m_Device.Dispose();
        }

        /// <summary>The Security view of a PAC4200 shows the states polled from the stand-in (its Modbus TCP port, 0 until polled) in rows captioned in words; the subnet protection switched on there is downloaded to the device by the view's toolbar, whose upload reads it back.</summary>
        [Fact]
        public void Pac4200SecurityShowsStatesAndDownloadsChangedSetting()
        {
            // the identification the device check reads; Ethernet settings (port 502 in 63012/63013), password, write and
            // firewall command registers
            m_Device.Load(new StringReader("unit 255\ndevid SIEMENS\ndevid PAC4200\n"));
            var im0 = new ushort[27];
            im0[0] = 42;
            byte[] order = Encoding.ASCII.GetBytes("7KM4212-0BA00-3AA0".PadRight(20));
            for (int i = 0; i < 10; i++) im0[1 + i] = (ushort)(order[2 * i] << 8 | order[2 * i + 1]);
            im0[20] = 'V' << 8 | 3;
            im0[21] = 1 << 8;
            for (int i = 0; i < 27; i++) m_Device.HoldingRegisters[(ushort)(64521 + i)] = im0[i];
            for (ushort register = 63000; register < 63020; register++) m_Device.HoldingRegisters[register] = 0;
            for (ushort register = 65290; register < 65305; register++) m_Device.HoldingRegisters[register] = 0;
            for (ushort register = 200; register < 206; register++) m_Device.HoldingRegisters[register] = 0;
            m_Device.HoldingRegisters[63013] = 502;
            m_Device.HoldingRegisters[50267] = m_Device.HoldingRegisters[50268] = 0;
            m_Device.Start();

            var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "", false);
            CommandProcessor.Instance.Do(command);
            IProjectItemHandle handle = ((ICreatorCommand)command).Handles.First();
            handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
            handle.Communication.Tcp.Port = (ushort)m_Device.Port;
            handle.Communication.ModbusAddress = 255;
            var device = handle.GetBody<Device>();
            using (var form = new Form { Width = 600, Height = 400 })
            {
                var page = new CockpitControl { Dock = DockStyle.Fill };
                form.Controls.Add(page);
                form.Show();
                page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Security"]);
                var security = page.GetChild<SecurityDisplayControl>();
                Runtime.Instance.SetSelectedItems(new[] { device });
                Runtime.Instance.StartRuntime(true);

                IRuntimeInfo port = security.GetCheckedInChannels(out _).Single(x => x.Name == "ModbusTcpPort");
                for (int i = 0; i < 200 && port.GetChannelValue().Value != 502; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Equal(502, port.GetChannelValue().Value);
                Assert.Equal(new[] { "DHCP", "Modbus TCP port", "Subnet firewall protection", "Password protection", "Write protection" }, Descendants(security).OfType<Label>().Select(x => x.Text));

                SecurityToggle subnetProtection = Descendants(security).OfType<SubnetProtectionControl>().Single().Controls.Cast<Control>().SelectMany(Descendants).OfType<SecurityToggle>().Single();
                Assert.True(subnetProtection.Enabled && !subnetProtection.IsOn);
                subnetProtection.IsOn = true;
                Assert.Equal(1, device.ParameterSetProperties.Get<IProperty>("SubnetFirewallProtection").Value.ToInt());

                // the cockpit's toolbar downloads it (the device's confirmation to switch the firewall on answered OK), with
                // the device's password known (the password protection is set with it)
                device.Password = "1";
                AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
                try
                {
                    // a bar above the view, not over it (Mono takes a window's size from each size X reports back, an earlier one until
                    // the last arrives)
                    var toolbar = page.GetChild<ToolbarDisplayControl>();
                    for (int i = 0; i < 100 && !(toolbar.Bottom <= security.Top && toolbar.Width == security.Width); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.True(toolbar.Bottom <= security.Top && toolbar.Width == security.Width, toolbar.Bounds + " " + security.Bounds);
                    ToolStrip strip = Descendants(toolbar).OfType<ToolStrip>().Single();
                    strip.Items.Cast<ToolStripItem>().Single(x => x.Text == "Download security settings").PerformClick();
                    Assert.True(device.CmdDeviceActionSucceed);
                    Assert.Equal((ushort)1, m_Device.HoldingRegisters[50268]);

                    // its upload reads the device's state back (the stand-in's firewall status stays off); the view stays changeable
                    strip.Items.Cast<ToolStripItem>().Single(x => x.Text == "Upload security settings").PerformClick();
                    for (int i = 0; i < 200 && subnetProtection.IsOn; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.True(subnetProtection.Enabled && !subnetProtection.IsOn);
                }
                finally
                {
                    AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
                    AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
                }
                Runtime.Instance.StartRuntime(false);
                page.CloseProject();
            }
        }

        /// <summary>The Status view of a UDC shows its service states polled from the UDC stand-in's data points, each box beside its caption; its Security view captions each row in words, the external firewall's as the external's.</summary>
        [Fact]
        public void UdcStatusShowsServiceStates()
        {
            const string udcId = "5b1e0c3a-7d2f-4a8e-9c61-0f3b2d4e6a71";
            var data = JObject.Parse("{ 'items': [ { 'id': '" + udcId + "', 'type_name': 'powercenter3000', 'name': 'UDC' } ], 'datapoints': { '" + udcId + "': [] } }");
            for (int i = 0; i < 8; i++)
                ((JArray)data["datapoints"][udcId]).Add(new JObject { ["id"] = (201 + i).ToString(), ["internal_name"] = "S" + (201 + i), ["value"] = i == 1 ? "1" : "2" });
            var port = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            port.Start();
            using (var standIn = new UdcDevice(data, ((IPEndPoint)port.LocalEndpoint).Port))
            {
                port.Stop();
                standIn.Start();
                var command = new CommandNewProjectItem(m_Handler.Project.ObjectHandler, TypeId.UDC, InsertPosition.AsChild, m_Handler.Project.MasterData.Handle, "", false);
                CommandProcessor.Instance.Do(command);
                IProjectItemHandle handle = ((ICreatorCommand)command).Handles.First();
                handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                handle.Communication.Tcp.HttpPort = (ushort)standIn.BaseAddress.Port;
                var device = handle.GetBody<Device>();
                using (var form = new Form { Width = 600, Height = 400 })
                {
                    var page = new CockpitControl { Dock = DockStyle.Fill };
                    form.Controls.Add(page);
                    form.Show();
                    page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Status"]);
                    var status = page.GetChild<StatusDisplayControl>();
                    Runtime.Instance.SetSelectedItems(new[] { device });
                    Runtime.Instance.StartRuntime(true);

                    var states = status.GetCheckedInChannels(out _).ToList();
                    Assert.Equal(8, states.Count);
                    for (int i = 0; i < 200 && states.Any(x => x.GetChannelValue().Value == 0); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.Equal(1, states.Single(x => x.Name == "InternalIdentificationServiceState").GetChannelValue().Value);
                    Assert.Equal(2, states.Single(x => x.Name == "MqttServiceState").GetChannelValue().Value);
                    CheckBox mqtt = Descendants(status).OfType<CheckBox>().Last();
                    Assert.InRange(Descendants(status).OfType<Label>().Single(x => x.Text == "MQTT").Top - mqtt.Top, -mqtt.Height, mqtt.Height);
                    Runtime.Instance.StartRuntime(false);

                    page.SetCockpit(device, device.GetParameterSet().GetCockpits()["Security"]);
                    var captions = Descendants(page.GetChild<SecurityDisplayControl>()).OfType<Label>().Select(x => x.Text).ToList();
                    Assert.Equal("Internal identification service", captions[0]);
                    Assert.Equal("External firewall rule 1 enabled", captions[16]);
                    Assert.DoesNotContain(captions, x => x == null || System.Text.RegularExpressions.Regex.IsMatch(x, "[a-z][A-Z]"));
                    page.CloseProject();
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
