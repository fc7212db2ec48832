using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Xunit;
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
            cfg.CloseProject(cfg.CreateProject(ProductTypeEnum.PAC3200, "P", "", dir, "spl"));

            Assert.Equal(0, Run("Siemens.Automation.PMC.VersionConverterFromVersion2_0", dir, "P.spl", Path.Combine(dir, "P.xml")));

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "P.xml"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/DeviceList"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/FolderList"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/HWTree/Node[@ConfigurableElementName='P']"));
        }
    }
}
