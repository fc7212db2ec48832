using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.PowerConfig;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>
    /// The main window's Device and Edit menus and its gateway topology. The window is built in an application domain of its own, so the
    /// singletons it sets up stay out of the other tests.
    /// </summary>
    public class Part030DeviceMenuTests
    {
        [Fact]
        public void DeviceMenuOfASelectedPac2200ShowsOnlyItsFamilysActions()
        {
            // not unloaded: Mono's unload of a domain that ran windows can bring the process down later
            var domain = AppDomain.CreateDomain("Part030DeviceMenu" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("True False", runner.SelectPac2200());
        }

        [Fact]
        public void SavedProjectIsListedInTheRecentProjectsMenuAndOpensFromIt()
        {
            var domain = AppDomain.CreateDomain("Part030Recent" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Plant (file) | Meter1", runner.OpenRecentProject());
        }

        [Fact]
        public void DeviceCutAndPastedOntoTheProjectNodeByTheEditMenuComesBelowIt()
        {
            var domain = AppDomain.CreateDomain("Part030EditMenu" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("True Meter1", runner.CutAndPasteOntoTheProjectNode());
        }

        [Fact]
        public void DeviceDroppedOntoAGatewayInTheGatewayTopologyComesBelowIt()
        {
            var domain = AppDomain.CreateDomain("Part030GatewayDrop" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Move COM800", runner.DropBreakerOntoGateway());
        }

        [Fact]
        public void SearchedDeviceDraggedOverTheTopOfAGatewayTopologyRowIsMarkedAboveIt()
        {
            var domain = AppDomain.CreateDomain("Part030SearchMarker" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Copy True False", runner.DragSearchedDeviceOverTopOfTopologyRow());
        }

        [Fact]
        public void DeviceRenamedInTheProjectTreeToATakenNameIsRefusedWithTheError()
        {
            var domain = AppDomain.CreateDomain("Part030RenameTaken" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal(string.Format(Siemens.Automation.PMC.Properties.Resource.ErrorMsgDeviceNotUnique_CAT_MESSAGE, "Meter1") + " | Meter1,Meter2", runner.RenameToTakenName());
        }

        [Fact]
        public void LibraryDeviceDroppedOntoAFolderOfTheProjectTreeLandsInIt()
        {
            var domain = AppDomain.CreateDomain("Part030LibraryDrop" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("True Copy F1", runner.DropLibraryDeviceOntoFolder());
        }

        [Fact]
        public void DeviceDraggedOntoAnotherFolderMovesThereAndUndoBringsItBack()
        {
            var domain = AppDomain.CreateDomain("Part030ProjectMove" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Move F2 Undo Move item F1", runner.MoveDeviceToOtherFolderAndUndo());
        }

        [Fact]
        public void TypedLettersFilterTheProjectTreeAndGatewayTopologyAndEscapeShowsAllAgain()
        {
            var domain = AppDomain.CreateDomain("Part030TreeFilter" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Project,Breaker1 3 Breaker1 2", runner.FilterTreesByTyping());
        }

        [Fact]
        public void GatewayTopologyAddressesButtonShowsEachDevicesAddressBelowIt()
        {
            var domain = AppDomain.CreateDomain("Part030Addresses" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("OwnerDrawText True Normal", runner.ToggleGatewayAddresses());
        }

        [Fact]
        public void LibraryFinds3WLByTypingAndItsCategoryStaysOpenOnADoubleClick()
        {
            var domain = AppDomain.CreateDomain("Part030LibrarySearch" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Sentron3WL True", runner.SearchLibrary());
        }

        [Fact]
        public void QuickSearchByEnterAndByTheButtonListsTheDevice()
        {
            var domain = AppDomain.CreateDomain("Part030QuickSearch" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Meter2 Meter2 | ", runner.QuickSearch());
        }

        [Fact]
        public void PrintParameterOfTwoOfThreeDevicesPreviewsThoseTwo()
        {
            var domain = AppDomain.CreateDomain("Part030PrintParameter" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Meter1,Meter3", runner.PrintTwoOfThreeDevices());
        }

        [Fact]
        public void DeviceTabsShowTheirCaptionsCloseByTheirButtonOrCtrlF4AndPin()
        {
            var domain = AppDomain.CreateDomain("Part030DeviceTabs" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Meter3,Meter1,Meter2 | Meter3,Meter1 | Meter1 | True False True", runner.DeviceTabs());
        }

        [Fact]
        public void BurstOfValueChangesRefreshesTheMenusOnce()
        {
            var domain = AppDomain.CreateDomain("Part030ValueBurst" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal(1, runner.RefreshesAfterValueBurst());
        }

        public class Runner : MarshalByRefObject
        {
            /// <summary>A project saved by Project > Save as, then a new one: Project > Recent projects lists the saved one in its own
            /// menu, and its entry opens it.</summary>
            public string OpenRecentProject()
            {
                string result = null;
                var file = Path.Combine(Path.GetTempPath(), "Part030Recent" + Guid.NewGuid().ToString("N") + ".splx");
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        // the file dialog answers the file
                        AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback(file));
                        project.MasterData.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("Name").SetValue("Plant");
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1"));
                        Item(form, "barButtonItemSaveAs").PerformClick();
                        AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
                        CommandProcessor.Instance.Do(new CommandCreateProject(((IApplication)form).ProjectHandler, new NewProject()));
                        var menu = Controls(form).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(x => x.Text == Item(form, "barSubItemProject").Caption);
                        menu.ShowDropDown();
                        var recent = menu.DropDownItems.OfType<ToolStripMenuItem>().Single(x => x.Text == Item(form, "barSubItemRecentProjects").Caption);
                        recent.ShowDropDown();
                        var entry = recent.DropDownItems.Cast<ToolStripItem>().Single(x => x.Available);
                        result = entry.Text.Replace(file, "file");
                        entry.PerformClick();
                        menu.HideDropDown();
                        Func<string> names = () => string.Join(",", ((IApplication)form).ProjectHandler.Project.Index.Items.Select(x => x.Name).Where(x => x != "Plant"));
                        for (var end = DateTime.Now.AddSeconds(20); DateTime.Now < end && names() != "Meter1"; Thread.Sleep(20)) Application.DoEvents();
                        result += " | " + names();
                    }
                });
                File.Delete(file);
                return result;
            }

            public int RefreshesAfterValueBurst()
            {
                int result = -1;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1"));
                        var meter = project.Index.Items.Single(x => x.Name == "Meter1");
                        ((BarStateHandler)typeof(FormMain).GetField("m_BarStateHandler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).OnFocusedDeviceChanged(meter);
                        Action settle = () => { for (var end = DateTime.Now.AddSeconds(2); DateTime.Now < end; Thread.Sleep(20)) Application.DoEvents(); };
                        settle();
                        // each refresh of the menus fills the main menu again, the Device menu with it
                        var caption = Item(form, "barSubItemDevice").Caption;
                        result = 0;
                        Controls(form).OfType<MenuStrip>().Single().ItemAdded += (s, e) => { if (e.Item.Text == caption) result++; };
                        // twenty value changes, each told to the window, as an upload sets them
                        var period = meter.GetBody<Siemens.Automation.PMC.Business.Devices.Device>().ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("DemandPeriod");
                        for (int i = 1; i <= 20; i++)
                        {
                            period.SetValue(i);
                            Application.DoEvents();
                        }
                        settle();
                    }
                });
                return result;
            }

            public string DeviceTabs()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        foreach (var name in new[] { "Meter1", "Meter2", "Meter3" })
                            CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, name));
                        // each device opens in a tab of its own, as the project tree's Open device does
                        foreach (var name in new[] { "Meter1", "Meter2", "Meter3" })
                            CommandProcessor.Instance.Do(new CommandOpenItem(new[] { project.Index.Items.Single(x => x.Name == name) }));
                        Application.DoEvents();
                        var tabs = Controls(form).OfType<TabControl>().Single(x => x.TabCount > 0 && x.TabPages[0].Tag is DevExpress.XtraBars.Docking2010.Views.BaseDocument);
                        Func<string> captions = () => string.Join(",", tabs.TabPages.Cast<TabPage>().Select(x => x.Text));
                        // a tab's buttons: close at its right end, pin left of it
                        Action<string, int> click = (caption, fromRight) =>
                        {
                            var tab = tabs.GetTabRect(tabs.TabPages.Cast<TabPage>().ToList().FindIndex(x => x.Text == caption));
                            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tabs, new object[] { new MouseEventArgs(MouseButtons.Left, 1, tab.Right - fromRight, tab.Top + tab.Height / 2, 0) });
                            Application.DoEvents();
                        };
                        result = captions();
                        click("Meter2", 12);
                        result += " | " + captions();
                        // Ctrl+F4 closes the active tab
                        tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(x => x.Text == "Meter3");
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(Keys.Control | Keys.F4) });
                        Application.DoEvents();
                        result += " | " + captions();
                        var meter1 = (Document)tabs.TabPages.Cast<TabPage>().Single(x => x.Text == "Meter1").Tag;
                        click("Meter1", 26);
                        result += " | " + meter1.Pinned;
                        click("Meter1", 26);
                        result += " " + meter1.Pinned + " " + (meter1.Properties.AllowPin == DevExpress.Utils.DefaultBoolean.True);
                    }
                });
                return result;
            }

            public string PrintTwoOfThreeDevices()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        var names = new[] { "Meter1", "Meter2", "Meter3" };
                        foreach (var name in names)
                            CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, name));
                        Application.DoEvents();
                        // the preview (a dialog) is read as it shows: the devices its page names; then it is closed
                        var preview = new System.Windows.Forms.Timer { Interval = 200 };
                        preview.Tick += (s, e) =>
                        {
                            var shown = Application.OpenForms.OfType<Siemens.Automation.PMC.Controls.Reports.ReportForm>().FirstOrDefault();
                            if (shown == null) return;
                            var report = typeof(Siemens.Automation.PMC.Controls.Reports.ReportForm).GetField("m_Report", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shown);
                            var page = (string)report.GetType().GetMethod("ToText", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(report, new object[] { 1 });
                            result = string.Join(",", names.Where(x => page.Contains(x)));
                            shown.Close();
                        };
                        preview.Start();
                        // the Tools bar's Print parameter drops down the project's items; two are ticked, then OK
                        var caption = Item(form, "barButtonItemPrintParameter").Caption;
                        Controls(form).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripSplitButton>()).Single(x => x.Text == caption).PerformButtonClick();
                        var selection = (Control)Field(form, "deviceSelectionForMultiPrint");
                        var list = Controls(selection).OfType<CheckedListBox>().Single();
                        foreach (var name in new[] { "Meter1", "Meter3" })
                            list.SetItemChecked(list.Items.Cast<IProjectItemHandle>().ToList().FindIndex(x => x.Name == name), true);
                        Controls(selection).OfType<Button>().Single().PerformClick();
                        preview.Dispose();
                    }
                });
                return result;
            }

            public string QuickSearch()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        foreach (var name in new[] { "Meter1", "Meter2", "Meter3" })
                            CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, name));
                        Application.DoEvents();
                        // the Search bar's box takes the typed name; Enter searches, and so does the box's button
                        var box = Controls(form).OfType<DevExpress.XtraEditors.ButtonEdit>().Single(x => x.Properties == Field(form, "repositoryItemMRUEditQuickSearch"));
                        var text = box.Controls.OfType<TextBox>().Single();
                        var results = (BindingSource)Field(form, "bindingSourceQuickSearchResults");
                        Func<string> found = () => string.Join(",", ((IEnumerable<QuickSearchItem>)results.DataSource).Select(x => x.Handle.Name));
                        text.Focus();
                        text.Text = "Meter2";
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text, new object[] { new KeyEventArgs(Keys.Return) });
                        result = found();
                        results.DataSource = null;
                        box.Controls.OfType<Button>().Single().PerformClick();
                        result += " " + found();
                        text.Text = "Nobody";
                        box.Controls.OfType<Button>().Single().PerformClick();
                        result += " | " + found();
                    }
                });
                return result;
            }

            private static object Field(FormMain form, string name)
            {
                return typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }

            public string FilterTreesByTyping()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1"));
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, project.MasterData.Handle, "Breaker1"));
                        Application.DoEvents();
                        var shown = new List<string>();
                        foreach (string field in new[] { "treeListProject", "treeListGatewayHierarchy" })
                        {
                            var tree = (DevExpress.XtraTreeList.TreeList)typeof(FormMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                            var view = (TreeView)tree.Controls[0];
                            view.Focus();
                            // "b" typed in the tree opens the filter row with it: the rows whose name holds it stay
                            Raise(view, "OnKeyPress", new KeyPressEventArgs('b'));
                            Application.DoEvents();
                            shown.Add(string.Join(",", AllViewNodes(view.Nodes).Select(x => x.Text == project.MasterData.Handle.Name ? "Project" : x.Text)));
                            // Escape in the filter row empties it and shows all rows again
                            Raise(Controls(tree.ActiveEditor).OfType<TextBox>().Single(), "OnKeyDown", new KeyEventArgs(Keys.Escape));
                            Application.DoEvents();
                            shown.Add(AllViewNodes(view.Nodes).Count().ToString());
                        }
                        result = string.Join(" ", shown);
                    }
                });
                return result;
            }

            public string ToggleGatewayAddresses()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1"));
                        Application.DoEvents();
                        var tree = (DevExpress.XtraTreeList.TreeList)typeof(FormMain).GetField("treeListGatewayHierarchy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        var view = (TreeView)tree.Controls[0];
                        int height = view.ItemHeight;
                        // the panel's first header button (addresses) pressed twice: the rows take a second line for the address, then lose it
                        var button = Controls((Control)typeof(FormMain).GetField("dockPanelGatewayTopology", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).OfType<Button>().First();
                        button.PerformClick();
                        Application.DoEvents();
                        result = view.DrawMode + " " + (view.ItemHeight == 2 * height);
                        button.PerformClick();
                        Application.DoEvents();
                        result += " " + view.DrawMode;
                    }
                });
                return result;
            }

            public string SearchLibrary()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        ShowWithNewProject(form);
                        var library = (DevExpress.XtraTreeList.TreeList)typeof(FormMain).GetField("treeListLibrary", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        var view = (TreeView)library.Controls[0];
                        view.Focus();
                        foreach (char key in "3WL")
                            Raise(view, "OnKeyPress", new KeyPressEventArgs(key));
                        result = library.FocusedNode.GetItem<LibraryItemTypeId>()?.TypeId.ToString();
                        // a double-click on the 3WL's category, as the window gets it, leaves it open
                        var node = library.FocusedNode.ParentNode;
                        var category = AllViewNodes(view.Nodes).Single(x => x.Tag == node);
                        foreach (int message in new[] { 0x0201, 0x0202, 0x0203, 0x0202 })
                            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { Message.Create(view.Handle, message, (IntPtr)(message == 0x0202 ? 0 : 1), (IntPtr)((category.Bounds.Top + 2) << 16 | (category.Bounds.Left + 5))) });
                        Application.DoEvents();
                        result += " " + (category.IsExpanded && node.Expanded);
                    }
                });
                return result;
            }

            private static void Raise(Control control, string method, EventArgs args)
            {
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
            }

            public string DropLibraryDeviceOntoFolder()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.Folder, InsertPosition.AsChild, project.MasterData.Handle, "F1"));
                        Application.DoEvents();
                        var library = (DevExpress.XtraTreeList.TreeList)typeof(FormMain).GetField("treeListLibrary", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        var pac = library.GetAllNodes().First(x => x.GetItem<LibraryItemTypeId>()?.TypeId == TypeId.PAC2200);
                        var tree = ProjectTree(form);
                        var effect = DropOnto(tree, pac, "F1");
                        result = tree.Controls[0].AllowDrop + " " + effect + " " + project.Index.Items.Single(x => x.TypeId == TypeId.PAC2200).GetParent()?.Name;
                    }
                });
                return result;
            }

            // a device the Ethernet search found, not yet in the project
            private sealed class FoundDevice : Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages.IIpLessDeviceInfo
            {
                public byte[] MacAddress => new byte[] { 0, 0x1B, 0x1B, 1, 2, 3 };
                public string MacAddressString => "00-1B-1B-01-02-03";
                public System.Net.IPAddress IpAddress => System.Net.IPAddress.Parse("192.168.1.10");
                public System.Net.IPAddress Netmask => System.Net.IPAddress.Parse("255.255.255.0");
                public System.Net.IPAddress Gateway => System.Net.IPAddress.Any;
                public string OrderNumber => "7KM2200-2EA30-1JA1";
                public string PlantIdentifier => "";
                public bool SubnetSameAsPC { get; set; }
                public int Role => 0;
            }

            /// <summary>A searched device dragged over the top quarter of Meter2's row in the gateway topology (it would go in above
            /// Meter2): the effect, then whether the tree paints its marker line at the bottom of Meter1's row (above Meter2) and at the
            /// bottom of Meter2's row (below it).</summary>
            public string DragSearchedDeviceOverTopOfTopologyRow()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        foreach (var name in new[] { "Meter1", "Meter2" })
                            CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, project.MasterData.Handle, name));
                        Application.DoEvents();
                        var tree = (DevExpress.XtraTreeList.TreeList)Field(form, "treeListGatewayHierarchy");
                        var view = (TreeView)tree.Controls[0];
                        Func<string, DevExpress.XtraTreeList.Nodes.TreeListNode> node = name => tree.GetAllNodes().Single(x => x.GetItem<IProjectItemHandle>()?.Name == name);
                        var row = view.Nodes.Cast<TreeNode>().Single(x => x.Tag == node("Meter2")).Bounds;
                        var point = view.PointToScreen(new System.Drawing.Point(row.Left + 5, row.Top + 1));
                        var data = new DataObject(new[] { new Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.IpLessDevice(new FoundDevice()) });
                        var over = new DragEventArgs(data, 1, point.X, point.Y, DragDropEffects.All, DragDropEffects.None);
                        Raise(view, "OnDragEnter", new DragEventArgs(data, 1, point.X, point.Y, DragDropEffects.All, DragDropEffects.None));
                        Raise(view, "OnDragOver", over);
                        using (var bitmap = new System.Drawing.Bitmap(tree.Width, tree.Height))
                        {
                            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                                Raise(tree, "OnPaint", new PaintEventArgs(graphics, new System.Drawing.Rectangle(0, 0, tree.Width, tree.Height)));
                            // the marker line fills the two pixel rows above a row's bottom (in the tree's coordinates)
                            Func<string, bool> lineAtBottom = name =>
                            {
                                int bottom = tree.ViewInfo.RowsInfo[node(name)].Bounds.Bottom;
                                return Enumerable.Range(2, tree.Width - 4).Any(x => bitmap.GetPixel(x, bottom - 2).A != 0 || bitmap.GetPixel(x, bottom - 1).A != 0);
                            };
                            result = over.Effect + " " + lineAtBottom("Meter1") + " " + lineAtBottom("Meter2");
                        }
                        Raise(view, "OnDragLeave", EventArgs.Empty);
                    }
                });
                return result;
            }

            /// <summary>Meter2 renamed in the project tree to Meter1, a name Meter1 has: the box the tree shows, then the devices'
            /// names.</summary>
            public string RenameToTakenName()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        foreach (var name in new[] { "Meter1", "Meter2" })
                            CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, project.MasterData.Handle, name));
                        Application.DoEvents();
                        var tree = ProjectTree(form);
                        var view = (TreeView)tree.Controls[0];
                        var meter2 = AllViewNodes(view.Nodes).Single(x => (x.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode)?.GetItem<IProjectItemHandle>()?.Name == "Meter2");
                        view.Focus();
                        tree.FocusedNode = (DevExpress.XtraTreeList.Nodes.TreeListNode)meter2.Tag;
                        Application.DoEvents();
                        // the box shown is read and closed by OK
                        var user = new System.Windows.Forms.Timer { Interval = 200 };
                        user.Tick += (s, e) =>
                        {
                            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "MessageBoxForm");
                            if (box == null) return;
                            result = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                            Controls(box).OfType<Button>().First().PerformClick();
                        };
                        user.Start();
                        // Edit > Rename edits Meter2's row in place: the name typed, then the edit ended
                        Item(form, "barButtonItemRename").PerformClick();
                        ((TextBox)typeof(TreeView).GetField("edit_text_box", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).Text = "Meter1";
                        meter2.EndEdit(false);
                        for (var end = DateTime.Now.AddSeconds(1); DateTime.Now < end; System.Threading.Thread.Sleep(20)) Application.DoEvents();
                        user.Dispose();
                        result += " | " + string.Join(",", project.MasterData.Handle.GetChildren().Select(x => x.Name));
                    }
                });
                return result;
            }

            public string MoveDeviceToOtherFolderAndUndo()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var project = ShowWithNewProject(form);
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.Folder, InsertPosition.AsChild, project.MasterData.Handle, "F1"));
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.Folder, InsertPosition.AsChild, project.MasterData.Handle, "F2"));
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, project.Index.Items.Single(x => x.Name == "F1"), "Meter1"));
                        Application.DoEvents();
                        var tree = ProjectTree(form);
                        var meter = tree.GetAllNodes().Single(x => x.GetItem<IProjectItemHandle>()?.Name == "Meter1");
                        tree.FocusedNode = meter;
                        var effect = DropOnto(tree, meter, "F2");
                        result = effect + " " + project.Index.Items.Single(x => x.Name == "Meter1").GetParent()?.Name + " " + Item(form, "barButtonItemUndo").Caption;
                        Item(form, "barButtonItemUndo").PerformClick();
                        Application.DoEvents();
                        result += " " + project.Index.Items.Single(x => x.Name == "Meter1").GetParent()?.Name;
                    }
                });
                return result;
            }

            internal static Project ShowWithNewProject(FormMain form)
            {
                var user = new System.Windows.Forms.Timer { Interval = 200 };
                user.Tick += (s, e) => { if (PmcFeedbackBox.Actual != null) Controls(PmcFeedbackBox.Actual).OfType<Button>().First().PerformClick(); };
                user.Start();
                form.Show();
                Application.DoEvents();
                user.Dispose();
                IApplication app = form;
                CommandProcessor.Instance.Do(new CommandCreateProject(app.ProjectHandler, new NewProject()));
                return app.ProjectHandler.Project;
            }

            private static DevExpress.XtraTreeList.TreeList ProjectTree(FormMain form)
            {
                return (DevExpress.XtraTreeList.TreeList)typeof(FormMain).GetField("treeListProject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }

            // the dragged node enters the project tree's rows, is moved over the middle of the target's row and dropped there (screen
            // coordinates), raised on the tree's view as an X drag raises them
            private static DragDropEffects DropOnto(DevExpress.XtraTreeList.TreeList tree, DevExpress.XtraTreeList.Nodes.TreeListNode dragged, string target)
            {
                var view = (TreeView)tree.Controls[0];
                var row = AllViewNodes(view.Nodes).Single(x => (x.Tag as DevExpress.XtraTreeList.Nodes.TreeListNode)?.GetItem<IProjectItemHandle>()?.Name == target).Bounds;
                var point = view.PointToScreen(new System.Drawing.Point(row.Left + 5, row.Top + row.Height / 2));
                var over = new DragEventArgs(new DataObject(dragged), 1, point.X, point.Y, DragDropEffects.All, DragDropEffects.None);
                Action<string, EventArgs> raise = (name, args) => typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { args });
                raise("OnDragEnter", new DragEventArgs(over.Data, 1, point.X, point.Y, DragDropEffects.All, DragDropEffects.None));
                raise("OnDragOver", over);
                raise("OnDragDrop", new DragEventArgs(over.Data, 1, point.X, point.Y, DragDropEffects.All, over.Effect));
                Application.DoEvents();
                return over.Effect;
            }

            private static IEnumerable<TreeNode> AllViewNodes(TreeNodeCollection nodes)
            {
                return nodes.Cast<TreeNode>().SelectMany(x => new[] { x }.Concat(AllViewNodes(x.Nodes)));
            }

            public string DropBreakerOntoGateway()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        var user = new System.Windows.Forms.Timer { Interval = 200 };
                        user.Tick += (s, e) => { if (PmcFeedbackBox.Actual != null) Controls(PmcFeedbackBox.Actual).OfType<Button>().First().PerformClick(); };
                        user.Start();
                        form.Show();
                        Application.DoEvents();
                        user.Dispose();
                        IApplication app = form;
                        CommandProcessor.Instance.Do(new CommandCreateProject(app.ProjectHandler, new NewProject()));
                        var project = app.ProjectHandler.Project;
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.COM800, InsertPosition.AsChild, project.MasterData.Handle, "COM800"));
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3VA, InsertPosition.AsChild, project.MasterData.Handle, "B1"));
                        Application.DoEvents();
                        var tree = (DevExpress.XtraTreeList.TreeList)typeof(FormMain).GetField("treeListGatewayHierarchy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        Func<string, DevExpress.XtraTreeList.Nodes.TreeListNode> node = name => tree.GetAllNodes().Single(x => x.GetItem<IProjectItemHandle>().Name == name);
                        tree.FocusedNode = node("B1");
                        // the breaker's node is dragged to the middle of the gateway's row (screen coordinates, as a drag gives them)
                        var view = (TreeView)tree.Controls[0];
                        var row = view.Nodes.Cast<TreeNode>().Single(x => x.Tag == node("COM800")).Bounds;
                        var point = view.PointToScreen(new System.Drawing.Point(row.Left + 5, row.Top + row.Height / 2));
                        var over = new DragEventArgs(new DataObject(node("B1")), 1, point.X, point.Y, DragDropEffects.All, DragDropEffects.None);
                        typeof(FormMain).GetMethod("treeListGatewayHierarchy_DragOver", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { tree, over });
                        typeof(FormMain).GetMethod("treeListGatewayHierarchy_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { tree, new DragEventArgs(over.Data, 1, point.X, point.Y, DragDropEffects.All, over.Effect) });
                        Application.DoEvents();
                        result = over.Effect + " " + project.Index.Items.Single(x => x.Name == "B1").GetGatewayParent()?.Name;
                    }
                });
                return result;
            }

            public string CutAndPasteOntoTheProjectNode()
            {
                string result = null;
                // on this domain's window thread, which handles the X clipboard's answers
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain())
                    {
                        // any box (the test host's arguments, taken as a project file when the window is shown) is answered
                        var user = new System.Windows.Forms.Timer { Interval = 200 };
                        user.Tick += (s, e) => { if (PmcFeedbackBox.Actual != null) Controls(PmcFeedbackBox.Actual).OfType<Button>().First().PerformClick(); };
                        user.Start();
                        form.Show();
                        Application.DoEvents();
                        user.Dispose();
                        IApplication app = form;
                        CommandProcessor.Instance.Do(new CommandCreateProject(app.ProjectHandler, new NewProject()));
                        var project = app.ProjectHandler.Project;
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1"));
                        Application.DoEvents();
                        var tree = (DevExpress.XtraTreeList.TreeList)typeof(FormMain).GetField("treeListProject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        // a click on a node focuses the tree and selects the node, which shows the node's Properties view
                        Action<string> click = name =>
                        {
                            tree.Controls[0].Focus();
                            tree.FocusedNode = tree.GetAllNodes().Single(x => x.GetItem<IProjectItemHandle>().Name == name);
                            Application.DoEvents();
                        };
                        click("Meter1");
                        Item(form, "barButtonItemCut").PerformClick();
                        Application.DoEvents();
                        click(project.MasterData.Handle.Name);
                        Item(form, "barButtonItemPaste").PerformClick();
                        Application.DoEvents();
                        result = tree.ContainsFocus + " " + string.Join(",", project.MasterData.Handle.GetChildren().Select(x => x.Name));
                        // this domain, left running, gives up the X clipboard, so a later read elsewhere doesn't wait on it
                        Clipboard.Clear();
                    }
                });
                return result;
            }

            public string SelectPac2200()
            {
                string result = "timeout";
                var thread = new Thread(() =>
                {
                    try
                    {
                        using (var form = new FormMain())
                        {
                            // a PAC2200 of a new project becomes the window's current device (what a click in the
                            // project tree ends in); till then the menu holds every family's actions
                            IApplication app = form;
                            CommandProcessor.Instance.Do(new CommandCreateProject(app.ProjectHandler, new NewProject()));
                            var project = app.ProjectHandler.Project;
                            CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC2200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1"));
                            var meter = project.Index.Items.Single(x => x.TypeId == TypeId.PAC2200);
                            Assert.Contains(Item(form, "barButtonItemTripTest").Caption, Shown(form, Item(form, "barSubItemDevice")));
                            ((BarStateHandler)typeof(FormMain).GetField("m_BarStateHandler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).OnFocusedDeviceChanged(meter);
                            var shown = Shown(form, Item(form, "barSubItemDevice"));
                            // its load profile is offered, a breaker's trip test is not
                            result = shown.Contains(Item(form, "barButtonItemReadLoadProfile").Caption) + " " + shown.Contains(Item(form, "barButtonItemTripTest").Caption);
                        }
                    }
                    catch (Exception e)
                    {
                        result = e.ToString();
                    }
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
                thread.Join(TimeSpan.FromSeconds(120));
                return result;
            }

            private static List<string> Shown(Control form, BarItem menu)
            {
                var strip = Controls(form).OfType<MenuStrip>().Single();
                var entry = strip.Items.OfType<ToolStripMenuItem>().Single(x => x.Text == menu.Caption);
                return entry.DropDownItems.Cast<ToolStripItem>().Where(x => x.Available).Select(x => x.Text).ToList();
            }

            private static IEnumerable<Control> Controls(Control control)
            {
                return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
            }

            private static BarItem Item(FormMain form, string name)
            {
                return (BarItem)typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }
        }
    }
}
