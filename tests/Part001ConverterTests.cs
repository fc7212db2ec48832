using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Driver.PAC3200;
using Xunit;
using Entities = Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Old = Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Pure = Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace PowerConfig.Tests
{
    public class Part001ConverterTests
    {
        private static object Run(string exe, params string[] args)
        {
            return Assembly.Load(exe).EntryPoint.Invoke(null, new object[] { args });
        }

        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // 022, 036 and 009's conversion of their output, as 009 joins them; the 2.1 project file
        private static string ConvertExtractedProjectTo21(string dir)
        {
            Run("Siemens.Automation.PMC.Base.VersionConverterForVersion2_0", dir, "P", "spl");
            Run("Siemens.Automation.PMC.VersionConverterFromVersion2_0", dir, "P.spl", Path.Combine(dir, "P.xml"));

            Type type = typeof(ProjectHandler).Assembly.GetType("Siemens.Automation.PMC.Business.Conversion.ProjectConverterToV21");
            object converter = Activator.CreateInstance(type, true);
            XDocument converted = new XDocument();
            type.GetMethod("Do", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(XDocument), typeof(XDocument) }, null).Invoke(converter, new object[] { XDocument.Load(Path.Combine(dir, "P.xml")), converted });
            type.GetMethod("DoPostProcessing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(converter, new object[] { converted });
            string file = Path.Combine(NewDir(), "P.spl");
            converted.Save(file);
            return file;
        }

        [Fact]
        public void OldProjectXmlIsWrittenAsSplProject()
        {
            string dir = NewDir();
            File.WriteAllText(Path.Combine(dir, "OldProject.xml"),
                "<SPCFGProject><MeasuringDeviceList /><DeviceModuleList /><HWTree><Node ConfigurableElementName=\"Old\" /></HWTree></SPCFGProject>");

            Run("Siemens.Automation.PMC.Base.VersionConverterForVersion2_0", dir, "New", "spl");

            Pure.DataContractSerializerCfg cfg = new Pure.DataContractSerializerCfg();
            Assert.Equal("New", cfg.OpenProjectBase("New.spl", dir).Name);
            cfg.MakeProjectShareable();
        }

        [Fact]
        public void SplProjectIsWrittenAsXmlFor009()
        {
            string dir = NewDir();
            Pure.DataContractSerializerCfg cfg = new Pure.DataContractSerializerCfg();
            Entities.Project project = cfg.CreateProject(ProductTypeEnum.PAC3200, "P", "", dir, "spl");
            cfg.SaveProjectBase(project, dir, "P.spl");
            cfg.CloseProject(project);

            Assert.Equal(0, Run("Siemens.Automation.PMC.VersionConverterFromVersion2_0", dir, "P.spl", Path.Combine(dir, "P.xml")));

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "P.xml"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/DeviceList"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/FolderList"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/HWTree/Node[@ConfigurableElementName='P']"));
        }

        // a 1.x project holding a PAC3200 (013's commands) goes through 001, 022, 036 and 009's conversion
        [Fact]
        public void OldProjectWithPac3200OpensThroughTheConversionsWithIt()
        {
            string dir = NewDir();
            Part026Pac3200Tests.WithSPConfigFactory(factory =>
            {
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Old.Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "Old", "", dir);
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, factory.DeviceDriverFactory[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
                factory.SaveProjectBase(project);
                factory.CloseProject(project);
                Assert.Equal(0, Run("Base.VersionConverterForVersion1_1", dir, "Old." + factory.ProjectExtension));
            });
            string file = ConvertExtractedProjectTo21(dir);

            using (ProjectHandler handler = new ProjectHandler(null))
            {
                Assert.True(handler.OpenProject(file, Project.OpenType.Import));
                Assert.Equal(new[] { "P Project ", "PAC3200 PAC3200 P" }, handler.Project.Index.Items.Select(x => x.Name + " " + x.TypeId + " " + x.Parent));
            }
        }

        // a 1.x project whose PAC3200 has a PROFIBUS module at bus address 5 (as the workbench saves it) goes through 001 with it
        // and opens with the module at that address
        [Fact]
        public void OldProjectWithPac3200ProfibusModuleIsExtractedAndOpensWithItsBusAddress()
        {
            string dir = NewDir();
            Part026Pac3200Tests.WithSPConfigFactory(factory =>
            {
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                DriverInfo moduleInfo = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverInfoGuid == PAC3200DeviceDriver.DeviceModuleInfoGuidProfibus);
                Old.Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "Old", "", dir);
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, factory.DeviceDriverFactory[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
                Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig module = factory.DeviceDriverFactory[moduleInfo].GetNewDeviceModuleConfig(moduleInfo);
                module.ParameterProvider.GetParameter("ProfibusAddress").Value = 5u;
                new CmdCreateDeviceModuleAndCreateNode(project, project.MeasuringDeviceList.Values.Single(), module, project.HWTree, null).ExecuteCommand();
                factory.SaveProjectBase(project);
                factory.CloseProject(project);
                Assert.Equal(0, Run("Base.VersionConverterForVersion1_1", dir, "Old." + factory.ProjectExtension));
            });

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "OldProject.xml"));
            XmlElement module = (XmlElement)doc.SelectSingleNode("/SPCFGProject/DeviceModuleList/DeviceModule[DeviceModuleType/@Value='ProfibusModuleConfig']");
            XmlDocument configuration = new XmlDocument();
            configuration.LoadXml(module.SelectSingleNode("Configuration/@Value").Value.TrimStart('\uFEFF'));
            Assert.Equal("5", configuration.SelectSingleNode("/ProfibusModuleParameters/ProfibusAddress").InnerText);

            // 022 sets the module into the 2.0 set's Slot1_PluggedModule and Slot1_PROFIBUSAddress, which 009 reads
            using (ProjectHandler handler = new ProjectHandler(null))
            {
                Assert.True(handler.OpenProject(ConvertExtractedProjectTo21(dir), Project.OpenType.Import));
                CommunicationParameters communication = handler.Project.Index.Items.Single(x => x.TypeId == TypeId.PAC3200).Communication;
                Assert.Equal(new[] { 2, 5 }, new[] { communication.Slot1, communication.Profibus.Address });
            }
        }

        [Fact]
        public void MissingInputFileEndsConvertersWithoutOutput()
        {
            string dir = NewDir();
            TextReader input = Console.In;
            Console.SetIn(new StringReader(""));
            try
            {
                Assert.Equal(-1, Run("Base.VersionConverterForVersion1_1", dir, "Old.spc"));
                Assert.Equal(-1, Run("Siemens.Automation.PMC.VersionConverterFromVersion2_0", dir, "New.spl", Path.Combine(dir, "New.xml")));
                Run("Siemens.Automation.PMC.Base.VersionConverterForVersion2_0", dir, "New", "spl");
            }
            finally { Console.SetIn(input); }

            Assert.False(File.Exists(Path.Combine(dir, "OldProject.xml")));
            Assert.False(File.Exists(Path.Combine(dir, "New.xml")));
            Assert.False(File.Exists(Path.Combine(dir, "New.spl")));
        }
    }
}
