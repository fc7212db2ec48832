using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using Janus.Windows.UI.CommandBars;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Driver.PAC3200;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Client.Base.Gui.Common;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Powerconfig.Base;
using Siemens.Automation.PMC.Powerconfig.Base.Dialogs;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Interfaces;
using ModbusDeviceStandIn;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part023WorkbenchTests
    {
        // what Start/Program.cs does before Application.Run
        private static MainForm Start()
        {
            WorkbenchSingleton.ClientMode = WorkbenchSingleton.ClientModeEnum.Powerconfig;
            if (WorkbenchSingleton.PconfController == null)
            {
                WorkbenchSingleton.PconfController = new PconfController();
            }
            return WorkbenchSingleton.Instance.WorkbenchView;
        }

        [Fact]
        public void WorkbenchOpensInPowerconfigMode()
        {
            // on the window thread, where the workbench an earlier test made lives
            WindowThread.Run(() =>
            {
                MainForm view = Start();
                view.Show();
                Application.DoEvents();
                try
                {
                    Assert.True(view.Visible);
                    // the Powerconfig mode names the window after its own product caption
                    Assert.Contains("Powerconfig", view.Text);
                }
                finally
                {
                    // hidden again: a window left showing on this thread repaints while other tests' text boxes
                    // on their threads own Mono's one caret, and the two threads' caret drawing can crash
                    view.Hide();
                }
            });
        }

        [Fact]
        public void ContrastOutOfItsRangeIsRefusedWithASentenceNamingTheRangeAndTheNavigatorsMenuReadsAsText()
        {
            OnShownWorkbench(view =>
            {
                SelectedPac3200(view);
                IDeviceParameterProvider parameters = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.DeviceList.Values.Single().DeviceConfig.ParameterProvider;
                PconfBasePresenter presenter = (PconfBasePresenter)PconfPresenterFactory.Instance().GetPresenter(PconfPresenterType.GridEX);
                string shown = null;
                Answer(() => presenter.SetDeviceParameter(parameters, "ParamDispContrast", (UInt64)15), null, form => shown = form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                Assert.Equal("Error: The value is out of range. Valid range: [0], [10]", shown);
                UIContextMenu menu = (UIContextMenu)typeof(PconfNaviView).GetField("ContextMenuCustView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Descendants(view).OfType<PconfNaviView>().Single());
                Assert.Equal("Copy", menu.CommandManager.Commands["cmdCopy"].Text);
            });
        }

        // on the window thread, where the workbench an earlier test made lives, with its window shown
        private static void OnShownWorkbench(Action<MainForm> body)
        {
            WindowThread.Run(() =>
            {
                // the project factory fixes its product once per process; other tests' projects may have fixed it
                // first, so this test starts it afresh as the workbench's own process does and puts it back after
                FieldInfo instance = typeof(ProjectFactory).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
                FieldInfo product = typeof(ProjectFactory).GetField("_product", BindingFlags.NonPublic | BindingFlags.Static);
                object oldInstance = instance.GetValue(null), oldProduct = product.GetValue(null);
                instance.SetValue(null, null);
                ProjectFactory.ConfigureForProduct(ProductTypeEnum.SPConfig);
                MainForm view = Start();
                view.Show();
                try
                {
                    body(view);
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

        private static string NewDirectory()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void NewProjectIsSavedAsSplAndOpensAgain()
        {
            OnShownWorkbench(view =>
            {
                string dir = NewDirectory();
                // New, Save As and Open of the Project menu, each file dialog answered as a user does
                Assert.Equal(new[] { "file dialog" }, Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(dir, "Plant")));
                Assert.True(File.Exists(Path.Combine(dir, "Plant.spl")));
                Answer(() => MenuItem(view, "cmdSaveAs").PerformClick(), Path.Combine(dir, "Copy"));
                Assert.True(File.Exists(Path.Combine(dir, "Copy.spl")));
                Assert.StartsWith("Copy.spl - ", view.Text);
                Answer(() => MenuItem(view, "cmdOpen").PerformClick(), Path.Combine(dir, "Plant.spl"));
                Assert.StartsWith("Plant.spl - ", view.Text);
                Assert.Equal("Plant", WorkbenchSingleton.Instance.ActiveProjectContainer.Project.Name);
            });
        }

        [Fact]
        public void SearchForDevicesIsEnabledOnceAProjectIsOpen()
        {
            OnShownWorkbench(view =>
            {
                ProjectContainer container = WorkbenchSingleton.Instance.ActiveProjectContainer;
                if (container.Project != null)
                    container.CloseProject();
                Assert.False(MenuItem(view, "pconfSearchForDevices").Enabled);
                container.CreateProject("Plant", NewDirectory());
                Assert.True(MenuItem(view, "pconfSearchForDevices").Enabled);
                // the project's own node is selected, not a device: nothing to print
                Assert.False(MenuItem(view, "cmdPrintPreview").Enabled);
                container.CloseProject();
                Assert.False(MenuItem(view, "pconfSearchForDevices").Enabled);
            });
        }

        [Fact]
        public void PconfPanelAndItsDeviceTreeFillTheNavigator()
        {
            OnShownWorkbench(view =>
            {
                // a project made through the Project menu, which binds the panels' views
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                Application.DoEvents();
                Control navigator = Descendants(view).Single(x => x.Name == "uipNavigator");
                Control panel = Descendants(view).Single(x => x.Name == "uipPconfPanel");
                TreeView tree = Descendants(panel).OfType<TreeView>().Single(x => x.Name == "Pconf");
                Assert.True(panel.Visible && panel.Height > navigator.Height / 2, "panel " + panel.Height);
                Assert.True(tree.Width > navigator.Width / 2 && tree.Height > panel.Height / 2, "tree " + tree.Size);
            });
        }

        [Fact]
        public void ProjectThatDoesNotOpenShowsTheErrorWindowWithItsOkButton()
        {
            OnShownWorkbench(view =>
            {
                string file = Path.Combine(NewDirectory(), "Broken.spl");
                File.WriteAllText(file, "not a project");
                string shown = null;
                Assert.Equal(new[] { "file dialog", "frmExceptions" }, Answer(() => MenuItem(view, "cmdOpen").PerformClick(), file, form =>
                {
                    Control ok = (Control)form.AcceptButton, message = Descendants(form).OfType<Label>().Single();
                    // the OK button is laid out below the message, inside the window
                    shown = ok.Text + " " + (ok.Bottom <= form.ClientSize.Height && ok.Top > message.Parent.Bottom);
                }));
                Assert.Equal("OK True", shown);
            });
        }

        [Fact]
        public void SelectedPac3200GetsTheDeviceMenuWhoseReplacedEntriesAreDisposed()
        {
            OnShownWorkbench(view =>
            {
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                // a PAC3200 as the device search puts it into the project
                Project project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
                DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
                Application.DoEvents();
                TreeView tree = Descendants(view).OfType<TreeView>().Single(x => x.Name == "Pconf");
                TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(x => x.Text == "PAC3200");
                tree.SelectedNode = node;
                ToolStripMenuItem device = MainMenuItem(view, "cmdDevice");
                Assert.Contains("pconfDMConnect", device.DropDownItems.Cast<ToolStripItem>().Select(x => ((UICommand)x.Tag).Key));

                // selected again, the device menu is made anew: the entries it replaces go with their drop-down windows
                tree.SelectedNode = tree.Nodes[0];
                tree.SelectedNode = node;
                Assert.NotSame(device, MainMenuItem(view, "cmdDevice"));
                Assert.True(device.IsDisposed && device.DropDown.IsDisposed);
            });
        }

        // a PAC3200 as the device search puts it into the project, selected in the navigator
        private static TreeNode SelectedPac3200(MainForm view)
        {
            Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
            Project project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
            DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
            project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
            Application.DoEvents();
            TreeView tree = Descendants(view).OfType<TreeView>().Single(x => x.Name == "Pconf");
            tree.Focus();
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(x => x.Text == "PAC3200");
            Application.DoEvents();
            return tree.SelectedNode;
        }

        [Fact]
        public void DeviceGridOfTheSelectedPac3200FillsTheContentPanelAndTakesEdits()
        {
            OnShownWorkbench(view =>
            {
                SelectedPac3200(view);
                IDeviceParameterProvider parameters = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.DeviceList.Values.Single().DeviceConfig.ParameterProvider;
                PconfGridEXView gridView = Descendants(view).OfType<PconfGridEXView>().Single(x => x.Visible);
                Janus.Windows.GridEX.GridEX grid = gridView.View;
                Control content = Descendants(view).Single(x => x.Name == "uipContentContainer");
                Control toolbar = Descendants(gridView).Single(x => x.Name == "TopRebar1");
                // below the view's toolbar (and a group-by box shown earlier), as wide and as high as the content panel leaves it
                Assert.Equal(new System.Drawing.Point(0, 0) + content.ClientSize, new System.Drawing.Point(grid.Left, grid.Top) + grid.Size);
                Assert.InRange(grid.Top, toolbar.Bottom, toolbar.Bottom + 30);

                // the drop-down and check-box columns shown from the header menu's field chooser
                ShowByTheFieldChooser(gridView, "ParamVoltageConnectionType", "ParamCTTransformer");
                Assert.True(grid.Columns["ParamVoltageConnectionType"].Visible && grid.Columns["ParamCTTransformer"].Visible);
                Assert.Empty(Application.OpenForms.OfType<Janus.Windows.GridEX.GridEXFieldChooser>());
                // a value typed, chosen and unticked
                Edit(grid, "Name", box => box.Text = "Feeder 1");
                Edit(grid, "ParamVoltageConnectionType", box => ((ComboBox)box).SelectedIndex = ((ComboBox)box).SelectedIndex == 0 ? 1 : 0);
                Edit(grid, "ParamCTTransformer", null);
                Assert.Equal("Feeder 1", parameters.GetParameter("Name").Value);
                Assert.NotEqual("_3P4W", parameters.GetParameter("ParamVoltageConnectionType").Value.ToString());
                Assert.Equal(false, parameters.GetParameter("ParamCTTransformer").Value);
            });
        }

        // columns shown by a double click in the field chooser, opened and closed again by the grid's header menu
        private static void ShowByTheFieldChooser(PconfGridEXView gridView, params string[] keys)
        {
            RightClick(gridView.View, HeaderCenter(gridView.View, "Name"), gridView, "cmHeader", "cmdFieldChooser");
            ListBox hidden = Application.OpenForms.OfType<Janus.Windows.GridEX.GridEXFieldChooser>().Single().Controls.OfType<ListBox>().Single();
            // those still hidden (the grid keeps its columns' visibility for the process)
            foreach (Janus.Windows.GridEX.GridEXColumn column in hidden.Items.Cast<Janus.Windows.GridEX.GridEXColumn>().Where(x => keys.Contains(x.Key)).ToList())
            {
                hidden.SelectedItem = column;
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hidden, new object[] { EventArgs.Empty });
            }
            RightClick(gridView.View, HeaderCenter(gridView.View, "Name"), gridView, "cmHeader", "cmdFieldChooser");
        }

        [Fact]
        public void HeaderMenuOfTheDeviceGridSortsGroupsFitsAndRemovesItsColumn()
        {
            OnShownWorkbench(view =>
            {
                // two devices (the second is named PAC3200 (0)), both shown in the grid while the project is selected
                TreeNode first = SelectedPac3200(view);
                Project project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
                DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                IDeviceConfig second = DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info);
                project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, second, info, project.HWTree, project.HWTree.Root, null));
                first.TreeView.SelectedNode = first.TreeView.Nodes[0];
                Application.DoEvents();
                PconfGridEXView gridView = Descendants(view).OfType<PconfGridEXView>().Single(x => x.Visible);
                Janus.Windows.GridEX.GridEX grid = gridView.View;
                string device = grid.RootTable.Columns[0].Key, date = "ParamManufDate";
                Func<string> names = () => string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(x => x.Cells[device].Value));

                RightClick(grid, HeaderCenter(grid, device), gridView, "cmHeader", "cmdSortDescending");
                Assert.Equal("PAC3200 (0),PAC3200", names());
                RightClick(grid, HeaderCenter(grid, device), gridView, "cmHeader", "cmdSortAscending");
                Assert.Equal("PAC3200,PAC3200 (0)", names());

                // the group-by box, and the date column's header dragged onto it: one group (same date) above both
                RightClick(grid, HeaderCenter(grid, date), gridView, "cmHeader", "cmdGroupByBox");
                Control box = Descendants(gridView).OfType<Label>().Single(x => x.Visible && x.Text.StartsWith("Drag a column header"));
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, HeaderCenter(grid, date).X, HeaderCenter(grid, date).Y, 0);
                System.Drawing.Point drop = grid.PointToClient(box.PointToScreen(new System.Drawing.Point(box.Width / 2, box.Height / 2)));
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { press });
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, drop.X, drop.Y, 0) });
                Assert.Equal(",PAC3200,PAC3200 (0)", names());
                // its glyph collapses the group and expands it again
                System.Drawing.Rectangle group = grid.GetRowDisplayRectangle(0, false);
                foreach (string rows in new[] { "", ",PAC3200,PAC3200 (0)" })
                {
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, grid.RowHeadersWidth + 8, group.Y + group.Height / 2, 0);
                    foreach (string step in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                        typeof(Control).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
                    for (int i = 0; i < 5; i++)
                        Application.DoEvents();
                    Assert.Equal(rows, names());
                }

                // Best Fit fits the date column to its texts (at least its header's); Remove This Column hides it
                int width = grid.Columns[date].Width, text = TextRenderer.MeasureText(grid.Columns[date].HeaderText, grid.Font).Width;
                RightClick(grid, HeaderCenter(grid, date), gridView, "cmHeader", "cmdBestFit");
                Assert.InRange(grid.Columns[date].Width, text, Math.Max(text, width - 1));
                RightClick(grid, HeaderCenter(grid, date), gridView, "cmHeader", "cmdRemoveThisColumn");
                Assert.False(grid.Columns[date].Visible);
            });
        }

        [Fact]
        public void PropertiesPanelWidenedByItsEdgeShowsItsValuesWider()
        {
            OnShownWorkbench(view =>
            {
                SelectedPac3200(view);
                Control panel = Descendants(view).Single(x => x.Name == "uipPropertie");
                PropertyGrid properties = Descendants(panel).OfType<PropertyGrid>().Single();
                int width = panel.Width, grid = properties.Width;
                // its splitter, dragged 150 pixels to the left
                Splitter edge = panel.Parent.Controls.OfType<Splitter>().Single(x => x.Visible && x.Right == panel.Left);
                System.Drawing.Point start = new System.Drawing.Point(edge.Width / 2, edge.Height / 2);
                foreach (KeyValuePair<string, int> step in new Dictionary<string, int> { { "OnMouseDown", 0 }, { "OnMouseMove", -150 }, { "OnMouseUp", -150 } })
                    typeof(Control).GetMethod(step.Key, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edge, new object[] { new MouseEventArgs(MouseButtons.Left, 1, start.X + step.Value, start.Y, 0) });
                Application.DoEvents();
                Assert.Equal(width + 150, panel.Width);
                Assert.Equal(grid + 150, properties.Width);
            });
        }

        [Fact]
        public void RightClickOnTheDeviceOpensTheNavigatorMenuWhoseCopyAndPasteAddASecondPac3200OfTheSameIpAddressTheTraceWarnsOf()
        {
            OnShownWorkbench(view =>
            {
                TreeNode device = SelectedPac3200(view);
                TreeView tree = device.TreeView;
                object navigator = Descendants(view).OfType<PconfNaviView>().Single();
                Func<TreeNode, System.Drawing.Point> center = node => new System.Drawing.Point(node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2);
                // the navigator's menu alone (the tree has none of its own): Copy, then Paste on the project
                Assert.Null(tree.ContextMenuStrip);
                Assert.Equal(new[] { "cmdCut", "cmdCopy", "cmdPaste (disabled)", "cmdDelete" }, RightClick(tree, center(device), navigator, "ContextMenuCustView", "cmdCopy"));
                Application.DoEvents();
                RightClick(tree, center(tree.Nodes[0]), navigator, "ContextMenuCustView", "cmdPaste");
                Application.DoEvents();
                // given up again: with an owner, the workbench's clipboard poll on this thread asks it, and another thread reading X events may take the answer
                Clipboard.Clear();
                Assert.Equal(new[] { "PAC3200", "PAC3200 (0)" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(x => x.Text).Where(x => x.StartsWith("PAC")));
                // the project's rule and its severity, in words
                Assert.Contains("Warning: Two devices have the same IP address.", Descendants(view).OfType<TraceView>().Single().TableToShow.Rows.Cast<System.Data.DataRow>().Select(x => x["Type"] + ": " + x["Message"]));
            });
        }

        [Fact]
        public void CostCentersTimeFrameInPropertiesListsWordsAndThePickedTextStoresItsMember()
        {
            OnShownWorkbench(view =>
            {
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                Project project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
                var cc = new Siemens.Automation.PMC.Base.DOM.CostCenters.Costcenter("Hall", "");
                project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, cc, null));
                PropView properties = new PropView { DisplayedObjects = new object[] { cc } };
                GridItem root = properties.PropertyGrid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                GridItem item = root.GridItems.Cast<GridItem>().SelectMany(x => x.GridItems.Cast<GridItem>()).Single(x => x.Label == "Fixed Costs Time Frame");
                // the drop-down's list and the value shown, then the picked item set as .NET's grid sets it (Mono's asks the converter, which takes no text)
                Assert.Equal("One year: One year, Cost center validity", item.Value + ": " + string.Join(", ", item.PropertyDescriptor.Converter.GetStandardValues((System.ComponentModel.ITypeDescriptorContext)item).Cast<string>()));
                item.PropertyDescriptor.SetValue(properties.PropertyGrid.SelectedObject, "Cost center validity");
                Assert.Equal(Siemens.Automation.PMC.Base.DOM.CostCenters.Costcenter.FixedCostsTimeFrameEnum.ccValidity, cc.FixedCostsTimeFrame);
            });
        }

        [Fact]
        public void ClickBesideTheNavigatorsMenuClosesIt()
        {
            OnShownWorkbench(view =>
            {
                TreeNode device = SelectedPac3200(view);
                PconfNaviView navigator = Descendants(view).OfType<PconfNaviView>().Single();
                object janusMenu = typeof(PconfNaviView).GetField("ContextMenuCustView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(navigator);
                ContextMenuStrip menu = (ContextMenuStrip)janusMenu.GetType().GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(janusMenu);
                Control grid = Descendants(view).OfType<PconfGridEXView>().Single(x => x.Visible).View;
                System.Drawing.Point beside = grid.PointToScreen(new System.Drawing.Point(grid.Width / 2, 100));
                int ticks = 0;
                Timer timer = new Timer { Interval = 100 };
                // the mouse clicks the grid while the menu shows; a menu still open 3 seconds later is closed, failing the test
                timer.Tick += (sender, e) =>
                {
                    if (ticks++ == 2)
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", "mousemove " + beside.X + " " + beside.Y + " click 1") { UseShellExecute = false }).WaitForExit();
                    else if (ticks > 30)
                        menu.Close(ToolStripDropDownCloseReason.Keyboard);
                };
                timer.Start();
                using (timer)
                {
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, device.Bounds.X + 5, device.Bounds.Y + 5, 0);
                    foreach (string step in new[] { "OnMouseDown", "OnMouseUp" })
                        typeof(Control).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(device.TreeView, new object[] { click });
                }
                Assert.InRange(ticks, 3, 30);
            });
        }

        // a value given to a cell of the grid's first row as a user does: the cell made current (the grid scrolls to it),
        // its editor changed and the edit ended (a check box clicked)
        private static void Edit(Janus.Windows.GridEX.GridEX grid, string key, Action<Control> change)
        {
            grid.CurrentCell = grid.Rows[0].Cells[key];
            if (change == null)
            {
                System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(grid.CurrentCell.ColumnIndex, 0, false);
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                foreach (string step in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
            }
            else
            {
                grid.BeginEdit(true);
                change(grid.EditingControl);
                grid.EndEdit();
            }
            // the presenter writes the value once the grid's messages are handled
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static System.Drawing.Point HeaderCenter(Janus.Windows.GridEX.GridEX grid, string key)
        {
            System.Drawing.Rectangle header = grid.GetCellDisplayRectangle(grid.Columns[key].Index, -1, false);
            return new System.Drawing.Point(header.X + header.Width / 2, header.Y + header.Height / 2);
        }

        // a right click at a point of the control, as the mouse gives it; while the context menu it opens shows (the
        // UIContextMenu in the given field of its owner), the entry of the command is clicked; gives the menu's entries
        private static List<string> RightClick(Control control, System.Drawing.Point at, object owner, string menuField, string command)
        {
            object janusMenu = owner.GetType().GetField(menuField, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy).GetValue(owner)
                ?? owner.GetType().BaseType.GetField(menuField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            ContextMenuStrip menu = (ContextMenuStrip)janusMenu.GetType().GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(janusMenu);
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (!menu.Visible)
                    return;
                timer.Stop();
                shown.AddRange(menu.Items.Cast<ToolStripItem>().Where(x => x.Visible && x.Tag is UICommand).Select(x => ((UICommand)x.Tag).Key + (x.Enabled ? "" : " (disabled)")));
                menu.Items.Cast<ToolStripItem>().Single(x => x.Tag is UICommand && ((UICommand)x.Tag).Key == command).PerformClick();
            };
            timer.Start();
            try
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
            }
            finally
            {
                timer.Dispose();
            }
            Assert.False(menu.Visible);
            return shown;
        }

        private static int s_ID = 23000;

        // the stand-in's PAC3200 (password 1234) in a new project, as the device search puts it there, selected and
        // connected through the Device menu (after the given set-up of the device and its configuration)
        private static ModbusDevice ConnectedPac3200(MainForm view, out IDeviceConfig config, Action<ModbusDevice, IDeviceConfig> setUp = null)
        {
            ModbusDevice device = Part003SeaTests.Pac3200();
            device.DeviceIdentification[2] = "FW V\u0002\u0000\u0001"; // the firmware 026 takes
            device.HoldingRegisters[63010] = 1;
            device.PasswordRegister = 65294;
            device.Password = 1234;
            Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
            Project project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
            DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
            config = DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info);
            config.ParameterProvider.SetParameter("ParamIpAddress", (object)System.Net.IPAddress.Loopback);
            SEAConnection connection = (SEAConnection)config.Connection;
            connection.Port = (ushort)device.Port;
            connection.UnitAddress = 1;
            project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, config, info, project.HWTree, project.HWTree.Root, null));
            config.ID = System.Threading.Interlocked.Increment(ref s_ID); // runtimes are kept by ID for the process
            setUp?.Invoke(device, config);
            Application.DoEvents();
            TreeView tree = Descendants(view).OfType<TreeView>().Single(x => x.Name == "Pconf");
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(x => x.Text == "PAC3200");
            Assert.Equal(new[] { "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMConnect").PerformClick(), null));
            Assert.Equal(DeviceOnlineStateEnum.Online, config.OnlineDevice.State);
            return device;
        }

        private static ToolStripMenuItem DeviceMenuItem(MainForm view, string key)
        {
            return MainMenuItem(view, "cmdDevice").DropDownItems.OfType<ToolStripMenuItem>().Single(x => ((UICommand)x.Tag).Key == key);
        }

        [Fact]
        public void ProjectOfAConnectedPac3200ClosesAfterItsDisconnect()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                using (ConnectedPac3200(view, out config))
                {
                    string file = Path.Combine(WorkbenchSingleton.Instance.ActiveProjectContainer.Path, "Plant.spl");
                    // the disconnect question (Yes), its end and the question to save (Yes): a quick disconnect ends
                    // before its blocking dialog shows, which then still closes
                    Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm", "MessageBoxForm" }, Answer(() => MenuItem(view, "cmdClose").PerformClick(), null));
                    Assert.Null(WorkbenchSingleton.Instance.ActiveProjectContainer.Project);
                    Assert.NotEqual(DeviceOnlineStateEnum.Online, config.OnlineDevice.State);
                    // the closed project's entries leave the Device menu; opened again and connected, they come back
                    Assert.DoesNotContain(MainMenuItem(view, "cmdDevice").DropDownItems.Cast<ToolStripItem>(), x => ((UICommand)x.Tag).Key.StartsWith("pconf"));
                    Answer(() => MenuItem(view, "cmdOpen").PerformClick(), file);
                    // the device under the ID its first connect had, as in a project the workbench numbered itself
                    WorkbenchSingleton.Instance.ActiveProjectContainer.Project.DeviceList.Values.Single().DeviceConfig.ID = config.ID;
                    TreeView tree = Descendants(view).OfType<TreeView>().Single(x => x.Name == "Pconf");
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(x => x.Text == "PAC3200");
                    Assert.Equal(new[] { "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMConnect").PerformClick(), null));
                    Assert.True(DeviceMenuItem(view, "pconfDMDisconnect").Enabled);
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        [Fact]
        public void DisconnectOfTheDeviceMenuTakesThePac3200OfflineAndItsConnectReachesItAgain()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                using (ModbusDevice device = ConnectedPac3200(view, out config))
                {
                    TreeNode node = Descendants(view).OfType<TreeView>().Single(x => x.Name == "Pconf").SelectedNode;
                    Func<bool> session = () => System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Any(x => x.RemoteEndPoint.Port == device.Port && x.State == System.Net.NetworkInformation.TcpState.Established);
                    Assert.True(session());
                    // the question (Yes) and its end (OK): the stand-in's session ends, Connect is offered again
                    Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMDisconnect").PerformClick(), null));
                    Assert.Equal(DeviceOnlineStateEnum.Offline, config.OnlineDevice.State);
                    Assert.False(session());
                    Assert.True(DeviceMenuItem(view, "pconfDMConnect").Enabled);
                    // the navigator shows the device off line once the presenter has handled the state change
                    for (int i = 0; i < 500 && node.StateImageIndex != 1; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    Assert.Equal(1, node.StateImageIndex);
                    Assert.Equal(new[] { "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMConnect").PerformClick(), null));
                    Assert.Equal(DeviceOnlineStateEnum.Online, config.OnlineDevice.State);
                    Assert.True(session());
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        [Fact]
        public void ChangePasswordOfTheDeviceMenuOpenWhileTheMenuIsMadeAnewAfterAnUploadReachesTheDevice()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                using (ModbusDevice device = ConnectedPac3200(view, out config))
                {
                    // Upload: its question (Yes) and its end (OK)
                    Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMUploadConfiguration").PerformClick(), null));
                    ToolStripMenuItem menu = MainMenuItem(view, "cmdDevice"), online = DeviceMenuItem(view, "pconfDMOnlineServices");
                    ToolStripItem changePassword = online.DropDownItems.Cast<ToolStripItem>().Single(x => ((UICommand)x.Tag).Key == "pconfDMResetPassword");
                    menu.ShowDropDown();
                    online.ShowDropDown();
                    // the device's configuration changes on a worker thread as an upload's does (the value set, then one
                    // change event, which the project and its tree don't get): the grid is updated and the Device menu is
                    // made anew while its drop-down is open, which stays as it is until it closes
                    System.Threading.Tasks.Task change = System.Threading.Tasks.Task.Run(() =>
                    {
                        config.ParameterProvider.GetParameter("ParamDispContrast").Value = (UInt64)5;
                        ((Siemens.Automation.PMC.Base.Driver.Util.DeviceParameterProvider)config.ParameterProvider).FireChangedConfiguration(new Siemens.Automation.PMC.Base.Datatypes.Events.ParameterProviderChangedEventArgs(false));
                    });
                    for (int i = 0; i < 10 || !change.IsCompleted; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    change.Wait();
                    Assert.Same(menu, MainMenuItem(view, "cmdDevice"));
                    Assert.True(online.DropDown.Visible);

                    string refused = "";
                    // the open drop-down's Change Password: its dialog (old, new and confirmed password) and its end (OK)
                    Assert.Equal(new[] { "SetPasswordDialog", "MessageBoxForm" }, Answer(() => changePassword.PerformClick(), null, form =>
                    {
                        foreach (MaskedTextBox box in Descendants(form).OfType<MaskedTextBox>())
                        {
                            // the boxes' digit mask refuses letters, digits go through
                            box.Text = "abc";
                            refused += box.Text;
                            box.Text = box.Name == "oldPwd_txtBox" ? "1234" : "5678";
                        }
                    }));
                    Assert.Equal("", refused);
                    Assert.Equal(new ushort[] { 1234, 5678 }, new[] { device.HoldingRegisters[65295], device.HoldingRegisters[65297] });
                    // closed, it is made anew: the replaced entries go with their drop-down windows
                    Application.DoEvents();
                    Assert.NotSame(menu, MainMenuItem(view, "cmdDevice"));
                    Assert.True(menu.IsDisposed && online.DropDown.IsDisposed);
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        [Fact]
        public void PropertiesShowTheProtocolOfANewPac3200()
        {
            OnShownWorkbench(view =>
            {
                // before any Upload: the default protocol (SEAbus) by its text, as the list of the row names it
                SelectedPac3200(view);
                PropertyGrid properties = Descendants(Descendants(view).Single(x => x.Name == "uipPropertie")).OfType<PropertyGrid>().Single();
                Assert.Equal("SEAbus TCP", Shown(properties.SelectedObject, "ParamProtocol"));
            });
        }

        [Fact]
        public void PropertiesShowTheUploadedProtocolAndCurrentTransformerStateRightAfterTheUpload()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                using (ModbusDevice device = ConnectedPac3200(view, out config))
                {
                    // Upload: its question (Yes) and its end (OK); the stand-in's protocol 0 (Modbus TCP) and current
                    // transformer 0 (No) replace the defaults (SEAbus, Yes), and the rows show them right after it
                    Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMUploadConfiguration").PerformClick(), null));
                    Application.DoEvents();
                    PropertyGrid properties = Descendants(Descendants(view).Single(x => x.Name == "uipPropertie")).OfType<PropertyGrid>().Single();
                    Assert.Equal("Modbus TCP", Shown(properties.SelectedObject, "ParamProtocol"));
                    Assert.True(ReadOnly(properties.SelectedObject, "ParamCTSecondary"));
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        [Fact]
        public void RatedInputVoltageAndCurrentWithoutTransformersAreUploadedAndDownloadedUnchanged()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                // the device: no voltage transformer at 230 V (230/230), no current transformer at 1 A (1/1); the project's
                // device a voltage transformer 230/230, which the connect writes into the device's primary and secondary
                using (ModbusDevice device = ConnectedPac3200(view, out config, (d, c) =>
                {
                    d.HoldingRegisters[50006] = d.HoldingRegisters[50008] = 230;
                    d.HoldingRegisters[50012] = d.HoldingRegisters[50014] = 1;
                    c.ParameterProvider.SetParameter("ParamPTTransformer", (object)true);
                    c.ParameterProvider.SetParameter("ParamPTPrimary", (object)(UInt64)230);
                    c.ParameterProvider.SetParameter("ParamPTSecondary", (object)(UInt64)230);
                }))
                {
                    // Upload: its question (Yes) and its end (OK); the rows show the device's voltage and current
                    Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMUploadConfiguration").PerformClick(), null));
                    Application.DoEvents();
                    PropertyGrid properties = Descendants(Descendants(view).Single(x => x.Name == "uipPropertie")).OfType<PropertyGrid>().Single();
                    Assert.Equal(new[] { "230", "1" }, new[] { Shown(properties.SelectedObject, "ParamMeasuredVoltage"), Shown(properties.SelectedObject, "ParamMeasuredCurrent") });
                    // Update Configuration with no edit: the password, its question (Yes) and its end (OK) write them back as they were
                    Assert.Equal(new[] { "PasswordDialog", "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMDownloadConfiguration").PerformClick(), null, form =>
                    {
                        foreach (TextBox box in Descendants(form).OfType<TextBox>())
                            box.Text = "1234";
                    }));
                    Assert.Equal(new ushort[] { 230, 230, 1, 1 }, new[] { device.HoldingRegisters[50006], device.HoldingRegisters[50008], device.HoldingRegisters[50012], device.HoldingRegisters[50014] });
                    // disconnected as a user does, which ends the password session the download began
                    Answer(() => DeviceMenuItem(view, "pconfDMDisconnect").PerformClick(), null);
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        [Fact]
        public void RatedInputVoltageTypedWithoutAVoltageTransformerIsDownloadedAndWithOneItsPrimaryAndSecondaryAreEditable()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                using (ModbusDevice device = ConnectedPac3200(view, out config))
                {
                    PropertyGrid properties = Descendants(Descendants(view).Single(x => x.Name == "uipPropertie")).OfType<PropertyGrid>().Single();
                    PconfGridEXView gridView = Descendants(view).OfType<PconfGridEXView>().Single(x => x.Visible);
                    ShowByTheFieldChooser(gridView, "ParamPTTransformer", "ParamMeasuredVoltage", "ParamPTPrimary", "ParamPTSecondary");
                    // Voltage transformer No: the rated input voltage is editable, and 110 typed goes into primary and secondary both
                    Assert.False(ReadOnly(properties.SelectedObject, "ParamMeasuredVoltage"));
                    Edit(gridView.View, "ParamMeasuredVoltage", box => box.Text = "110");
                    Assert.Equal(new[] { "PasswordDialog", "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMDownloadConfiguration").PerformClick(), null, form =>
                    {
                        foreach (TextBox box in Descendants(form).OfType<TextBox>())
                            box.Text = "1234";
                    }));
                    Assert.Equal(new ushort[] { 110, 110 }, new[] { device.HoldingRegisters[50006], device.HoldingRegisters[50008] });
                    // Yes: primary and secondary start at the rated voltage and are editable, the primary from the secondary up,
                    // the secondary up to the primary
                    Edit(gridView.View, "ParamPTTransformer", null);
                    Assert.Equal(new bool?[] { true, false, false }, new[] { "ParamMeasuredVoltage", "ParamPTPrimary", "ParamPTSecondary" }.Select(x => ReadOnly(properties.SelectedObject, x)));
                    Func<string, string> range = key => string.Join("..", config.ParameterProvider.GetParameter(key).StateProvider.Range);
                    Assert.Equal(new[] { "110..999999", "1..110" }, new[] { range("ParamPTPrimary"), range("ParamPTSecondary") });
                    Answer(() => DeviceMenuItem(view, "pconfDMDisconnect").PerformClick(), null);
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        private static bool? ReadOnly(object table, string key)
        {
            foreach (System.ComponentModel.PropertyDescriptor property in System.ComponentModel.TypeDescriptor.GetProperties(table))
            {
                bool? readOnly = (property as PropertyCollection.PropertySpecDescriptor)?.Key == key ? property.IsReadOnly : property.GetValue(table) is PropertyCollection ? ReadOnly(property.GetValue(table), key) : null;
                if (readOnly != null)
                    return readOnly;
            }
            return null;
        }

        [Fact]
        public void VoltageConnectionTypePickedInTheGridsComboIsDownloadedAndShownByItsText()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                using (ModbusDevice device = ConnectedPac3200(view, out config))
                {
                    PconfGridEXView gridView = Descendants(view).OfType<PconfGridEXView>().Single(x => x.Visible);
                    ShowByTheFieldChooser(gridView, "ParamVoltageConnectionType");
                    // the combo's last entry (_1P2W), then Update Configuration: the password, its question (Yes) and its end (OK)
                    Edit(gridView.View, "ParamVoltageConnectionType", box => ((ComboBox)box).SelectedIndex = 4);
                    Assert.Equal(new[] { "PasswordDialog", "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMDownloadConfiguration").PerformClick(), null, form =>
                    {
                        foreach (TextBox box in Descendants(form).OfType<TextBox>())
                            box.Text = "1234";
                    }));
                    Assert.Equal(4, device.HoldingRegisters[50002]);
                    PropertyGrid properties = Descendants(Descendants(view).Single(x => x.Name == "uipPropertie")).OfType<PropertyGrid>().Single();
                    Assert.Equal("1 phase, 2 wires (1P2W)", Shown(properties.SelectedObject, "ParamVoltageConnectionType"));
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        [Fact]
        public void VoltageConnectionTypeComboOpenedAndLeftWithoutAPickKeepsItsValue()
        {
            OnShownWorkbench(view =>
            {
                SelectedPac3200(view);
                IDeviceParameter parameter = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.DeviceList.Values.Single().DeviceConfig.ParameterProvider.GetParameter("ParamVoltageConnectionType");
                parameter.Value = Enum.Parse(parameter.PropertyType, "_1P2W");
                PconfGridEXView gridView = Descendants(view).OfType<PconfGridEXView>().Single(x => x.Visible);
                ShowByTheFieldChooser(gridView, "ParamVoltageConnectionType");
                Application.DoEvents();
                object shown = gridView.View.Rows[0].Cells["ParamVoltageConnectionType"].Value;
                // the combo lists the texts the cells show, opens at its first entry (the cell holds the text, the list the numbers) and is left as it opened
                Edit(gridView.View, "ParamVoltageConnectionType", box => Assert.Equal("3 phases, 4 wires (3P4W) 1 phase, 2 wires (1P2W)", box.Text + " " + ((ComboBox)box).Items.Cast<object>().Select(((ComboBox)box).GetItemText).Last()));
                Assert.Equal("_1P2W", parameter.Value.ToString());
                Assert.Equal(shown, gridView.View.Rows[0].Cells["ParamVoltageConnectionType"].Value);
            });
        }

        [Fact]
        public void VoltageConnectionTypesFirstEntryPickedInTheComboIsDownloaded()
        {
            OnShownWorkbench(view =>
            {
                IDeviceConfig config;
                using (ModbusDevice device = ConnectedPac3200(view, out config))
                {
                    device.HoldingRegisters[50002] = 4;
                    IDeviceParameter parameter = config.ParameterProvider.GetParameter("ParamVoltageConnectionType");
                    parameter.Value = Enum.Parse(parameter.PropertyType, "_1P2W");
                    PconfGridEXView gridView = Descendants(view).OfType<PconfGridEXView>().Single(x => x.Visible);
                    ShowByTheFieldChooser(gridView, "ParamVoltageConnectionType");
                    Application.DoEvents();
                    // at 1P2W the combo opens at its first entry, 3P4W, which the user picks in its list
                    Edit(gridView.View, "ParamVoltageConnectionType", box =>
                    {
                        Assert.Equal("3 phases, 4 wires (3P4W)", box.Text);
                        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                    });
                    Assert.Equal("_3P4W", parameter.Value.ToString());
                    Assert.Equal(new[] { "PasswordDialog", "MessageBoxForm", "MessageBoxForm" }, Answer(() => DeviceMenuItem(view, "pconfDMDownloadConfiguration").PerformClick(), null, form =>
                    {
                        foreach (TextBox box in Descendants(form).OfType<TextBox>())
                            box.Text = "1234";
                    }));
                    Assert.Equal(0, device.HoldingRegisters[50002]);
                    // disconnected as a user does, which ends the password session the download began
                    Answer(() => DeviceMenuItem(view, "pconfDMDisconnect").PerformClick(), null);
                    Answer(() => MenuItem(view, "cmdClose").PerformClick(), null);
                }
            });
        }

        // the text the Properties panel shows for a parameter (a grouped one in its group's nested table)
        private static string Shown(object table, string key)
        {
            foreach (System.ComponentModel.PropertyDescriptor property in System.ComponentModel.TypeDescriptor.GetProperties(table))
            {
                object value = property.GetValue(table);
                string shown = (property as PropertyCollection.PropertySpecDescriptor)?.Key == key ? property.Converter.ConvertToString(value) : value is PropertyCollection ? Shown(value, key) : null;
                if (shown != null)
                    return shown;
            }
            return null;
        }

        private static ToolStripMenuItem MainMenuItem(MainForm view, string key)
        {
            UICommandBar bar = Descendants(view).OfType<UICommandBar>().Single(x => x.Key == "PconfMainMenu");
            return bar.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(x => ((UICommand)x.Tag).Key == key);
        }

        // the entry of the shown Project menu (command bar PconfMainMenu) for a command
        private static ToolStripItem MenuItem(MainForm view, string key)
        {
            ToolStripMenuItem project = MainMenuItem(view, "cmdProject");
            return project.DropDownItems.Cast<ToolStripItem>().Single(x => x.Tag is UICommand && ((UICommand)x.Tag).Key == key);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

        // runs a step that opens modal windows on this thread and answers each: a file dialog's file name box gets the
        // file name, another window is looked at, then the window's accept button is clicked (else it is closed); gives
        // the windows' kinds (a file dialog by its own) and what went wrong looking
        private static List<string> Answer(Action step, string fileName, Action<Form> look = null)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // a device action's blocking dialog closes by itself when the action ends
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible && !(x is BlockingDialog));
                if (form == null)
                    return;
                ComboBox name = Descendants(form).OfType<ComboBox>().FirstOrDefault(x => x.DropDownStyle == ComboBoxStyle.DropDown);
                shown.Add(name != null ? "file dialog" : form.GetType().Name);
                try
                {
                    if (name != null)
                        name.Text = fileName;
                    else
                        look?.Invoke(form);
                }
                catch (Exception x)
                {
                    shown.Add(x.Message);
                }
                if (form.AcceptButton != null)
                    form.AcceptButton.PerformClick();
                else
                    form.Close();
            };
            timer.Start();
            try
            {
                step();
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }

        [Fact]
        public void DeviceCommandsGetTheirStrategies()
        {
            // on the window thread, where the workbench an earlier test made lives
            WindowThread.Run(() =>
            {
                Start();
                Assert.Equal("ConnectStrategy", PconfStrategyProvider.getStrategy("pconfToolbarConnect", null, null).GetType().Name);
                Assert.Equal("UploadConfigurationStrategy", PconfStrategyProvider.getStrategy("pconfToolbarUploadConfiguration", null, null).GetType().Name);
                Assert.Equal("DownloadConfigurationStrategy", PconfStrategyProvider.getStrategy("pconfDMDownloadConfiguration", null, null).GetType().Name);
                Assert.Equal("ResetCountersStrategy", PconfStrategyProvider.getStrategy("pconfDMResetCounters", null, null).GetType().Name);
                Assert.Equal("ResetPasswordStrategy", PconfStrategyProvider.getStrategy("pconfDMResetPassword", null, null).GetType().Name);
                Assert.Equal("DisconnectStrategy", PconfStrategyProvider.getStrategy("ClosingDisconnect", null, null).GetType().Name);
            });
        }

        [Fact]
        public void TracePanelsToolbarShowsItsCommandsCaptions()
        {
            OnShownWorkbench(view =>
            {
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                Application.DoEvents();
                // the trace view's filter buttons, captioned from its .resx (the stand-in shows a command's key without one)
                UICommandBar bar = Descendants(Descendants(view).OfType<TraceView>().Single()).OfType<UICommandBar>().Single(x => x.Key == "ToolBar");
                Assert.Equal(new[] { "Errors", "Warnings", "Custom Filter" }, bar.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Where(x => x.Tag is UICommand).Select(x => x.Text));
            });
        }

        [Fact]
        public void TracePanelsFiltersShowItsErrorsItsWarningsAndTheRowsOfAConditionTypedInItsEditor()
        {
            OnShownWorkbench(view =>
            {
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                TraceView trace = Descendants(view).OfType<TraceView>().Single();
                // an error and a warning as the trace presenter lists broken rules (their severity in TypeID)
                trace.TableToShow.Rows.Add(1, 1, "Error", DateTime.Now.AddMinutes(-1), "E");
                trace.TableToShow.Rows.Add(1, 3, "Warn", DateTime.Now, "W");
                ToolStrip bar = Descendants(trace).OfType<UICommandBar>().Single(x => x.Key == "ToolBar").Controls.OfType<ToolStrip>().Single();
                Janus.Windows.FilterEditor.FilterEditor editor = Descendants(trace).OfType<Janus.Windows.FilterEditor.FilterEditor>().Single();
                Func<string, string> click = key =>
                {
                    bar.Items.Cast<ToolStripItem>().Single(x => x.Tag is UICommand && ((UICommand)x.Tag).Key == key).PerformClick();
                    Application.DoEvents();
                    return string.Join(" ", trace.GridEx.GetRows().Select(x => x.Cells["Type"].Value));
                };
                // the editor is hidden until the custom filter, so nothing covers the toolbar
                Assert.False(editor.Visible);
                Assert.Equal("Error", click("cmdTraceError"));
                Assert.Equal("Warn", click("cmdTraceWarning"));
                Assert.Equal("Warn Error", click("cmdTraceCustom"));
                Assert.True(editor.Visible);
                Assert.True(editor.Top >= Descendants(trace).Single(x => x.Name == "TopRebar1").Bottom);
                // a condition made in the editor: column, operator (Equal) and value
                Descendants(editor).OfType<ComboBox>().First().SelectedItem = trace.GridEx.RootTable.Columns["Type"];
                Descendants(editor).OfType<TextBox>().Single().Text = "Warn";
                Application.DoEvents();
                Assert.Equal("Warn", string.Join(" ", trace.GridEx.GetRows().Select(x => x.Cells["Type"].Value)));
                Assert.Equal("Warn Error", click("cmdTraceCustom"));
                Assert.False(editor.Visible);
            });
        }

        [Fact]
        public void TraceListsOnlyTheRulesOfAProjectCreatedInPlaceOfAnOpenOne()
        {
            OnShownWorkbench(view =>
            {
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                Project project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
                DriverInfo info = DeviceDriverFactory.Instance.DeviceDrivers.Keys.Single(d => d.DriverGuid == PAC3200DeviceDriver.DeviceDriverGuidPAC3200 && d.DeviceType == DeviceEntityTypeEnum.MeasuringDevice);
                // two new PAC3200 of the same IP address, which the trace warns of
                for (int i = 0; i < 2; i++)
                    project.CommandManager.ExecuteCommand(new CmdCreateDeviceAndCreateNode(project, DeviceDriverFactory.Instance[info].GetNewDeviceConfig(info), info, project.HWTree, project.HWTree.Root, null));
                System.Data.DataTable rows = Descendants(view).OfType<TraceView>().Single().TableToShow;
                Assert.NotEmpty(rows.Rows);
                // an empty project created while that one is open replaces it
                WorkbenchSingleton.Instance.ActiveProjectContainer.CreateProject("Other", NewDirectory());
                Assert.Empty(rows.Rows);
            });
        }

        [Fact]
        public void LogMessageOfADownloadIsShownInTheTracePanel()
        {
            OnShownWorkbench(view =>
            {
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                TracePresenter presenter = (TracePresenter)WorkbenchSingleton.Instance.ActiveProjectContainer.PresenterFactory.getPresenter(PresenterFactory.PresenterType.TracePresenter);
                // the download listener passes the server's messages on from a worker thread
                var worker = new System.Threading.Thread(() => presenter.AddLogMessage(new Siemens.Automation.PMC.Base.Datatypes.RuntimeData.LogMessage(
                    "Download started", "server", Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageCategoryTypeEnum.Info)));
                worker.Start();
                for (int i = 0; i < 500 && !worker.Join(10); i++)
                    Application.DoEvents();
                ListView log = Descendants(Descendants(view).OfType<TraceView>().Single()).OfType<ListView>().Single();
                Assert.True(log.Visible);
                Assert.Equal("Download started", log.Items.Cast<ListViewItem>().Single().SubItems[2].Text);
            });
        }

        [Fact]
        public void ExportsDeleteCommandIsOnAgainOnceItsOutputFileBoxIsLeftForTheGrid()
        {
            OnShownWorkbench(view =>
            {
                Answer(() => MenuItem(view, "cmdNew").PerformClick(), Path.Combine(NewDirectory(), "Plant"));
                Project project = WorkbenchSingleton.Instance.ActiveProjectContainer.Project;
                var task = new Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA.DataExportATask("export", "");
                project.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(project, task, null));
                using (var dialog = new Siemens.Automation.PMC.Client.Base.Gui.Workbench.Dialogs.ExportDA(task))
                {
                    dialog.Show();
                    UICommand delete = (UICommand)dialog.GetType().GetField("cmdDeleteMP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    // the user types in the output file box, then goes to the measuring point grid to delete a row
                    dialog.ActiveControl = Descendants(dialog).Single(x => x.Name == "edtOutputFile");
                    dialog.ActiveControl = Descendants(dialog).Single(x => x.Name == "gridEXMPList");
                    Application.DoEvents();
                    Assert.Equal(Janus.Windows.UI.InheritableBoolean.True, delete.Enabled);
                }
            });
        }

        [Fact]
        public void MenuAndToolbarEntriesAddedForAModuleWithoutEntriesYetAreTaken()
        {
            WindowThread.Run(() =>
            {
                CommandController commands = Start().CommandController;
                MenuEntry menuEntry = new MenuEntry(null);
                menuEntry.Key = "testWorkspaceMenuEntry";
                ToolbarEntry toolbarEntry = new ToolbarEntry(null);
                toolbarEntry.Key = "testWorkspaceToolbarEntry";
                // a module no panel has given entries yet
                Assert.Null(Record.Exception(() => commands.AddMenuCommands(BasePanelPresenter.NavigationPanels.Workspace, new List<MenuEntry> { menuEntry }, false)));
                Assert.Null(Record.Exception(() => commands.AddToolbarCommands(BasePanelPresenter.NavigationPanels.Workspace, new List<ToolbarEntry> { toolbarEntry }, false)));
                commands.RemoveMenuCommands(BasePanelPresenter.NavigationPanels.Workspace, new List<string> { menuEntry.Key });
                commands.RemoveToolbarCommands(BasePanelPresenter.NavigationPanels.Workspace, new List<string> { toolbarEntry.Key });
            });
        }

        [Fact]
        public void RecentProjectsAreListedMostRecentFirstInTheirOwnSection()
        {
            WorkbenchSingleton.ClientMode = WorkbenchSingleton.ClientModeEnum.Powerconfig;
            string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SENTRON powerconfig", "spl.config");
            if (File.Exists(config))
                File.Delete(config);
            // a setting under the same key as the first recent project
            ConfigSettings.WriteSetting("File1", "kept");
            foreach (string name in new[] { "a", "b", "c", "d", "e", "f", "c" })
                ConfigSettings.SaveMruEntry(name + ".spl");
            NameValueCollection recent = ConfigSettings.LoadMruEntries();
            Assert.Equal(new[] { "c.spl", "f.spl", "e.spl", "d.spl", "b.spl" }, recent.AllKeys.Select(x => recent[x]));
            Assert.Equal("kept", ConfigSettings.ReadSetting("File1"));
        }

        [Fact]
        public void SelectedRowsEnumerateAsDictionaryEntries()
        {
            CustomCollection rows = new CustomCollection();
            rows.Add(7, "PAC3200");
            Assert.Equal(new[] { new DictionaryEntry(7, "PAC3200") }, ((IDictionary)rows).Cast<DictionaryEntry>());
        }

        [Fact]
        public void Pac3200NodeCopiedForAnotherClientIsReadBackThere()
        {
            OnShownWorkbench(view =>
            {
                TreeNode node = SelectedPac3200(view);
                // streamed as the copying client puts it on the clipboard, read with the binder of the client that pastes it
                ArrayList copied = new ArrayList { new ArrayList { node.Tag } };
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, copied);
                stream.Position = 0;
                formatter.Binder = (System.Runtime.Serialization.SerializationBinder)Activator.CreateInstance(typeof(ConfigSettings).Assembly.GetType("Siemens.Automation.PMC.Client.Base.Gui.Common.TransferContainer+InterProcessDataBinder"), true);
                ArrayList pasted = (ArrayList)formatter.Deserialize(stream);
                Assert.Equal(node.Text, ((Siemens.Automation.PMC.Base.DOM.Framework.Tree.BaseNode)((ArrayList)pasted[0])[0]).Data.Name);
            });
        }
    }
}
