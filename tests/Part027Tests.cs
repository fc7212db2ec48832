using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Property = Siemens.Automation.PMC.Base.Properties.Property;
using ParameterSet = Siemens.Automation.PMC.Base.Properties.ParameterSet;
using Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;
using System.Net.NetworkInformation;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part027Pac4200Tests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);

        public Part027Pac4200Tests()
        {
            m_Device.Password = 4711;
            m_Device.Load(new StringReader("unit 3\nholding 300 0\nevent 01 02 03\nevent 0A 0B\nevent 0C\n"));
            m_Device.Start();
        }

        public void Dispose()
        {
            m_Device.Dispose();
        }

        private PAC4200ModbusSerialMaster Master()
        {
            return new PAC4200ModbusSerialMaster(3, ModbusFactory.CreateModbusPac4200GatewayTransport(IPAddress.Loopback, m_Device.Port));
        }

        [Fact]
        public void ReadEventMemoryReturnsTheRecordsFromTheObjectIdOn()
        {
            IModbusResponseWithData<IList<byte[]>> response = Master().ReadEventMemory(1, 5);
            Assert.Equal(CallStateEnum.Finished, response.CallState);
            Assert.Equal(2, response.Result.Count);
            Assert.Equal(new byte[] { 0x0A, 0x0B }, response.Result[0]);
            Assert.Equal(new byte[] { 0x0C }, response.Result[1]);
        }

        // a device whose first event record has the length 0: that read fails, and the next read on the link is answered
        [Fact]
        public void EventRecordOfLengthZeroFailsThatReadOnlyAndTheNextIsAnswered()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new System.Threading.Thread(() =>
            {
                using (System.Net.Sockets.TcpClient client = listener.AcceptTcpClient())
                {
                    System.Net.Sockets.NetworkStream stream = client.GetStream();
                    byte[] request = new byte[260];
                    for (byte data = 0; stream.Read(request, 0, request.Length) > 0; data = 1)
                    {
                        // the request's transaction id and unit, then function 0x64 with its byte count, data log, data id,
                        // object id, one record: its length byte (counting itself: 0 first, then 2) and its data byte
                        byte[] reply = { request[0], request[1], 0, 0, 0, (byte)(11 + data), request[6], 0x64, (byte)(8 + data), 1, 0, 0, 0, 0, 1, 1, (byte)(2 * data), 0x0A };
                        stream.Write(reply, 0, reply.Length - 1 + data);
                    }
                }
            }) { IsBackground = true }.Start();
            PAC4200ModbusSerialMaster master = new PAC4200ModbusSerialMaster(3, ModbusFactory.CreateModbusPac4200GatewayTransport(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port));
            master.ResponseTimeout = 500;

            Assert.NotEqual(CallStateEnum.Finished, master.ReadEventMemory(1, 1).CallState);
            IModbusResponseWithData<IList<byte[]>> next = master.ReadEventMemory(1, 1);
            listener.Stop();
            Assert.Equal(CallStateEnum.Finished, next.CallState);
            Assert.Equal(new byte[] { 0x0A }, Assert.Single(next.Result));
        }

        [Fact]
        public void ReadEventMemoryExceptionResponseKeepsItsCodeAndNoData()
        {
            IModbusResponseWithData<IList<byte[]>> response = Master().ReadEventMemory(9, 1);
            Assert.Equal(CallStateEnum.ModbusException, response.CallState);
            Assert.Equal(ModbusExceptionEnum.IllegalDataAddress, response.ExceptionCode);
            Assert.Null(response.Result);
        }
    
        [Fact]
        public void PasswordWriteIsRefusedWithAnExceptionResponseForAWrongPassword()
        {
            PAC4200ModbusSerialMaster master = Master();
            IModbusResponse wrong = master.WriteMultipleRegistersWithPassword(300, new ushort[] { 5 }, 1234);
            Assert.Equal(CallStateEnum.ModbusException, wrong.CallState);
            Assert.Equal(ModbusExceptionEnum.IllegalDataValue, wrong.ExceptionCode);
            Assert.Equal(0, m_Device.HoldingRegisters[300]);

            Assert.Equal(CallStateEnum.Finished, master.WriteMultipleRegistersWithPassword(300, new ushort[] { 5 }, 4711).CallState);
            Assert.Equal(5, m_Device.HoldingRegisters[300]);
        }

        [Fact]
        public void IPlessSearchFindsTheDeviceAndSetsItsAddress()
        {
            using (IPlessDevice device = new IPlessDevice())
            {
                device.Start();
                PAC4200BootConfigInfo[] found = new IPless().DiscoverDevices(TimeSpan.FromSeconds(1));
                Assert.Single(found);
                Assert.Equal(device.EthernetAddress, found[0].EthernetAddress);
                Assert.Equal(new byte[] { 127, 0, 0, 1 }, found[0].IpAddress);

                Assert.True(IPless.SetIPAddress(new PhysicalAddress(device.EthernetAddress), IPAddress.Parse("127.0.0.2"), IPAddress.Parse("255.0.0.0"), IPAddress.Any));
                Assert.Equal(new byte[] { 127, 0, 0, 2 }, new[] { device.LastConfigBoot[20], device.LastConfigBoot[21], device.LastConfigBoot[22], device.LastConfigBoot[23] });
            }
        }
            private static Property ParameterFromSet(string name, int address)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<PAC4200ParameterSet><Properties><Property Name=\"" + name + "\" ParameterAddress=\"" + address
                + "\" RegisterCount=\"2\" CanReadModbus=\"true\" CanWriteModbus=\"true\" /></Properties></PAC4200ParameterSet>");
            ParameterSet set = PAC4200ParameterSet.Open(file);
            File.Delete(file);
            return set[name];
        }

        private static IRequestInfo Run(PAC4200ModbusRequestProcessor processor, Property property, RequestTypeEnum type)
        {
            IRequestInfo request = property.DeviceConnector.RequestInfoProvider.CreateRequestInfo(type);
            processor.ProcessSingleRequest(request);
            return request;
        }

        [Fact]
        public void ParameterIsReadFromTheDeviceAndWrittenBack()
        {
            m_Device.HoldingRegisters[49] = 0;
            m_Device.HoldingRegisters[50] = 400;
            Property voltage = ParameterFromSet("PrimaryVoltage", 50);
            PAC4200ModbusRequestProcessor processor = new PAC4200ModbusRequestProcessor(Master());

            Assert.Equal(RequestStateEnum.Finished, Run(processor, voltage, RequestTypeEnum.Read).RequestState);
            Assert.Equal(400, voltage.Value);

            voltage.Value = 230;
            Assert.Equal(RequestStateEnum.Finished, Run(processor, voltage, RequestTypeEnum.Write).RequestState);
            Assert.Equal(230, m_Device.HoldingRegisters[50]);
        }

        [Fact]
        public void ProtectedWriteTakesTheProcessorsPasswordAndAWrongOneChangesNothing()
        {
            m_Device.HoldingRegisters[49] = 0;
            m_Device.HoldingRegisters[50] = 400;
            Property voltage = ParameterFromSet("PrimaryVoltage", 50);
            PAC4200ModbusRequestProcessor processor = new PAC4200ModbusRequestProcessor(Master());
            voltage.Value = 230;

            processor.CurrentPassword = 1234;
            Assert.Equal(RequestStateEnum.Finished, Run(processor, voltage, RequestTypeEnum.ProtectedWrite).RequestState);
            Assert.Equal(400, m_Device.HoldingRegisters[50]);

            processor.CurrentPassword = 4711;
            Assert.Equal(RequestStateEnum.Finished, Run(processor, voltage, RequestTypeEnum.ProtectedWrite).RequestState);
            Assert.Equal(230, m_Device.HoldingRegisters[50]);
        }

        [Fact]
        public void ParameterReadWithoutAnswerEndsInTimeout()
        {
            PAC4200ModbusSerialMaster master = new PAC4200ModbusSerialMaster(9, ModbusFactory.CreateModbusPac4200GatewayTransport(IPAddress.Loopback, m_Device.Port));
            master.ResponseTimeout = 300;
            Property voltage = ParameterFromSet("PrimaryVoltage", 50);

            Assert.Equal(RequestStateEnum.Timeout, Run(new PAC4200ModbusRequestProcessor(master), voltage, RequestTypeEnum.Read).RequestState);
            Assert.Null(voltage.Value);
        }
    }
}

