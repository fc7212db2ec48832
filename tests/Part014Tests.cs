using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.Properties;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part014Tests
    {
        // What a property grid hands a type converter: the descriptor of the edited parameter.
        private class GridContext : ITypeDescriptorContext
        {
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        private static GridContext ContextOf(Property parameter)
        {
            return new GridContext { PropertyDescriptor = new ParameterPropertyDescriptor(parameter, parameter.Name, null) };
        }

        [Fact]
        public void PropertyTypeConverterTurnsParameterTextIntoValueAndBack()
        {
            Float power = new Float { Name = "Power", MinValue = 0f, MaxValue = 100f, ParameterSet = new ParameterSet() };
            GridContext context = ContextOf(power);
            PropertyTypeConverter converter = new PropertyTypeConverter();

            object value = converter.ConvertFrom(context, CultureInfo.InvariantCulture, 42.5f.ToString(CultureInfo.CurrentCulture));

            Assert.Equal(42.5f, value);
            Assert.Equal(42.5f.ToString(CultureInfo.CurrentCulture), converter.ConvertTo(context, CultureInfo.InvariantCulture, value, typeof(string)));
        }

        [Fact]
        public void FloatRefusesTextOutsideItsLimitsAndKeepsItsValue()
        {
            Float power = new Float { Name = "Power", MinValue = 0f, MaxValue = 100f, Value = 7f };
            string errMsg;

            Assert.Equal(7f, power.ConvertFromString("150", out errMsg));
            Assert.Equal("InvalidFloatValue", errMsg);
            Assert.Equal(7f, power.ConvertFromString("abc", out errMsg));
            Assert.Equal("WrongFloatFormat", errMsg);
        }

        [Fact]
        public void ProjectIsSavedAsSplAndOpensAgainWithItsTree()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p014_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProjectFactory factory = ProjectFactory.Instance(CultureInfo.InvariantCulture);

            Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "Plant", "two meters", dir);
            project.CommandManager.ExecuteCommand(new CmdCreateFolderAndCreateNode(project, project.HWTree, project.HWTree.Root, null));
            Folder folder = (Folder)project.HWTree.Root.Children[0].Data;
            folder.GetFolderConfig().ParameterProvider.SetParameter("Name", (object)"Hall 1");
            factory.SaveProjectBase(project);
            factory.CloseProject(project);
            Assert.True(File.Exists(Path.Combine(dir, "Plant.spl")));

            Project opened = factory.OpenProject("Plant", dir);

            Assert.Equal(project.Guid, opened.Guid);
            Assert.Equal("Plant", opened.Name);
            Assert.Equal(2, opened.TreeModelDirector.TreeModels.Count);
            Assert.Same(opened, opened.HWTree.Root.Data);
            Assert.False(opened.Dirty);
            Folder openedFolder = Assert.IsType<Folder>(Assert.Single(opened.HWTree.Root.Children).Data);
            Assert.Equal("Hall 1", openedFolder.Name);
            Assert.Equal("Hall 1", openedFolder.GetFolderConfig().ParameterProvider.GetParameter("Name").Value);
            factory.CloseProject(opened);
            Directory.Delete(dir, true);
        }
    }
}
