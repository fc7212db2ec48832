using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.CostCenters;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using Siemens.Automation.PMC.Driver.PAC3200;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part013Tests
    {
        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static Project CreateWithMeasuringPoint(string dir, string name)
        {
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = factory.CreateProject(ProductTypeEnum.SPControl, name, "", dir);
            ManualMeasuringPoint mp = new ManualMeasuringPoint("MP1", "feeder");
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, mp, null));
            project.CommandManager.ExecuteCommand(new CmdCreateNode(project.EDTTree, project.EDTTree.Root, mp, true, null));
            return project;
        }

        [Fact]
        public void ProjectIsSavedClosedAndOpenedWithItsContent()
        {
            string dir = NewDir();
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = CreateWithMeasuringPoint(dir, "P1");
            factory.SaveProjectBase(project);
            factory.CloseProject(project);

            Assert.True(File.Exists(Path.Combine(dir, "P1." + factory.ProjectExtension)));
            Project opened = factory.OpenProject("P1", dir);
            Assert.Equal("MP1", opened.ManualMeasuringPointList.Values.Single().Name);
            factory.CloseProject(opened);
        }

        [Fact]
        public void UndoRemovesAndRedoRestoresTheAddedMeasuringPoint()
        {
            Project project = CreateWithMeasuringPoint(NewDir(), "P2");
            project.CommandManager.Undo();
            project.CommandManager.Undo();
            Assert.Empty(project.ManualMeasuringPointList);
            project.CommandManager.Redo();
            Assert.Equal("MP1", project.ManualMeasuringPointList.Values.Single().Name);
            ProjectFactory.Instance().CloseProject(project);
        }

        [Fact]
        public void SecondOpenOfAProjectHeldOpenFails()
        {
            string dir = NewDir();
            ProjectFactory factory = ProjectFactory.Instance(new CultureInfo("en"));
            Project project = CreateWithMeasuringPoint(dir, "P3");
            factory.SaveProjectBase(project);
            factory.CloseProject(project);
            Project opened = factory.OpenProject("P3", dir);

            Assert.ThrowsAny<IOException>(() => factory.OpenProject("P3", dir));
            factory.CloseProject(opened);
        }

        [Fact]
        public void ExportedNodeIsImportedIntoAnotherProject()
        {
            string dir = NewDir();
            Project source = CreateWithMeasuringPoint(dir, "P4");
            var node = source.EDTTree.Root.Children.Single(n => n.Data is ManualMeasuringPoint);
            source.CommandManager.ExecuteCommand(new CmdExportNode(node, dir, "mp.node", null));

            Project target = ProjectFactory.Instance().CreateProject(ProductTypeEnum.SPControl, "P5", "", dir);
            target.CommandManager.ExecuteCommand(new CmdImportNode(target.EDTTree.Root, dir, "mp.node", null));
            Assert.Equal("MP1", target.ManualMeasuringPointList.Values.Single().Name);
            Assert.Contains(target.EDTTree.Root.Children, n => n.Data.Name == "MP1");
            ProjectFactory.Instance().CloseProject(source);
            ProjectFactory.Instance().CloseProject(target);
        }

        [Fact]
        public void LimitMessageOfAManualPointReachesTheGlobalCollector()
        {
            Project project = CreateWithMeasuringPoint(NewDir(), "P6");
            ManualMeasuringPoint mp = project.ManualMeasuringPointList.Values.Single();
            IMessageConfig alarm = mp.ConfiguredMessages.Values.First();
            MMPointRuntime runtime = new MMPointRuntime(mp, null);
            MessageEvent seen = null;
            ManualResetEvent got = new ManualResetEvent(false);
            MessageProviderRuntimeFactory.Instance.GlobalMessageCollector.MessageChanged += (s, e) =>
            {
                if (e.Message.SourceID == mp.ID) { seen = e.Message; got.Set(); }
            };
            runtime.SendNewMessageByProviderID(alarm.IDFromProvider, MessageStateTypeEnum.MsgBad, DateTime.UtcNow, QualityEnum.Valid, null);

            Assert.True(got.WaitOne(5000));
            Assert.Equal(alarm.IDFromConsumer, seen.MessageID);
            ProjectFactory.Instance().CloseProject(project);
        }

        [Fact]
        public void MeasuringPointKeepsOnlyAFreeSlotWhenAssignedToADevice()
        {
            Part026Pac3200Tests.WithSPConfigFactory(factory =>
            {
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "P8", "", NewDir());
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, factory.DeviceDriverFactory[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
                MeasuringPoint mp = new MeasuringPoint("MP1", "feeder");
                mp.Slot = MeasuringPointSlotEnum.V1;
                project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, mp, null));

                MeasuringPoint other = new MeasuringPoint("MP2", "feeder");
                other.Slot = MeasuringPointSlotEnum.V1;
                project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, other, null));

                project.CommandManager.ExecuteCommand(new CmdAssignMPToDevice(project.MeasuringDeviceList.Values.Single(), mp, null));
                project.CommandManager.ExecuteCommand(new CmdAssignMPToDevice(project.MeasuringDeviceList.Values.Single(), other, null));
                Assert.Equal(MeasuringPointSlotEnum.V1, mp.Slot);
                Assert.Equal(MeasuringPointSlotEnum.None, other.Slot);
                factory.CloseProject(project);
            });
        }

        [Fact]
        public void MessageTextFillsTwoDigitPlaceholdersAndKeepsBraces()
        {
            Dictionary<string, string> entries = new Dictionary<string, string> { { "%1", "a" }, { "%10", "b" } };
            Assert.Equal("a b", PlaceHolder.AssembleMessageText("%1 %10", entries));
            Assert.Equal("{a}", PlaceHolder.AssembleMessageText("{%1}", entries));
        }

        [Fact]
        public void MessageCategoryWithOneEditedStateIsDirty()
        {
            Project project = ProjectFactory.Instance(new CultureInfo("en")).CreateProject(ProductTypeEnum.SPControl, "P7", "", NewDir());
            MessageCategory alarm = project.MessageCategories.GetMessageCategory(MessageCategoryTypeEnum.Alarm);
            alarm.Dirty = false;
            alarm.StateCameIn.ColorBackground = alarm.StateCameIn.ColorForeground;
            Assert.True(alarm.Dirty);
            ProjectFactory.Instance().CloseProject(project);
        }

        [Fact]
        public void RenamedUserReportsNewNameAndUnknownRoleIsDenied()
        {
            User user = new User("old");
            user.Name = "new";
            Assert.Equal("new", user.Identity.Name);
            Assert.False(user.IsInRole("NoSuchRight"));
        }

        [Fact]
        public void LastAdministratorCannotLeaveTheAdministratorsGroup()
        {
            User first = new User("first");
            first.ID = 2;
            User second = new User("second");
            second.ID = 3;
            UserManagementConfiguration config = new UserManagementConfiguration();
            config.Init(new List<UserGroup> { new UserGroup(1) }, new List<User> { first, second }, new List<UserRight>(),
                new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(2, 1), new KeyValuePair<int, int>(3, 1) },
                new List<KeyValuePair<int, int>>());

            config.RemoveUserFromGroup(3, 1);
            Assert.Throws<UserCouldNotBeRemovedException>(() => config.RemoveUserFromGroup(2, 1));
            Assert.True(first.IsMemberOf(1));
        }

        [Fact]
        public void LastBaseUnitOfItsTypeCannotBeRemoved()
        {
            Medium medium = new Medium("M", "");
            CapacityUnit capacity = new CapacityUnit("C1", "");
            medium.AddBaseUnit(capacity);
            medium.AddBaseUnit(new WorkUnit("W1", ""));
            ConfigurableElement objection;

            Assert.False(capacity.CanBeRemoved(out objection));
            medium.AddBaseUnit(new CapacityUnit("C2", ""));
            Assert.True(capacity.CanBeRemoved(out objection));
        }

        [Fact]
        public void CapacityUnitIsDetachedFromItsWorkUnit()
        {
            WorkUnit work = new WorkUnit("W1", "");
            CapacityUnit capacity = new CapacityUnit("C1", "");
            capacity.WorkBaseUnit = work;

            capacity.WorkBaseUnit = null;
            Assert.Null(work.CapacityUnitProp);
        }

        [Fact]
        public void AssemblySettingsFileIsReleasedAfterReading()
        {
            string file = Path.Combine(NewDir(), "a.dll.config");
            File.WriteAllText(file, "<configuration><assemblySettings><add key=\"k\" value=\"v\" /></assemblySettings></configuration>");

            Assert.Equal("v", AssemblySettings.GetConfig(file)["k"]);
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }

        [Fact]
        public void DeviceDroppedFromTheHardwareTreeIntoTheEdtTreeMovesItsEdtNode()
        {
            Part026Pac3200Tests.WithSPConfigFactory(factory =>
            {
                DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Project project = factory.CreateProject(ProductTypeEnum.SPConfig, "P9", "", NewDir());
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, factory.DeviceDriverFactory[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
                MeasuringDevice device = project.MeasuringDeviceList.Values.Single();

                project.CommandManager.ExecuteCommand(CmdMoveNode.Create(TreeTypeEnum.HW, project.HWTree.GetNodeWithDataID(device.ID), project.Guid, project.EDTTree, project.EDTTree.Root, true, true, null));

                Assert.Same(project.HWTree.Root, project.HWTree.GetNodeWithDataID(device.ID).Parent);
                Assert.Same(project.EDTTree.Root, project.EDTTree.GetNodeWithDataID(device.ID).Parent);
                factory.CloseProject(project);
            });
        }

        [Fact]
        public void UnitSectionReadsTheUnitGivenAsText()
        {
            string file = Path.Combine(NewDir(), "units.config");
            File.WriteAllText(file, "<configuration><configSections><section name=\"Unit\" type=\"Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings.UnitSectionHandler, Siemens.Automation.PMC.Base.DOM\" /></configSections>"
                + "<Unit><Unit Name=\"Energy\" EnumClassName=\"StandardUnitEnum\" EnumValueName=\"Wh\" Factor=\"1000\" UnitAsString=\"kWh\" /></Unit></configuration>");
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = file;
            ConfigurationSection section = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection("Unit");
            UnitCollection units = (UnitCollection)section.GetType().GetProperty("UnitCollection").GetValue(section, null);

            Assert.Equal("kWh", units["Energy"].UnitAsString);
        }

        [Fact]
        public void KiloUnitValueIsConvertedToItsBaseUnitAndBack()
        {
            CapacityUnit ampere = new CapacityUnit("A", "", StandardUnitEnum.A, QuantityPrefixEnum.none, "A", null, 1.0);
            CapacityUnit kiloampere = new CapacityUnit("kA", "", StandardUnitEnum.A, QuantityPrefixEnum.kilo, "kA", ampere, 1000.0);

            Assert.Equal(ampere.Convert(kiloampere, 2), kiloampere.UnitToBaseUnit(2));
            Assert.Equal(2, kiloampere.BaseUnitToUnit(2000));
        }

        [Fact]
        public void UndoOfALinkCopiedIntoACostCentreEmptiesTheMediumLinkNodeItMadeBeforeRemovingIt()
        {
            Project project = ProjectFactory.Instance(new CultureInfo("en")).CreateProject(ProductTypeEnum.SPControl, "P10", "", NewDir());
            Costcenter cc = new Costcenter("CC1", "");
            project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, cc, null));
            project.CommandManager.ExecuteCommand(new CmdCreateNode(project.CostcenterTree, project.CostcenterTree.Root, cc, true, null));
            BaseNode ccNode = project.CostcenterTree.GetNodeWithDataID(cc.ID);
            ManualMeasuringPoint mp = new ManualMeasuringPoint("MP1", "feeder");
            mp.Medium = project.MediumList.Values.First();
            CostCenterFormulaMeasuringPoint formula = new CostCenterFormulaMeasuringPoint("F1", "");
            formula.Medium = mp.Medium;

            // The cost centre has no medium link of the copy's medium, so each copy makes one; undo takes the
            // copy's node out of it before the medium link node itself leaves the tree.
            foreach (ConfigurableElement copied in new ConfigurableElement[] { new MeasuringPointBaseLink(mp), formula })
            {
                project.CommandManager.ExecuteCommand(CmdCloneElementAndCreateNode.Create(project, project.CostcenterTree, ccNode, copied, true, null));
                BaseNode mediumLinkNode = Assert.Single(ccNode.Children);
                Assert.Single(mediumLinkNode.Children);
                List<int> childrenWhenRemoved = new List<int>();
                EventHandler<TreeStructureChangedEventArgs> removed = (s, e) => { if (e.nodes.Contains(mediumLinkNode)) childrenWhenRemoved.Add(mediumLinkNode.Children.Count); };
                project.CostcenterTree.TreeStructureChanged += removed;

                project.CommandManager.Undo();

                project.CostcenterTree.TreeStructureChanged -= removed;
                Assert.Empty(ccNode.Children);
                Assert.Empty(cc.MediumLinks);
                Assert.Equal(new[] { 0 }, childrenWhenRemoved);
            }
            ProjectFactory.Instance().CloseProject(project);
        }
    }
}
