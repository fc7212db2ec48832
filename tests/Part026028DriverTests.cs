using System;
using System.IO;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using System.Globalization;
using System.Linq;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Driver.PAC4200.Actions;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;
using Siemens.Automation.PMC.Driver.Sentron3WL.Actions;
using Siemens.Automation.PMC.Driver.Sentron3WL;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Xunit;

namespace PowerConfig.Tests
{
    [Collection("scanner port")]
    public class Part028Sentron3WLTests
    {
        // the scanner asks the address and port of the settings DeviceScannerAddresses/DeviceScannerPort (App.config)
        private const int ScannerPort = 15502;

        [Fact]
        public void ScannerFindsTheStandInOnTheAddressOfTheSetting()
        {
            using (ModbusDevice device = new ModbusDevice(ScannerPort))
            {
                device.Load(new StringReader("holding 0 1\n"));
                device.Start();
                Sentron3WLDriver driver = new Sentron3WLDriver();

                IScanResults results = new Sentron3WLScanner(driver).ScanNetwork();

                ScanResult found = Assert.IsType<ScanResult>(Assert.Single(results.Results).Value);
                Assert.Same(driver.DriverInfos[0], found.DriverInfo);
                Assert.Equal(new byte[] { 127, 0, 0, 1 }, found.DevCommInfo.IpAddress);
            }
        }

        [Fact]
        public void ScannerFindsNothingWhereNoDeviceAnswers()
        {
            IScanResults results = new Sentron3WLScanner(new Sentron3WLDriver()).ScanNetwork(TimeSpan.FromMilliseconds(300));
            Assert.Empty(results.Results);
        }
    
        private static DeviceAction ActionOn(ModbusDevice device, DeviceAction action, string parameterSet)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Sentron3WLParameterSet><Properties>" + parameterSet + "</Properties></Sentron3WLParameterSet>");
            action.ParameterSet = Sentron3WLParameterSet.Open(file);
            File.Delete(file);
            action.CommunicationType = CommunicationType.Serial;
            action.RS485Interface = new RS485Interface();
            action.RS485Interface.Address = device.UnitId;
            action.RS485Interface.GatewayInterface = new EthernetInterface();
            action.RS485Interface.GatewayInterface.IPAddress = System.Net.IPAddress.Loopback;
            action.RS485Interface.PortSerialGateway = device.Port;
            return action;
        }

