using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part001OldVersionTests
    {
        [Fact]
        public void OldProjectIsExtractedToXml()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "Old", "", dir);
            factory.SaveProjectBase(project);
            factory.CloseProject(project);

            object rc = Assembly.Load("Base.VersionConverterForVersion1_1").EntryPoint.Invoke(null, new object[] { new[] { dir, "Old." + factory.ProjectExtension } });

            Assert.Equal(0, rc);
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "OldProject.xml"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/DeviceModuleList"));
            Assert.NotNull(doc.SelectSingleNode("/SPCFGProject/HWTree/Node[@ConfigurableElementName='Old']"));
        }
    }
}
