using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Network;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009's Ethernet search finds breakers and a PAC3200 on the Modbus device stand-in (127.0.0.1); the found ones are added to the project.</summary>
    public class Part009BreakerSearchTests : IDisposable
    {
        private readonly List<ModbusDevice> m_Devices = new List<ModbusDevice>();
        private readonly ProjectHandler m_Handler;
        private readonly int m_Timeout = KernelSettings.Default.TimeoutForModbusTcp;

        public Part009BreakerSearchTests()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            KernelSettings.Default.TimeoutForModbusTcp = 10000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            m_Devices.ForEach(x => x.Dispose());
            KernelSettings.Default.TimeoutForModbusTcp = m_Timeout;
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A stand-in answering every unit id, with the text at the register (two characters a register).</summary>
        private ModbusDevice Start(string map, params Tuple<int, string>[] texts)
        {
            var device = new ModbusDevice(0);
            m_Devices.Add(device);
            device.Load(new StringReader("unit any\n" + map));
            foreach (var text in texts)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(text.Item2);
                for (int i = 0; i < bytes.Length / 2; i++) device.HoldingRegisters[(ushort)(text.Item1 + i)] = (ushort)(bytes[2 * i] << 8 | bytes[2 * i + 1]);
            }
            device.Start();
            return device;
        }

        /// <summary>Searches the stand-in's address and port for the type, as the Search devices panel does, and adds what it finds.</summary>
        private TcpSubnetDeviceFoundEventArgs Search(ModbusDevice device, TypeId typeId)
        {
            var search = new TcpSearchDiscoverProtocol(new DeviceLessTcpCommunicationFactory());
            var found = new List<TcpSubnetDeviceFoundEventArgs>();
            var finished = new ManualResetEventSlim();
            search.DeviceFound += (sender, e) => { lock (found) found.Add(e); };
            search.Finished += (sender, e) => finished.Set();
            // 30 s for the stand-in's answer: the first search of a test run, not yet compiled, missed 1 s, and a loaded machine 5 s
            search.Discover(new IpAddressRange("127", "0", "0", "1"), new PortRange(device.Port.ToString()), 30000, new HashSet<TypeId> { typeId });
            Assert.True(finished.Wait(120000));
            TcpSubnetDeviceFoundEventArgs hit = Assert.Single(found);
            Assert.Equal(typeId, hit.TypeId);

            var searchDevice = new TcpSubnetDevice(m_Handler.Project.Index, hit.TypeId, hit.IpAddress, hit.GatewayIpAddress, hit.Protocol, hit.NetMask, hit.Port,
                hit.MacAddress, hit.OrderNumber, hit.SerialNumber, hit.ModbusAddress);
            IProjectItemHandle handle = Assert.Single(new SearchFunctionality(m_Handler).CreateDevices(new[] { searchDevice }));
            Assert.Equal(typeId, handle.TypeId);
            Assert.Equal(System.Net.IPAddress.Loopback, handle.Communication.Tcp.HostAddress.IpAddress);
            Assert.Equal(hit.OrderNumber, handle.Communication.OrderNumber);
            return hit;
        }

        [Fact]
        public void BreakersFoundByTheSearchShowTheirOwnOrderAndSerialNumbersAndAreAdded()
        {
            // a 3WL: its identification at 25617 and, for unit 247, order and serial number at 24857 and 24877; a 3WA: identification "3WA;...", its breaker's order and serial number, the COM
            // module in use (none that reports Ethernet settings)
            var wl = Start("", Tuple.Create(25616, "3WL".PadRight(24)), Tuple.Create(24856, "3WL1220-4AG32-1AA2".PadRight(20)), Tuple.Create(24876, "WL12345".PadRight(18)));
            var wa = Start("devid SIEMENS\ndevid 3WA;ETU600\nholding 39000 2\n", Tuple.Create(1000, "3WA1120-2AB42-0AA0".PadRight(20)), Tuple.Create(1010, "WA67890".PadRight(16)));

            var hit = Search(wl, TypeId.Sentron3WL);
            Assert.Equal("3WL1220-4AG32-1AA2", hit.OrderNumber.Trim());
            Assert.Equal("WL12345", hit.SerialNumber.Trim());
            hit = Search(wa, TypeId.Sentron3WA);
            Assert.Equal("3WA1120-2AB42-0AA0", hit.OrderNumber.Trim());
            Assert.Equal("WA67890", hit.SerialNumber.Trim());
        }

        /// <summary>A 3WA whose COM module 0 is in use but gives no IPv4 settings: it is found all the same, without netmask and gateway.</summary>
        [Fact]
        public void Sentron3WaWhoseComModuleGivesNoIpSettingsIsFound()
        {
            var wa = Start("devid SIEMENS\ndevid 3WA;ETU600\nholding 39000 0\n", Tuple.Create(1000, "3WA1120-2AB42-0AA0".PadRight(20)), Tuple.Create(1010, "WA67890".PadRight(16)));

            var hit = Search(wa, TypeId.Sentron3WA);
            Assert.Equal("WA67890", hit.SerialNumber.Trim());
            Assert.Null(hit.NetMask);
            Assert.Null(hit.GatewayIpAddress);
        }

        /// <summary>
        /// A PAC3200 whose base unit names no IP address is looked for behind a PROFINET module in its slot; it is found and
        /// added all the same. (Its I&amp;M 0 is then read on port 502: choosing Modbus TCP sets its standard port.)
        /// </summary>
        [Fact]
        public void Pac3200IsFoundByTheSearch()
        {
            Search(Start("devid SIEMENS\ndevid PAC3200\n"), TypeId.PAC3200);
        }
    }
}