        [Fact]
        public void BreakerIsSavedInAnSplProjectAndOpensAgain()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p028_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProjectFactory factory = ProjectFactory.Instance(CultureInfo.InvariantCulture);
            DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(di => di.DriverGuid == Sentron3WLDriver.DeviceDriverGuid3WL);
            Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "Plant", "one breaker", dir);

            MeasuringDevice breaker = new MeasuringDevice("QF1", "incoming feeder", info);
            breaker.DeviceConfig.Name = "QF1";
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, breaker, null));
            project.CommandManager.ExecuteCommand(new CmdCreateNode(project.HWTree, project.HWTree.Root, breaker, true, null));
            factory.SaveProjectBase(project);
            factory.CloseProject(project);

            Project opened = factory.OpenProject("Plant", dir);
            MeasuringDevice openedBreaker = Assert.IsType<MeasuringDevice>(Assert.Single(opened.HWTree.Root.Children).Data);
            Assert.Equal(Sentron3WLDriver.DeviceDriverGuid3WL, openedBreaker.DriverInfo.DriverGuid);
            Assert.Equal("QF1", openedBreaker.DeviceConfig.Name);
            factory.CloseProject(opened);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UploadReadsTheParametersFromTheDevice()
        {
            using (ModbusDevice device = new ModbusDevice(0))
            {
                device.Load(new StringReader("holding 100 0\nholding 101 1250\n"));
                device.Start();
                DeviceAction upload = ActionOn(device, new ActionUploadDeviceConfig("UploadConfiguration", "Upload", "Configuration", DeviceActionTypeEnum.UploadConfiguration),
                    "<Property Name=\"CurrentL1\" ParameterAddress=\"101\" RegisterCount=\"2\" CanReadModbus=\"true\" />");

                Assert.True(upload.Prepare());
                Assert.True(upload.Execute());
                Assert.Equal(1250, upload.ParameterSet["CurrentL1"].Value);
            }
        }

        [Fact]
        public void UploadStopsAtAnExceptionResponse()
        {
            using (ModbusDevice device = new ModbusDevice(0))
            {
                device.Start();
                DeviceAction upload = ActionOn(device, new ActionUploadDeviceConfig("UploadConfiguration", "Upload", "Configuration", DeviceActionTypeEnum.UploadConfiguration),
                    "<Property Name=\"CurrentL1\" ParameterAddress=\"101\" RegisterCount=\"2\" CanReadModbus=\"true\" />");

                Assert.True(upload.Prepare());
                Assert.False(upload.Execute());
                Assert.Equal(CallStateEnum.ModbusException, upload.CommunicationState);
            }
        }

        [Fact]
        public void DownloadWritesAddressBaudRateAndParityIntoTheCommunicationBlock()
        {
            using (ModbusDevice device = new ModbusDevice(0))
            {
                for (ushort register = 0xA000; register < 0xA027; register++)
                    device.HoldingRegisters[register] = 0;
                device.HoldingRegisters[0xA002] = 0x1205;
                device.Start();
                DeviceAction download = ActionOn(device, new ActionDownloadDeviceConfig("DownloadConfiguration", "Download", "Configuration", DeviceActionTypeEnum.DownloadConfiguration), "");
                download.RS485Interface.Address = device.UnitId;
                download.RS485Interface.BaudRate = 19200;
                download.RS485Interface.Parity = System.IO.Ports.Parity.Even;

                Assert.True(download.Prepare());
                Assert.True(download.Execute());
                Assert.Equal(0x1201, device.HoldingRegisters[0xA002]);
                Assert.Equal(0x0402, device.HoldingRegisters[0xA000 + 24]);
            }
        }
    }

    public class Part027Pac4200ActionTests
    {
        private static PAC4200DeviceAction ActionOn(ModbusDevice device)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<PAC4200ParameterSet><Properties><PluggedModule Name=\"Slot1_PluggedModule\" /><PluggedModule Name=\"Slot2_PluggedModule\" /></Properties></PAC4200ParameterSet>");
            PAC4200DeviceAction action = new PAC4200DeviceAction("DownloadConfiguration", "Download", "Configuration", DeviceActionTypeEnum.DownloadConfiguration);
            action.ParameterSet = PAC4200ParameterSet.Open(file);
            File.Delete(file);
            action.ParameterSet["Slot1_PluggedModule"].Value = 0;
            action.ParameterSet["Slot2_PluggedModule"].Value = 0;
            action.CommunicationType = CommunicationType.Tcp;
            action.EthernetInterface = new EthernetInterface();
            action.EthernetInterface.IPAddress = System.Net.IPAddress.Loopback;
            action.EthernetInterface.Port = device.Port;
            return action;
        }

        private static ModbusDevice Pac(string productCode)
        {
            ModbusDevice device = new ModbusDevice(0);
            device.Password = 4711;
            device.Load(new StringReader("unit 247\ndevid Siemens\ndevid " + productCode + "\nholding 63009 0\nholding 63010 1\nholding 65294 0\nholding 65295 0\n"));
            device.Start();
            return device;
        }

        [Fact]
        public void ProtectedDeviceTakesOnlyItsPassword()
        {
            using (ModbusDevice device = Pac("PAC4200"))
            {
                PAC4200DeviceAction action = ActionOn(device);
                action.Parameters["PasswordRequired"].Value = true;

                Assert.True(action.Prepare());
                Assert.True(action.PasswordProtected);

                action.Parameters["Password"].Value = "1234";
                Assert.False(action.CommunicationEstablished);
                Assert.Equal(CallStateEnum.PasswordRejected, action.CommunicationState);

                action.Parameters["Password"].Value = "4711";
                Assert.True(action.CommunicationEstablished);
                Assert.Equal(4711, action.ModbusRequestProcessor.CurrentPassword);
            }
        }

        [Fact]
        public void AnotherDeviceTypeIsRefused()
        {
            using (ModbusDevice device = Pac("PAC3200"))
            {
                PAC4200DeviceAction action = ActionOn(device);

                Assert.False(action.Prepare());
                Assert.Equal(CallStateEnum.WrongDeviceIdentification, action.CommunicationState);
            }
        }
    }
}
