using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.DeviceSearch;
using Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Network;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>009's TCP subnet search against the device stand-in on 127.0.0.1, and the found device added to the project.</summary>
    public class Part009SearchTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly ProjectHandler m_Handler;

        public Part009SearchTests()
        {
            // the program's own feedback handler, as in the program: 009 caches the last one it looked up (another test's
            // may stay cached), so it is registered for the whole test
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            // a PAC2200 whose I&M 0 (register 64522 of its set) holds the order and serial number, software revision V3.1
            m_Device.Load(new StringReader("unit any\ndevid SIEMENS\ndevid PAC2200\n"));
            byte[] text = System.Text.Encoding.ASCII.GetBytes("7KM2200-2EA30-1EA1".PadRight(20) + "SN2200".PadRight(16));
            m_Device.HoldingRegisters[64521] = 42;
            for (int i = 0; i < 26; i++) m_Device.HoldingRegisters[(ushort)(64522 + i)] = i < 18 ? (ushort)(text[2 * i] << 8 | text[2 * i + 1]) : (ushort)0;
            m_Device.HoldingRegisters[64541] = 'V' << 8 | 3;
            m_Device.HoldingRegisters[64542] = 1 << 8;
            m_Device.Start();
            KernelSettings.Default.TimeoutForModbusTcp = 1000;
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            m_Device.Dispose();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>The TCP subnet search over the range the user gives (here the stand-in's address and port) finds the PAC2200 and the search adds it to the project, reached where it was found.</summary>
        [Fact]
        public void TcpSubnetSearchFindsDeviceAndAddsItToProject()
        {
            var search = new TcpSearchDiscoverProtocol(new DeviceLessTcpCommunicationFactory());
            var found = new List<TcpSubnetDeviceFoundEventArgs>();
            var finished = new ManualResetEventSlim();
            search.DeviceFound += (sender, e) => { lock (found) found.Add(e); };
            search.Finished += (sender, e) => finished.Set();

            search.Discover(new IpAddressRange("127", "0", "0", "1"), new PortRange(m_Device.Port.ToString()), 5000, new HashSet<TypeId> { TypeId.PAC2200 });

            Assert.True(finished.Wait(30000));
            TcpSubnetDeviceFoundEventArgs hit = Assert.Single(found);
            Assert.Equal(TypeId.PAC2200, hit.TypeId);
            Assert.Equal("7KM2200-2EA30-1EA1", hit.OrderNumber);
            Project project = m_Handler.Project;
            var searchDevice = new TcpSubnetDevice(project.Index, hit.TypeId, hit.IpAddress, hit.GatewayIpAddress, hit.Protocol, hit.NetMask, hit.Port,
                hit.MacAddress, hit.OrderNumber, hit.SerialNumber, hit.ModbusAddress);

            IProjectItemHandle handle = Assert.Single(new SearchFunctionality(m_Handler).CreateDevices(new[] { searchDevice }));
            Assert.Equal(TypeId.PAC2200, handle.TypeId);
            Assert.Contains(handle, project.Index.Items);
            Assert.Equal(IPAddress.Loopback, handle.Communication.Tcp.HostAddress.IpAddress);
            Assert.Equal(m_Device.Port, handle.Communication.Tcp.Port);
        }
    }
}
