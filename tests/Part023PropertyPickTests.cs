using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Driver.PAC3200;
using Siemens.Automation.PMC.Powerconfig.Base;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part023PropertyPickTests
    {
        // a text picked in the drop-down list of a row of the workbench's Properties panel (a PAC3200 selected), as the
        // mouse picks it: the row's drop-down button, then the entry of the editor's list
        [Theory]
        [InlineData("Counter source", "Digital output", "ParamCtrSource", "1")]
        [InlineData("Voltage transformer", "Yes", "ParamPTTransformer", "True")]
        public void TextPickedInThePropertiesPanelsDropDownIsSetAndShown(string row, string pick, string key, string value)
        {
            WindowThread.Run(() =>
            {
                // the project factory fixes its product once per process: started afresh as the workbench does, put back after
                FieldInfo instance = typeof(ProjectFactory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
                FieldInfo product = typeof(ProjectFactory).GetField("_product", BindingFlags.NonPublic | BindingFlags.Static);
                object oldInstance = instance.GetValue(null), oldProduct = product.GetValue(null);
                instance.SetValue(null, null);
                ProjectFactory.ConfigureForProduct(ProductTypeEnum.SPConfig);
                WorkbenchSingleton.ClientMode = WorkbenchSingleton.ClientModeEnum.Powerconfig;
                if (WorkbenchSingleton.PconfController == null)
                    WorkbenchSingleton.PconfController = new PconfController();
                MainForm view = WorkbenchSingleton.Instance.WorkbenchView;
                view.Show();
                try
                {
                    // Project > New (its file dialog answered), and a PAC3200 as the device search puts it there, selected
                    string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(dir);
                    ToolStripMenuItem project = Descendants(view).OfType<UICommandBar>().Single(x => x.Key == "PconfMainMenu").Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(x => ((UICommand)x.Tag).Key == "cmdProject");
                    WhileShown(() => project.DropDownItems.Cast<ToolStripItem>().Single(x => x.Tag is UICommand && ((UICommand)x.Tag).Key == "cmdNew").PerformClick(), () =>
                    {
                        Form form = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                        if (form == null)
                            return false;
                        Descendants(form).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = Path.Combine(dir, "Plant");
                        form.AcceptButton.PerformClick();
                        return true;
                    });
                    Project plant = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
                    DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                    IDeviceConfig config = DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info);
                    plant.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(plant, config, info, plant.HWTree, plant.HWTree.Root, null));
                    Application.DoEvents();
                    TreeView tree = Descendants(view).OfType<TreeView>().Single(x => x.Name == "Pconf");
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(x => x.Text == "PAC3200");
                    Application.DoEvents();

                    PropertyGrid properties = Descendants(Descendants(view).Single(x => x.Name == "uipPropertie")).OfType<PropertyGrid>().Single();
                    GridItem root = properties.SelectedGridItem;
                    while (root.Parent != null)
                        root = root.Parent;
                    properties.SelectedGridItem = All(root).Single(x => x.Label == row);
                    Application.DoEvents();
                    Button button = Descendants(properties).OfType<Button>().Single(x => x.Visible && x.Parent.GetType().Name == "PropertyGridTextBox");
                    // the editor's list, once it drops down, gets its entry selected, which closes it
                    WhileShown(button.PerformClick, () =>
                    {
                        ListBox list = Application.OpenForms.Cast<Form>().SelectMany(Descendants).OfType<ListBox>().FirstOrDefault(x => x.Visible && x.Items.Contains(pick));
                        if (list == null)
                            return false;
                        list.SelectedItem = pick;
                        return true;
                    });
                    Assert.Equal(value, config.ParameterProvider.GetParameter(key).Value.ToString());
                    Assert.Equal(pick, All(root).Single(x => x.Label == row).Value);
                }
                finally
                {
                    if (WorkbenchSingleton.Instance.ActiveProjectContainer.Project != null)
                        WorkbenchSingleton.Instance.ActiveProjectContainer.CloseProject();
                    view.Hide();
                    instance.SetValue(null, oldInstance);
                    product.SetValue(null, oldProduct);
                }
            });
        }

        // runs a step that waits in a window of its own (a modal dialog, a drop-down) and answers it once it shows
        private static void WhileShown(Action step, Func<bool> answer)
        {
            using (Timer timer = new Timer { Interval = 200 })
            {
                int ticks = 0;
                timer.Tick += (sender, e) =>
                {
                    if (answer())
                        timer.Stop();
                    else if (++ticks > 300)
                    {
                        // not answered within a minute: its window is closed, and the test fails on what it finds
                        timer.Stop();
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !(x is MainForm)).ToList())
                            form.Hide();
                    }
                };
                timer.Start();
                step();
            }
        }

        // the rows under an item, a group's opened as a user opens it
        private static IEnumerable<GridItem> All(GridItem item)
        {
            if (item.Expandable)
                item.Expanded = true;
            return item.GridItems.Cast<GridItem>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