namespace PowerConfig.Tests
{
    using Siemens.Automation.PMC.Base.Datatypes.Drivers;
    using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
    using Siemens.Automation.PMC.Base.Properties;
    using Siemens.Automation.PMC.Driver.PAC4200.Actions;

    public class Part027Pac4200ActionProviderTests : IDisposable
    {
        private readonly ModbusDevice m_Device = new ModbusDevice(0);
        private readonly PAC4200ActionProvider m_Provider = new PAC4200ActionProvider();

        public Part027Pac4200ActionProviderTests()
        {
            m_Device.Load(new StringReader("unit 247\ndevid Siemens\ndevid PAC4200\nholding 63009 0\nholding 63010 0\n"
                + "holding 50 0\nholding 51 0\nholding 60002 1\nholding 60003 1\n"
                + "holding 100 0\nholding 101 0\nholding 110 0\nholding 111 0\nholding 120 0\nholding 121 0\nholding 130 0\nholding 131 0\n"));
            m_Device.Start();
        }

        public void Dispose()
        {
            m_Device.Dispose();
        }

        // the provider's action (a Reset sub-action when a name is given there) on the stand-in,
        // with a parameter set of the slots, the four PROFIBUS data compounds and PrimaryVoltage
        private IDeviceAction Action(string name, string subName)
        {
            IDeviceAction action = null;
            IEnumerator<IDeviceAction> actions = m_Provider.GetActions();
            while (actions.MoveNext())
            {
                if (actions.Current.Name == name)
                    action = actions.Current;
            }
            DeviceAction deviceAction = (DeviceAction)(subName == null ? action : action.SubActions[subName]);
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<PAC4200ParameterSet><Properties><PluggedModule Name=\"Slot1_PluggedModule\" /><PluggedModule Name=\"Slot2_PluggedModule\" />"
                + Compound("Slot1_ProfibusData1", 101) + Compound("Slot1_ProfibusData2", 111) + Compound("Slot2_ProfibusData1", 121) + Compound("Slot2_ProfibusData2", 131)
                + "<Property Name=\"PrimaryVoltage\" ParameterAddress=\"51\" RegisterCount=\"2\" CanReadModbus=\"true\" CanWriteModbus=\"true\" />"
                + "</Properties></PAC4200ParameterSet>");
            deviceAction.ParameterSet = PAC4200ParameterSet.Open(file);
            File.Delete(file);
            deviceAction.ParameterSet["Slot1_PluggedModule"].Value = 0;
            deviceAction.ParameterSet["Slot2_PluggedModule"].Value = 0;
            deviceAction.CommunicationType = CommunicationType.Tcp;
            deviceAction.EthernetInterface = new EthernetInterface();
            deviceAction.EthernetInterface.IPAddress = System.Net.IPAddress.Loopback;
            deviceAction.EthernetInterface.Port = m_Device.Port;
            return deviceAction;
        }

