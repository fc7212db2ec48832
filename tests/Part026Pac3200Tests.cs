using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ModbusDeviceStandIn;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Driver.PAC3200;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// 026's PAC3200 driver as 013's projects and the older workbench find and use it.
    /// </summary>
    [Collection("scanner port")]
    public class Part026Pac3200Tests
    {
        private const int ScannerPort = 15502;

        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // the project factory fixes its product once per process: the older workbench's product (whose library
        // holds the PAC3200) gets a factory of its own, and the one of the other tests is put back after
        internal static void WithSPConfigFactory(Action<ProjectFactory> body)
        {
            FieldInfo instance = typeof(ProjectFactory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo product = typeof(ProjectFactory).GetField("_product", BindingFlags.NonPublic | BindingFlags.Static);
            object oldInstance = instance.GetValue(null), oldProduct = product.GetValue(null);
            instance.SetValue(null, null);
            ProjectFactory.ConfigureForProduct(ProductTypeEnum.SPConfig);
            try
            {
                body(ProjectFactory.Instance(new CultureInfo("en")));
            }
            finally
            {
                instance.SetValue(null, oldInstance);
                product.SetValue(null, oldProduct);
            }
        }

        [Fact]
        public void ProjectGetsAPac3200ThroughItsCommandsAndOpensAgainWithIt()
        {
            WithSPConfigFactory(factory =>
            {
                string dir = NewDir();
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "P26", "", dir);
                IDeviceConfig config = factory.DeviceDriverFactory[info].GetNewDeviceConfig(info);
                // as a device found by the search: the TCP port and unit it answered on
                ((SEAConnection)config.Connection).Port = 15741;
                ((SEAConnection)config.Connection).UnitAddress = 3;
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, config, info, project.EDTTree, project.EDTTree.Root, null));
                factory.SaveProjectBase(project);
                factory.CloseProject(project);

                Project opened = factory.OpenProject("P26", dir);
                MeasuringDevice device = opened.MeasuringDeviceList.Values.Single();
                Assert.IsType<PAC3200Config>(device.DeviceConfig);
                Assert.Equal(info.DriverInfoGuid, device.DriverInfo.DriverInfoGuid);
                SEAConnection connection = (SEAConnection)device.DeviceConfig.Connection;
                Assert.Equal(new[] { 15741, 3 }, new[] { (int)connection.Port, (int)connection.UnitAddress });
                factory.CloseProject(opened);
            });
        }

        // a PROFIBUS module as the upload adds it to a project's PAC3200 (its configuration goes through the data contract
        // serializer): the saved project keeps the module with its bus address, which takes 1 to 126 only
        [Fact]
        public void Pac3200KeepsItsProfibusModuleWithItsBusAddressInTheSavedProject()
        {
            WithSPConfigFactory(factory =>
            {
                string dir = NewDir();
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                DriverInfo moduleInfo = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverInfoGuid == PAC3200DeviceDriver.DeviceModuleInfoGuidProfibus);
                Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "P26m", "", dir);
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, factory.DeviceDriverFactory[info].GetNewDeviceConfig(info), info, project.EDTTree, project.EDTTree.Root, null));
                IDeviceModuleConfig module = factory.DeviceDriverFactory[moduleInfo].GetNewDeviceModuleConfig(moduleInfo);
                module.ParameterProvider.GetParameter("ProfibusAddress").Value = 5u;
                new CmdCreateDeviceModuleAndCreateNode(project, project.MeasuringDeviceList.Values.Single(), module, project.HWTree, null).ExecuteCommand();
                factory.SaveProjectBase(project);
                factory.CloseProject(project);

                Project opened = factory.OpenProject("P26m", dir);
                IDeviceParameter address = opened.MeasuringDeviceList.Values.Single().AssignedDeviceModules.Values.Single().DeviceModuleConfig.ParameterProvider.GetParameter("ProfibusAddress");
                Assert.Equal(5u, address.Value);
                address.Value = 127u;
                Assert.False(address.StateProvider.IsRangeValid());
                factory.CloseProject(opened);
            });
        }

        [Fact]
        public void ScannerOfTheFoundDriverFindsTheStandInsPac3200AndItsConfigurationGetsTheAddress()
        {
            // the scanner asks the address and port of the settings DeviceScannerAddresses/DeviceScannerPort (App.config)
            using (ModbusDevice device = Part003SeaTests.Pac3200(ScannerPort))
            {
                WithSPConfigFactory(factory =>
                {
                    DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                    IDeviceDriver driver = factory.DeviceDriverFactory[info];

                    ScanResult found = Assert.IsType<ScanResult>(Assert.Single(driver.GetScanner().ScanNetwork().Results).Value);

                    Assert.Equal(info, found.DriverInfo);
                    PAC3200Config config = Assert.IsType<PAC3200Config>(driver.GetNewDeviceConfig(found));
                    SEAConnection connection = (SEAConnection)config.Connection;
                    Assert.Equal(new object[] { "127.0.0.1", ScannerPort, 1 }, new object[] { connection.IPServer, (int)connection.Port, (int)connection.UnitAddress });
                });
            }
        }
        [Fact]
        public void ScannerFindsNoDeviceWhereNothingAnswers()
        {
            // nothing listens on the settings' address and port: the search ends without a device, as it does when
            // one answers that is no PAC3200
            WithSPConfigFactory(factory =>
            {
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Assert.Empty(factory.DeviceDriverFactory[info].GetScanner().ScanNetwork().Results);
            });
        }

            private static DeviceAction Action(OnlineDevice online, string name, string password = null)
        {
            DeviceAction action = new DeviceAction(name, name, name, DeviceActionTypeEnum.Simple);
            action.Parameters.Add("CalibrationMode", new DeviceActionParameter("CalibrationMode", null));
            Assert.True(online.Prepare(action));
            action.Parameters["Password"].Value = password;
            return action;
        }

        private static bool Run(OnlineDevice online, string name, string password = null)
        {
            DeviceAction action = Action(online, name, password);
            return online.Execute(action);
        }

        // a PAC3200 config on the stand-in's address and port, its online device as the workbench asks for it
        private static int s_ID = 26000;

        private static OnlineDevice Online(int port, out PAC3200Config config)
        {
            config = new PAC3200Config();
            config.ID = System.Threading.Interlocked.Increment(ref s_ID); // as a project's devices, each its own
            return Online(port, config);
        }

        private static OnlineDevice Online(int port, PAC3200Config config)
        {
            SEAConnection connection = new SEAConnection(ConnectionTypeEnum.tcp);
            connection.IPServer = "127.0.0.1";
            connection.Port = (ushort)port;
            connection.UnitAddress = 1;
            connection.MacAddress = "00-1B-1B-00-00-01";
            config.Connection = connection;
            OnlineDevice online = (OnlineDevice)config.OnlineDevice;
            online.StateChanged += delegate { };
            return online;
        }

        private static ModbusDevice Pac3200()
        {
            ModbusDevice device = Part003SeaTests.Pac3200();
            // 026 reads the firmware object as "FW V" and the version as bytes: 2.0.1, the version it takes
            device.DeviceIdentification[2] = "FW V\u0002\u0000\u0001";
            return device;
        }

        // the workbench takes a device's actions by name from its action provider and runs Prepare and Execute
        private static IDeviceAction ProvidedAction(PAC3200Config config, string name)
        {
            System.Collections.Generic.IEnumerator<IDeviceAction> actions = config.ActionProvider.GetActions();
            while (actions.MoveNext())
                if (actions.Current.Name == name)
                    return actions.Current;
            return null;
        }

        // the workbench's check of a value picked for a parameter with a list of values (display language: 6 is none)
        [Fact]
        public void ExplicitRangeTakesTheListedValuesOnly()
        {
            IDeviceParameter language = new PAC3200Config().ParameterProvider.GetParameter("ParamActiveLang");
            language.Value = (UInt64)2;
            Assert.True(language.StateProvider.IsRangeValid());
            language.Value = (UInt64)6;
            Assert.False(language.StateProvider.IsRangeValid());
        }

        // the workbench's Properties row of a parameter with proposed values (secondary current, 5 as uploaded): the loaded
        // value as the row's converter writes it, and a value picked from its list (1) as Mono's grid hands it to the row
        [Fact]
        public void ProposedValueRowShowsTheLoadedValueAndTakesAPick()
        {
            IDeviceParameter secondary = new PAC3200Config().ParameterProvider.GetParameter("ParamCTSecondary");
            secondary.Value = (UInt64)5;
            var converter = new Siemens.Automation.PMC.Powerconfig.Base.ProposedValuesConverter();
            Assert.Equal("5", converter.ConvertToString(DeviceParameter.LoadValue(secondary)));
            Assert.Equal((UInt64)1, converter.ConvertFrom((UInt64)1));
        }

        [Fact]
        public void ProvidersActionsReachTheStandInsPac3200AsTheWorkbenchRunsThem()
        {
            using (ModbusDevice device = Pac3200())
            {
                PAC3200Config config;
                Online(device.Port, out config);
                foreach (string name in new[] { "Connect", "UploadConfiguration", "ResetCounters", "Disconnect" })
                {
                    IDeviceAction action = ProvidedAction(config, name);
                    Assert.True(action.Prepare(), name);
                    Assert.True(action.Execute(), name + ": " + action.Parameters["FeedbackInfoFail"].Value);
                }
                Assert.Equal(1, device.HoldingRegisters[60004]);
            }
        }

        [Fact]
        public void OnlineDeviceConnectsToTheStandInsPac3200UploadsAndDownloadsItsConfiguration()
        {
            using (ModbusDevice device = Pac3200())
            WithSPConfigFactory(factory =>
            {
                // a project's PAC3200 as the search adds it; the workbench offers Download only while none of the
                // device's broken rules is an error (its SEA messages' category is configured)
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "P26d", "", NewDir());
                PAC3200Config config = (PAC3200Config)factory.DeviceDriverFactory[info].GetNewDeviceConfig(info);
                OnlineDevice online = Online(device.Port, config);
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, config, info, project.EDTTree, project.EDTTree.Root, null));
                config.ID = System.Threading.Interlocked.Increment(ref s_ID); // runtimes are kept by ID for the process
                Assert.DoesNotContain(project.MeasuringDeviceList.Values.Single().BrokenRules.GetBrokenRules(), r => r.Rule.Severity == Siemens.Automation.PMC.Base.DOM.Framework.RuleSeverity.Error);
                Assert.True(Run(online, "Connect"));
                Assert.True(Run(online, "UploadConfiguration"));
                // the device's protocol register (0, Modbus TCP) replaces the default 1 (SEAbus)
                Assert.Equal(0UL, Convert.ToUInt64(config.ParameterProvider.GetParameter("ParamProtocol").Value));

                config.ParameterProvider.SetParameter("ParamCTPrimary", (object)(UInt64)1000);
                // the property view's check of a Range parameter (display contrast, 0 to 10) before it keeps the value
                IDeviceParameter contrast = config.ParameterProvider.GetParameter("ParamDispContrast");
                contrast.Value = (UInt64)7;
                Assert.True(contrast.StateProvider.IsRangeValid());
                IDeviceAction download = ProvidedAction(config, "DownloadConfiguration");
                Assert.True(download.Prepare() && download.Execute());
                for (int i = 0; i < 50 && device.HoldingRegisters[50056] != 7; i++) System.Threading.Thread.Sleep(100);
                Assert.Equal(new[] { 1000, 7 }, new int[] { device.HoldingRegisters[50012], device.HoldingRegisters[50056] });
                Assert.True(Run(online, "Disconnect"));
                factory.CloseProject(project);
            });
        }

        // a project's PAC3200 with a PROFIBUS module: while the device reports a fitted module whose type letter the
        // driver does not know, an upload keeps the module; only a device reporting no module has it removed
        [Fact]
        public void UploadRemovesTheConfiguredModuleOnlyWhenTheDeviceReportsNone()
        {
            using (ModbusDevice device = Pac3200())
            WithSPConfigFactory(factory =>
            {
                DriverInfo moduleInfo = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverInfoGuid == PAC3200DeviceDriver.DeviceModuleInfoGuidProfibus);
                PAC3200Config config;
                OnlineDevice online = Online(device.Port, out config);
                IDeviceModuleConfig module = factory.DeviceDriverFactory[moduleInfo].GetNewDeviceModuleConfig(moduleInfo);
                config.AssignNewDeviceModule(1, module);
                // "slot 1 module communicates": discrete input 117 (address 116) and bit 0 of the second 0x68 status
                // byte; the module letter is byte 12 of the slot's identification block (register 64124, high byte)
                device.DiscreteInputs[116] = true;
                device.StatusBytes[1] = 0x01;
                device.HoldingRegisters[64123] = 'X' << 8;
                Assert.True(Run(online, "Connect"));

                IDeviceAction upload = ProvidedAction(config, "UploadConfiguration");
                Assert.True(upload.Prepare() && upload.Execute(), (string)upload.Parameters["FeedbackInfoFail"].Value);
                Assert.Null(upload.Parameters["RemovedModules"].Value);
                Assert.Null(upload.Parameters["AddedModules"].Value);

                device.DiscreteInputs[116] = false;
                device.StatusBytes[1] = 0;
                upload = ProvidedAction(config, "UploadConfiguration");
                Assert.True(upload.Prepare() && upload.Execute(), (string)upload.Parameters["FeedbackInfoFail"].Value);
                Assert.Same(module, Assert.Single((System.Collections.Generic.List<IDeviceModuleConfig>)upload.Parameters["RemovedModules"].Value));
                Assert.True(Run(online, "Disconnect"));
            });
        }

        [Fact]
        public void ProtectedPac3200ResetsAndTakesANewPasswordWithItsPasswordOnlyAndAnAbsentOneFailsToConnect()
        {
            using (ModbusDevice device = Pac3200())
            {
                device.HoldingRegisters[63010] = 1; // password protection on
                device.PasswordRegister = 65294;
                device.Password = 1234;
                PAC3200Config config;
                OnlineDevice online = Online(device.Port, out config);
                Assert.True(Run(online, "Connect"));
                // the actions ask for the password once the device's protection register has been polled
                for (int i = 0; i < 100 && !(bool)Action(online, "ResetCounters").Parameters["PasswordRequired"].Value; i++) System.Threading.Thread.Sleep(100);

                Assert.False(Run(online, "ResetCounters", "4321"));
                Assert.Equal(0, device.HoldingRegisters[60004]);
                Assert.True(Run(online, "ResetCounters", "1234"));
                Assert.True(Run(online, "ResetMaximums", "1234"));
                Assert.True(Run(online, "ResetMinimums", "1234"));
                Assert.Equal(new ushort[] { 1, 1, 1 }, new[] { device.HoldingRegisters[60004], device.HoldingRegisters[60002], device.HoldingRegisters[60003] });

                DeviceAction password = Action(online, "ResetPassword", "1234");
                password.Parameters.Add("NewPassword", new DeviceActionParameter("NewPassword", "5678"));
                Assert.True(online.Execute(password), (string)password.Parameters["FeedbackInfoFail"].Value);
                Assert.Equal(5678, device.HoldingRegisters[65297]);
                Assert.True(Run(online, "Disconnect"));
            }
            // no device on the address: the driver's runtime ends in its ApplicationException
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int free = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            PAC3200Config absent;
            OnlineDevice none = Online(free, out absent);
            Assert.Throws<ApplicationException>(() => Run(none, "Connect"));
        }
            [Fact]
        public void DeviceSearchKnowsTheAddressOfAProjectsPac3200()
        {
            WithSPConfigFactory(factory =>
            {
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "P26", "", NewDir());
                IDeviceConfig config = factory.DeviceDriverFactory[info].GetNewDeviceConfig(info);
                config.ParameterProvider.SetParameter("ParamIpAddress", (object)System.Net.IPAddress.Parse("127.0.0.1"));
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, config, info, project.EDTTree, project.EDTTree.Root, null));

                // the device search's list of the project's devices (031), which refuses an address already taken
                Type listType = Type.GetType("Siemens.Automation.PMC.Powerconfig.Base.PconfAccessibleDevicesPresenter+DeviceList, Siemens.Automation.PMC.Powerconfig.Base", true);
                object list = Activator.CreateInstance(listType, true);
                listType.GetProperty("DataSource").SetValue(list, project.MeasuringDeviceList.ToDictionary(p => p.Key, p => (Device)p.Value));
                Func<string, bool> contains = a => (bool)listType.GetMethod("ContainIPAddress").Invoke(list, new object[] { System.Net.IPAddress.Parse(a) });
                Assert.True(contains("127.0.0.1"));
                Assert.False(contains("127.0.0.2"));
                factory.CloseProject(project);
            });
        }

        // a meter that answers but gives no identity: the connect fails and leaves the device offline, not linked
        [Fact]
        public void ConnectToAMeterWithoutIdentityFailsAndLeavesItOffline()
        {
            using (ModbusDevice device = Part003SeaTests.Pac3200())
            {
                device.DeviceIdentification.Clear();
                PAC3200Config config;
                OnlineDevice online = Online(device.Port, out config);
                Assert.False(Run(online, "Connect"));
                Assert.Equal(DeviceOnlineStateEnum.Offline, online.State);
            }
        }

        // a module's help as the workbench asks for it in the user's language, which is a specific culture such as de-DE
        [Fact]
        public void ModulesGiveTheGermanHelpFileForASpecificGermanCulture()
        {
            CultureInfo german = new CultureInfo("de-DE");
            Assert.Equal("SENTRON-powerconfig-PAC3200-DE.chm", new ProfibusModuleParameterProvider { CultureInfo = german }.OnlineHelp(null).Url);
            Assert.Equal("SENTRON-powerconfig-PAC3200-DE.chm", new RS485ModuleParameterProvider { CultureInfo = german }.OnlineHelp(null).Url);
        }

        // the workbench's rows of the RS-485 module's communication category: its settings, not its identification
        [Fact]
        public void Rs485ModulesCommunicationCategoryHoldsNoIdentification()
        {
            RS485ModuleParameterProvider module = new RS485ModuleParameterProvider { CultureInfo = new CultureInfo("en") };
            System.Collections.Generic.IEnumerator<IDeviceParameter> rows = module.GetParametersByCategory(module.GetParameter("Address").Category);
            int count = 0;
            while (rows.MoveNext())
            {
                Assert.False(rows.Current.Name.StartsWith("Im"), rows.Current.Name);
                count++;
            }
            Assert.Equal(5, count);
        }

        /// <summary>026's texts (the workbench's parameter names, categories, list values, device information and state rows) are
        /// words, not their keys spelt out: none is its key split into words ("Disp Contrast" for strDispContrast).</summary>
        [Fact]
        public void TextsAreNotTheirKeysInWords()
        {
            var texts = new System.Resources.ResourceManager("Siemens.Automation.PMC.Properties.Resources", typeof(PAC3200Config).Assembly)
                .GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<System.Collections.DictionaryEntry>();
            var keysInWords = texts.Where(x =>
            {
                string key = System.Text.RegularExpressions.Regex.Replace((string)x.Key, "^str|_?Desc$", "").Replace("_", "");
                return ((string)x.Value).Replace(" ", "").TrimEnd('.') == key && key.Count(char.IsUpper) > 1;
            }).Select(x => x.Key + " = " + x.Value);
            Assert.Empty(keysInWords);
        }
    }
}
