using System;
using System.IO;
using System.Linq;
using System.Net;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The Communication view's Ping and Upload against the device stand-in, run as the view runs them.</summary>
    public class Part009CommunicationUploadTests
    {
        public Part009CommunicationUploadTests()
        {
            Siemens.Automation.PMC.KernelSettings.Default.TimeoutForModbusTcp = 10000;
        }

        /// <summary>A 3WL with its COM35 module on Ethernet: Ping reads its type text "SENTRON WL" (set registers 25617-25628) and succeeds
        /// while the stand-in answers, and fails once it is stopped.</summary>
        [Fact]
        public void Breaker3WLPingsOnlyWhileItAnswers()
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any"));
                byte[] type = System.Text.Encoding.ASCII.GetBytes("SENTRON WL".PadRight(24));
                for (int i = 0; i < 12; i++) standIn.HoldingRegisters[(ushort)(25616 + i)] = (ushort)(type[2 * i] << 8 | type[2 * i + 1]);
                standIn.Start();
                WindowThread.Run(() => Part009CommunicationCockpitTests.ShowCockpit(TypeId.Sentron3WL, device => device.ParameterSetProperties.Get<IProperty>("COM").SetValue(3), (device, control) =>
                {
                    Part009CommunicationCockpitTests.ChooseEthernet(control);
                    Part009CommunicationCockpitTests.SetAddress(control, device, standIn.Port);
                    Assert.True(Part009CommunicationCockpitTests.Ping(device));
                    standIn.Dispose();
                    Assert.False(Part009CommunicationCockpitTests.Ping(device));
                }));
            }
        }

        /// <summary>A PAC1500 and a PAC3100 below a universal Modbus gateway and a DSP800 (on Ethernet; only a UDC can be its gateway): the view's Upload
        /// reads the parameters its grid shows from the stand-in (the RS485 port's set registers from 63101, the Ethernet port's from 63001), as two maps hold them.</summary>
        [Fact]
        public void DevicesUploadTheirPortSettings()
        {
            Check(TypeId.PAC1500, true, "Slot1_PacRS485_", "5 9600 2 1", "5|9600 Bit/s|8O1", "17 38400 0 2", "17|38400 Bit/s|8N2");
            Check(TypeId.PAC3100, true, "RS485_", "0 5 0 1 0 2", "5|9600 Bit/s|8O1", "0 17 0 3 0 0", "17|38400 Bit/s|8N2");
            Check(TypeId.DSP800, false, "", "0 0 0 0 65535 65280 49320 257 49320 306", "192.168.1.50|255.255.255.0|192.168.1.1", "0 0 0 0 65535 0 2560 1 2560 5", "10.0.0.5|255.255.0.0|10.0.0.1");
        }

        /// <summary>The device (below a gateway, or itself) at the stand-in, whose password word 65299 is off, uploaded with each map in turn (its values from
        /// the port's first register on): the grid's address, baud rate and format (IP address, subnet mask, gateway) hold the values given.</summary>
        private static void Check(TypeId typeId, bool belowGateway, string prefix, string map1, string values1, string map2, string values2)
        {
            using (var standIn = new ModbusDevice(0))
            {
                standIn.Load(new StringReader("unit any\nholding 65298 0\nholding 65299 0"));
                ushort first = (ushort)(prefix.Length == 0 ? 63000 : 63100);
                for (ushort register = first; register < first + 13; register++) standIn.HoldingRegisters[register] = 0;
                standIn.Start();
                string[] names = prefix.Length == 0 ? new[] { "IPAddress", "SubnetMask", "Gateway" } : new[] { prefix + "Address", prefix + "BaudRate", prefix + "BitSettings" };
                WindowThread.Run(() => Part009CommunicationCockpitTests.ShowCockpit(typeId, !belowGateway ? null : (Action<Device>)(device =>
                {
                    Project project = device.Handle.Index.Project;
                    var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "", false);
                    CommandProcessor.Instance.Do(command);
                    Device gateway = ((ICreatorCommand)command).Handles.First().GetBody<Device>();
                    Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandSetGatewayDevice(gateway.Handle, device.Handle, false, false)));
                    gateway.Handle.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(IPAddress.Loopback);
                    gateway.Handle.Communication.Tcp.GatewayPort = (ushort)standIn.Port;
                }), (device, control) =>
                {
                    Part009CommunicationCockpitTests.ChooseEthernet(control);
                    if (!belowGateway) Part009CommunicationCockpitTests.SetAddress(control, device, standIn.Port);
                    foreach (var map in new[] { Tuple.Create(map1, values1), Tuple.Create(map2, values2) })
                    {
                        ushort register = first;
                        foreach (string value in map.Item1.Split(' ')) standIn.HoldingRegisters[register++] = ushort.Parse(value);
                        Part009CommunicationCockpitTests.Upload(device, control);
                        Assert.Equal(map.Item2, string.Join("|", names.Select(x => device.ParameterSetProperties.Get<IProperty>(x).Value.ToString())));
                    }
                }));
            }
        }
    }
}