        // a PROFIBUS data compound of two registers at the address, not yet read (inactive)
        private static string Compound(string name, int address)
        {
            return "<CompoundProperty Name=\"" + name + "\" IsActive=\"false\" ParameterAddress=\"" + address
                + "\" RegisterCount=\"2\" CompoundSize=\"4\" CanReadModbus=\"true\" CanWriteModbus=\"true\" />";
        }

        [Fact]
        public void UploadConfigurationWritesTheParameterSetIntoTheDevice()
        {
            IDeviceAction upload = Action("UploadConfiguration", null);
            ((DeviceAction)upload).ParameterSet["PrimaryVoltage"].Value = 400;

            Assert.True(upload.Prepare());
            Assert.True(upload.Execute());
            Assert.Equal(400, m_Device.HoldingRegisters[51]);
        }

        [Fact]
        public void ChangedParameterIsDownloaded()
        {
            IDeviceAction download = Action("DownloadConfiguration", null);
            Property voltage = ((DeviceAction)download).ParameterSet["PrimaryVoltage"];
            voltage.Value = 230;

            Assert.True(download.Prepare());
            Assert.True(download.Execute());
            Assert.Equal(230, m_Device.HoldingRegisters[51]);
        }

        // the PROFIBUS data not yet read is read from the device first, so the download writes back what the device holds
        [Fact]
        public void DownloadWritesBackTheProfibusDataItReadFromTheDevice()
        {
            m_Device.HoldingRegisters[100] = 0x1234;
            m_Device.HoldingRegisters[101] = 0x5678;
            IDeviceAction download = Action("DownloadConfiguration", null);

            Assert.True(download.Prepare());
            Assert.True(download.Execute());
            Assert.Equal(0x1234, m_Device.HoldingRegisters[100]);
            Assert.Equal(0x5678, m_Device.HoldingRegisters[101]);
        }

        // a password that is no number from 0 to 65535 is rejected, as the device would reject a wrong one
        [Theory]
        [InlineData("abc")]
        [InlineData("70000")]
        public void PasswordThatIsNoRegisterValueIsRejected(string password)
        {
            DeviceAction download = (DeviceAction)Action("DownloadConfiguration", null);

            Assert.True(download.Prepare());
            Assert.False(download.PasswordValidation(password));
            Assert.Equal(CallStateEnum.PasswordRejected, download.CommunicationState);
        }

        // the device's product code (identification object 1) must be the seven bytes PAC4200: a shorter or a longer
        // code is another device, which the action refuses
        [Theory]
        [InlineData("PAC42")]
        [InlineData("")]
        [InlineData("PAC4200X")]
        public void DeviceWithAnotherProductCodeIsRefused(string productCode)
        {
            m_Device.DeviceIdentification[1] = productCode;
            DeviceAction upload = (DeviceAction)Action("UploadConfiguration", null);

            Assert.False(upload.Prepare());
            Assert.Equal(CallStateEnum.WrongDeviceIdentification, upload.CommunicationState);
        }

        [Fact]
        public void ResetMaximumsAndMinimumsWriteTheirCommandRegisters()
        {
            IDeviceAction maxima = Action("Reset", "ResetMaximums");
            Assert.True(maxima.Prepare());
            Assert.True(maxima.Execute());
            Assert.Equal(0, m_Device.HoldingRegisters[60002]);
            Assert.Equal(1, m_Device.HoldingRegisters[60003]);

            IDeviceAction minima = Action("Reset", "ResetMinimums");
            Assert.True(minima.Prepare());
            Assert.True(minima.Execute());
            Assert.Equal(0, m_Device.HoldingRegisters[60003]);
        }
    }
}
