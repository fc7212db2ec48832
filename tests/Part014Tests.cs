using System;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers;
using Siemens.Automation.PMC.Driver.PAC4200;
using Siemens.Automation.PMC.Driver.PAC4200.Model;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;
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
            [Fact]
        public void PacInAFolderIsSavedAsSplAndOpensAgainWithItsParameters()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p014_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ProjectFactory factory = ProjectFactory.Instance(CultureInfo.InvariantCulture);
            DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(di => di.DriverGuid == PAC4200Driver.DeviceDriverGuidPAC4200);
            Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "Plant", "one meter", dir);
            project.CommandManager.ExecuteCommand(new CmdCreateFolderAndCreateNode(project, project.HWTree, project.HWTree.Root, null));
            BaseNode hall = project.HWTree.Root.Children[0];

            PACMeasuringDevice meter = new PACMeasuringDevice("E1", "incoming feeder", info);
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, meter, null));
            project.CommandManager.ExecuteCommand(new CmdCreateNode(project.HWTree, hall, meter, true, null));
            meter.DeviceConfig.ParameterProvider.SetParameter("Name", (object)"E1");
            meter.DeviceConfig.ParameterProvider.SetParameter("ParamPTPrimary", (object)20000);
            factory.SaveProjectBase(project);
            factory.CloseProject(project);

            Project opened = factory.OpenProject("Plant", dir);
            BaseNode openedHall = Assert.Single(opened.HWTree.Root.Children);
            Assert.IsType<Folder>(openedHall.Data);
            PACMeasuringDevice openedMeter = Assert.IsType<PACMeasuringDevice>(Assert.Single(openedHall.Children).Data);
            Assert.Equal(PAC4200Driver.DeviceDriverGuidPAC4200, openedMeter.DriverInfo.DriverGuid);
            Assert.IsType<PAC4200Config>(openedMeter.DeviceConfig);
            Assert.Equal("E1", openedMeter.DeviceConfig.Name);
            Assert.Equal(20000, openedMeter.DeviceConfig.ParameterProvider.GetParameter("ParamPTPrimary").Value);
            factory.CloseProject(opened);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MeterAsksItsListenersOnceWhenItsConfigRenamesIt()
        {
            ProjectFactory factory = ProjectFactory.Instance(CultureInfo.InvariantCulture);
            DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(di => di.DriverGuid == PAC4200Driver.DeviceDriverGuidPAC4200);
            PACMeasuringDevice meter = new PACMeasuringDevice("E1", "incoming feeder", info);
            int asked = 0;
            meter.NameChanging += (s, e) => { asked++; e.Cancel = true; };

            meter.DeviceConfig.ParameterProvider.SetParameter("Name", (object)"E2");

            Assert.Equal(1, asked);
        }

        [Fact]
        public void FolderConfigReportsChangesAfterItsConfigurationIsReplacedOrReadBack()
        {
            FolderConfig assigned = new FolderConfig();
            assigned.Configuration = new FolderConfig().Configuration;
            FolderConfig readBack = (FolderConfig)SerializerHelpers.DeserializeObjectFromDataContract(typeof(FolderConfig), SerializerHelpers.SerializeObjectToDataContract(new FolderConfig()));

            foreach (FolderConfig config in new[] { assigned, readBack })
            {
                int changes = 0;
                config.PropertyChanged += (s, e) => changes++;
                config.ParameterProvider.SetParameter("Name", (object)"Hall 2");
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void ClonedLocalizedFolderKeepsItsName()
        {
            ProjectFactory.Instance(CultureInfo.InvariantCulture);
            LocalizedFolder folder = new LocalizedFolder("FolderTypeName", "meters");

            Assert.Equal(folder.Name, folder.PMCClone().Name);
        }

        [Fact]
        public void UndoStackPopsTheTopItemWhenAnEqualItemLiesBelow()
        {
            StackWithCapacity<string> stack = new StackWithCapacity<string>(10);
            stack.Push("a");
            stack.Push("b");
            stack.Push("a");

            Assert.Equal("a", stack.Pop());
            Assert.Equal("b", stack.Pop());
            Assert.Equal("a", stack.Pop());
        }

        [Fact]
        public void MacroExpansionKeepsTextAfterAnUnclosedBrace()
        {
            Assert.Equal("x{abc", Macro.Expand("x{abc"));
        }

        [Fact]
        public void RevisionNumberReportsBadPartsAsAnErrorInsteadOfThrowing()
        {
            RevisionNumber revision = new RevisionNumber();
            string errMsg;

            foreach (string text in new[] { "V1.x.3", "V1.2.300", ".2.3" })
            {
                Assert.Null(revision.ConvertFromString(text, out errMsg));
                Assert.NotNull(errMsg);
            }
        }

        // A property grid's drop-down service; the user closes the list without choosing.
        private class ClosedDropDown : IServiceProvider, IWindowsFormsEditorService
        {
            public object GetService(Type serviceType) { return this; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
        }

        [Fact]
        public void UnitEntryWithUnitTextLoads()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>"
                + "<section name=\"Unit\" type=\"Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings.UnitSectionHandler, Siemens.Automation.PMC.Base.Pure\" />"
                + "</configSections><Unit><Unit Name=\"Power\" EnumClassName=\"UnitEnum\" EnumValueName=\"kW\" Factor=\"1000\" UnitAsString=\"kW\" /></Unit></configuration>");
            try
            {
                ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = file };
                ConfigurationSection section = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection("Unit");
                UnitCollection units = (UnitCollection)section.GetType().GetProperty("UnitCollection").GetValue(section, null);

                Assert.Equal("kW", units["Power"].UnitAsString);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DropDownClosedWithoutChoiceKeepsTheValue()
        {
            DropDownList mode = new DropDownList { Name = "Mode", Type = "Mode", ParameterSet = new ParameterSet(), Value = 3 };
            DropDownCollection items = new DropDownCollection();
            items.Items.Add(new DropDownListItem { DisplayMember = "On", ValueMember = 1 });
            items.Items.Add(new DropDownListItem { DisplayMember = "Off", ValueMember = 2 });
            mode.ParameterSet.DictionaryDropDown.Add("Mode", items);

            Assert.Equal(3, new DropDownListTypeEditor().EditValue(ContextOf(mode), new ClosedDropDown(), mode.GetValue()));
        }

        [Fact]
        public void IM0DataFormattedAsAnObjectGivesItsListing()
        {
            // the ten IM0 parameters, four bytes each, over the 27 registers read from a module
            string[] names = { "ManufacturerID", "OrderNumber", "SerialNumber", "HardwareRevision", "FirmwareRevision", "RevisionCounter",
                "ProfileIdentifier", "ProfileSpecificType", "IMVersion", "IMSupportedData" };
            Property root = new Property();
            for (int i = 0; i < names.Length; i++)
                root.Properties.Add(new Property { Name = names[i], Text = names[i], CrumbPos = 4 * i });
            ParameterSet set = new ParameterSet();
            set.DictionaryProperties.Add("", new PropertyRoot(root));
            ushort[] registers = new ushort[27];
            registers[5] = 7;
            IM0Data data = new IM0Data(registers, set);

            string text = string.Format("{0}", data);

            Assert.StartsWith("\tManufacturerID ", text);
            Assert.Contains("\tSerialNumber ........: 7\r\n", text);
        }

        [Fact]
        public void TimeSetThroughItsConverterIsShownAsText()
        {
            Time start = new Time { Name = "Start" };
            GridContext context = ContextOf(start);
            object value = new TimeTypeConverter().ConvertFrom(context, CultureInfo.InvariantCulture, "08:30");
            context.PropertyDescriptor.SetValue(null, value);

            Assert.Equal(value.ToString(), start.ConvertToString());
        }
    }
}
