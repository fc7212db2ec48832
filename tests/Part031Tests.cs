using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Driver.PAC3200;
using Siemens.Automation.PMC.Powerconfig.Base;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part031Tests
    {
        [Fact]
        public void ValueSortedCollectionTakesAPairWithoutValue()
        {
            SortedCollection collection = new SortedCollection(SortedCollection.SortTypeEnum.ByValue);
            collection.Add("Feeder", "PAC3200");
            collection.Add("Spare", null);
            Assert.Equal(new object[] { "", "PAC3200" }, collection.ValuesToString.Cast<object>());
        }

        // a new project in the Powerconfig workbench, with three PAC3200s as the device search puts them into it
        private static void OnProjectWithThreeDevices(Action<Project, IList<BaseNode>> body)
        {
            WindowThread.Run(() =>
            {
                // the project factory fixes its product once per process: started afresh and put back after
                FieldInfo instance = typeof(ProjectFactory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
                FieldInfo product = typeof(ProjectFactory).GetField("_product", BindingFlags.NonPublic | BindingFlags.Static);
                object oldInstance = instance.GetValue(null), oldProduct = product.GetValue(null);
                instance.SetValue(null, null);
                ProjectFactory.ConfigureForProduct(ProductTypeEnum.SPConfig);
                WorkbenchSingleton.ClientMode = WorkbenchSingleton.ClientModeEnum.Powerconfig;
                if (WorkbenchSingleton.PconfController == null)
                    WorkbenchSingleton.PconfController = new PconfController();
                ProjectContainer container = WorkbenchSingleton.Instance.ActiveProjectContainer;
                try
                {
                    string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(dir);
                    container.CreateProject("Plant", dir);
                    Project project = container.Project;
                    DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                    for (int i = 0; i < 3; i++)
                        project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
                    body(project, project.HWTree.Root.Children);
                }
                finally
                {
                    if (container.Project != null)
                        container.CloseProject();
                    instance.SetValue(null, oldInstance);
                    product.SetValue(null, oldProduct);
                }
            });
        }

        [Fact]
        public void DeviceAddedWhileNoNodeIsSelectedLeavesTheDeviceGridEmpty()
        {
            OnProjectWithThreeDevices((project, devices) =>
            {
                TreeView tree = (TreeView)typeof(Siemens.Automation.PMC.Client.Base.Gui.Presenter.TreePresenter).GetField("treeViewControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(((PconfController)WorkbenchSingleton.PconfController).PconfTreePresenter);
                tree.SelectedNode = null;
                DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                Assert.Null(Record.Exception(() => project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null))));
                PconfGridExPresenter grid = (PconfGridExPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.GridEX);
                Assert.Empty(grid.DeviceParameterProviderInfoDict);
            });
        }

        [Fact]
        public void DeviceInfoShownTwiceTellsOfItsCloseOnce()
        {
            OnProjectWithThreeDevices((project, devices) =>
            {
                PconfDeviceInfoPresenter info = (PconfDeviceInfoPresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.DeviceInfo);
                int closed = 0;
                EventHandler count = (sender, e) => closed++;
                info.ClosedView += count;
                try
                {
                    // shown for one device and then for another, then closed by its close button
                    foreach (BaseNode device in devices.Take(2))
                        info.Show(((Device)device.Data).DeviceConfig.ParameterProvider.GetParameters(), "Device info", HelpSupplierEnum.PropertyGrid);
                    Control view = (Control)typeof(PconfBaseGridExPresenter).GetProperty("View", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info);
                    Button close = Descendants(view).OfType<Button>().Single(x => x.Name == "btnClose");
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(close, new object[] { EventArgs.Empty });
                    Assert.Equal(1, closed);
                }
                finally
                {
                    info.ClosedView -= count;
                }
            });
        }

        // a device action whose link breaks while it runs
        private sealed class BrokenLinkAction : Siemens.Automation.PMC.Base.Interfaces.IDeviceAction
        {
            public string Name => "Upload";
            public string LocalizedName => "Upload";
            public bool Prepare() => true;
            public bool Execute() { throw new IOException("The connection was closed."); }
            public IDictionary<string, DeviceActionParameter> Parameters { get; } = new Dictionary<string, DeviceActionParameter>();
            public Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionTypeEnum Type => default(Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionTypeEnum);
            public Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions.DeviceActionStateEnum State { get; set; }
            public TimeSpan Timeout => TimeSpan.FromSeconds(5);
            public TimeSpan AbortTimeout => TimeSpan.FromSeconds(1);
        }

        private sealed class Strategy : Siemens.Automation.PMC.Powerconfig.Base.Strategies.DeviceActionStrategy
        {
            public Strategy(Siemens.Automation.PMC.Base.Interfaces.IDeviceAction action) : base(action, null) { }

            // the action's run as the strategy's worker thread starts it
            public void Run() { DoAction(); }
        }

        [Fact]
        public void DeviceActionThatThrowsWhileRunningEndsAsAFailedAction()
        {
            Strategy strategy = new Strategy(new BrokenLinkAction());
            Assert.Null(Record.Exception(() => strategy.Run()));
            Assert.False(strategy.WasSuccessful);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
