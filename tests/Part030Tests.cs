using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.PowerConfig;
using Siemens.Automation.PMC.PowerConfig.Commands;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part030Tests
    {
        [Fact]
        public void ViewButtonAndDockPanelFollowEachOther()
        {
            var button = new BarButtonItem { ButtonStyle = BarButtonStyle.Check };
            var panel = new DockPanel();
            panel.Show();
            new CheckButtonDockHandler().Add(button, panel);
            Assert.True(button.Down);

            // the panel's own close button releases the view button
            panel.Close();
            Assert.False(button.Down);

            // pressing the view button shows the panel again
            button.Down = true;
            Assert.Equal(DockVisibility.Visible, panel.Visibility);
        }
    
        [Fact]
        public void MainWindowStartsWithANewProject()
        {
            // the program is started as a user does; its log (in the temp folder) tells that the
            // window made a new project and selected it
            var temp = Path.Combine(Path.GetTempPath(), "Part030Start" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(FormMain).Assembly.CodeBase).LocalPath), "Siemens.Automation.PMC.PowerConfig.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
            info.EnvironmentVariables["TMPDIR"] = temp;
            var log = Path.Combine(temp, "Siemens.Automation.PMC.PowerConfig.Log.log");
            using (var program = Process.Start(info))
            {
                try
                {
                    var until = DateTime.Now.AddSeconds(90);
                    while (!program.HasExited && DateTime.Now < until && !(File.Exists(log) && ReadShared(log).Contains("SetCurrentItem to: " + Siemens.Automation.PMC.Properties.Resource.NewProjectName)))
                        Thread.Sleep(500);
                    Assert.False(program.HasExited);
                    Assert.Contains("SetCurrentItem to: " + Siemens.Automation.PMC.Properties.Resource.NewProjectName, ReadShared(log));
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                }
            }
        }

        [Fact]
        public void PanelsComeBackWhenAProjectOpensAsTheUserLeftThem()
        {
            // the window closes every panel while loading and restores the layout when a project opens:
            // first the designed one, then the one saved when the last project closed
            var form = new Form();
            var dockManager = new DockManager { Form = form };
            var project = new DockPanel { ID = Guid.NewGuid() };
            var trace = new DockPanel { ID = Guid.NewGuid() };
            dockManager.RootPanels.AddRange(new[] { project, trace });
            dockManager.EndInit();
            var handler = new DockPanelHandler(dockManager, new DocumentManager { View = new TabbedView(), ContainerControl = form });
            handler.Initialize();
            handler.CloseAll();
            handler.ResetToDefaults();
            Assert.Equal(DockVisibility.Visible, project.Visibility);
            Assert.Equal(DockVisibility.Visible, trace.Visibility);

            trace.Close();
            handler.Save();
            handler.CloseAll();
            handler.Restore();
            Assert.Equal(DockVisibility.Visible, project.Visibility);
            Assert.Equal(DockVisibility.Hidden, trace.Visibility);
        }

        [Fact]
        public void SystemTraceShowsEntriesAndOpensForAWarning()
        {
            var messages = new BindingList<TraceMessage>();
            var panel = new DockPanel();
            var grid = new GridControl();
            var view = new GridView { GridControl = grid };
            grid.MainView = view;
            grid.DataSource = messages;
            var feedback = new FeedbackHandler();
            ((IFeedbackHandlerInit)feedback).AddTrace(new SystemTrace(messages, panel, grid));
            panel.Close();

            IFeedbackHandler trace = feedback;
            trace.Trace(() => "saved", null, null, () => TraceMessageType.Information);
            Assert.Equal(DockVisibility.Hidden, panel.Visibility);
            trace.Trace(() => "no answer", null, null, () => TraceMessageType.Warning);
            Assert.Equal(DockVisibility.Visible, panel.Visibility);
            Assert.Equal(new[] { "saved", "no answer" }, messages.Select(m => m.Message));
            Assert.Equal(1, view.FocusedRowHandle);
        }

        [Fact]
        public void HelpWithoutAHelpFileShowsNothing()
        {
            // the program ships no help file: the help menu's command fails instead of opening one
            Assert.Equal(CommandResult.Error, CommandProcessor.Instance.Do(new CommandShowHelp(new Form(), new HelpProvider(), HelpNavigator.TableOfContents)));
        }

        /// <summary>Three PAC4200s found by the Quick search: the details panel dragged taller by its edge shows all three rows; a view picked
        /// in the Views bar's overflow opens and the overflow closes.</summary>
        [Fact]
        public void QuickSearchPanelMadeTallerShowsThreeDevicesAndViewsOverflowClosesAfterAPick()
        {
            var domain = AppDomain.CreateDomain("Part030Panels" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("1 3 | True False", runner.SearchAndPickView());
        }

        /// <summary>A PAC4200's Communication view scrolled to its end and its device grid to its last editable row: after an edit of that row both
        /// keep their scroll position (the Views bar, refilled as the project changes, keeps its height).</summary>
        [Fact]
        public void CommunicationViewKeepsItsScrollPositionAfterAnEditOfItsLastRow()
        {
            var domain = AppDomain.CreateDomain("Part030Communication" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            var scrolls = runner.EditLastGridRowOfCommunicationView().Split('|');
            Assert.Equal(scrolls[0].Trim(), scrolls[1].Trim().Replace(" 8080", ""));
            Assert.EndsWith(" 8080", scrolls[1]);
        }

        /// <summary>A PAC4200 chosen: the Views bar and the Device menu read as text (the views' and the actions' own texts, sub menus in brackets).</summary>
        [Fact]
        public void ViewsBarAndDeviceMenuOfAPac4200ReadAsText()
        {
            var domain = AppDomain.CreateDomain("Part030Texts" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            var texts = runner.ViewsBarAndDeviceMenuTexts().Split('|');
            Assert.Equal("Properties,Communication,Security,Online values,Overview,Voltage,Current,Power,Energy,Digital inputs and outputs,Harmonic voltage,Harmonic current,"
                + "Message log,Load profile,Daily and monthly energy,Web administration,Cloud data,ITIC curve", texts[0]);
            Assert.Equal("Date and time settings,Set blinking mode,Read load profile,Read daily energy counters,Digital output control,Switch tariff,Subnet firewall,"
                + "Access protection(Enable or disable,Change password),Process energy(Start process energy counters,Stop process energy counters,Copy process energy counters,"
                + "Reset process energy counters),EFB commands(Remote output),Reset(Reset extreme values,Reset diagnostic states,Reset load profile),Update(Update device firmware,"
                + "Update bootloader,Update language pack,Update firmware,Update PROFIBUS module firmware,Update PROFINET module firmware,Update digital I/O module firmware,"
                + "Update N conductor module firmware),Reset energy counters", texts[1]);
        }

        /// <summary>A saved project's PAC4200: its Properties view with the focus in its grid, then its Communication view, whose PC interface drop-down
        /// is clicked and another interface picked in it: Ctrl+S, sent to the control with the keyboard focus as the window sends it, saves the project
        /// (the removed Properties view had taken the focus with it, so the click had to give it to the drop-down).</summary>
        [Fact]
        public void CtrlSAfterAPickInThePcInterfaceDropDownSavesTheProject()
        {
            var domain = AppDomain.CreateDomain("Part030CtrlS" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("True True True False", runner.CtrlSAfterPcInterfacePick());
        }

        /// <summary>Two nested update pairs of the main window (each frozen the project tree while it ran), then a new device: the project tree
        /// shows it.</summary>
        [Fact]
        public void ProjectTreeShowsANewDeviceAfterNestedUpdates()
        {
            var domain = AppDomain.CreateDomain("Part030Updates" + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            var runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            Assert.Equal("Meter1", runner.NewDeviceAfterNestedUpdates());
        }

        public class Runner : MarshalByRefObject
        {
            public string NewDeviceAfterNestedUpdates()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain { Size = new System.Drawing.Size(1016, 741) })
                    {
                        var project = Part030DeviceMenuTests.Runner.ShowWithNewProject(form);
                        Action<string> call = name => typeof(FormMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                        call("BeginUpdate");
                        call("BeginUpdate");
                        call("EndUpdate");
                        call("EndUpdate");
                        CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1"));
                        Application.DoEvents();
                        var tree = (DevExpress.XtraTreeList.TreeList)Field(form, "treeListProject");
                        result = string.Join(",", tree.GetAllNodes().Select(x => x.GetItem<IProjectItemHandle>()?.Name).Where(x => x == "Meter1"));
                    }
                });
                return result;
            }

            public string CtrlSAfterPcInterfacePick()
            {
                string result = null;
                var file = Path.Combine(Path.GetTempPath(), "Part030CtrlS" + Guid.NewGuid().ToString("N") + ".splx");
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain { Size = new System.Drawing.Size(1016, 741) })
                    {
                        ShowWithThreeMeters(form);
                        // saved under a file name (the file dialog answers it)
                        AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback(file));
                        ((BarItem)Field(form, "barButtonItemSaveAs")).PerformClick();
                        AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
                        File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddHours(-1));
                        var saved = File.GetLastWriteTimeUtc(file);
                        ((BarItem)Field(form, "barCheckItemCockpitProperties")).PerformClick();
                        Application.DoEvents();
                        Controls(form).OfType<ItemGrid>().Single().Focus();
                        Application.DoEvents();
                        // the Properties view, its grid focused, gives way to the Communication view
                        ((BarItem)Field(form, "barCheckItemCockpitCommunication")).PerformClick();
                        Application.DoEvents();
                        var view = Controls(form).OfType<Siemens.Automation.PMC.Controls.Cockpits.Communication.CommunicationDisplayControl>().Single();
                        var edit = (Control)view.GetType().GetField("imageComboBoxEditPcInterface", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                        var combo = edit.Controls.OfType<ComboBox>().Single();
                        // the click on the drop-down, its button down and up as the window sends them; then the pick in its list
                        var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                        wndProc.Invoke(combo, new object[] { Message.Create(combo.Handle, 0x201, (IntPtr)1, (IntPtr)((8 << 16) | 20)) });
                        wndProc.Invoke(combo, new object[] { Message.Create(combo.Handle, 0x202, IntPtr.Zero, (IntPtr)((8 << 16) | 20)) });
                        Application.DoEvents();
                        var before = edit.Text;
                        combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(x => x.ToString() != before && x.ToString() != "---");
                        combo.DroppedDown = false;
                        var save = (BarItem)Field(form, "barButtonItemSave");
                        // the window refreshes its bars a moment after a value change
                        for (var end = DateTime.Now.AddSeconds(10); DateTime.Now < end && !save.Enabled; Thread.Sleep(20)) Application.DoEvents();
                        result = (edit.Text != before) + " " + save.Enabled + " ";
                        // Ctrl+S to the control with Mono's keyboard focus
                        var focus = (IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("GetFocus", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
                        var focused = Control.FromHandle(focus);
                        var key = Message.Create(focus, 0x100, (IntPtr)(int)(Keys.Control | Keys.S), IntPtr.Zero);
                        if (focused != null && !focused.PreProcessMessage(ref key)) wndProc.Invoke(focused, new object[] { key });
                        for (var end = DateTime.Now.AddSeconds(10); DateTime.Now < end && File.GetLastWriteTimeUtc(file) == saved; Thread.Sleep(20)) Application.DoEvents();
                        result += (File.GetLastWriteTimeUtc(file) != saved) + " " + save.Enabled;
                    }
                });
                File.Delete(file);
                return result;
            }

            public string ViewsBarAndDeviceMenuTexts()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain { Size = new System.Drawing.Size(1016, 741) })
                    {
                        ShowWithThreeMeters(form);
                        var views = Controls(form).OfType<ToolStrip>().Single(x => x.Text == "Views");
                        var device = Controls(form).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single(x => x.Text == "Device");
                        result = string.Join(",", views.Items.Cast<ToolStripItem>().Where(x => x.Available && !(x is ToolStripSeparator)).Select(x => x.Text)) + "|" + Texts(device);
                    }
                });
                return result;
            }

            private static string Texts(ToolStripMenuItem menu)
            {
                return string.Join(",", menu.DropDownItems.OfType<ToolStripMenuItem>().Where(x => x.Available).Select(x => x.HasDropDownItems ? x.Text + "(" + Texts(x) + ")" : x.Text));
            }

            public string SearchAndPickView()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain { Size = new System.Drawing.Size(1016, 741) })
                    {
                        var project = ShowWithThreeMeters(form);
                        var box = Controls(form).OfType<DevExpress.XtraEditors.ButtonEdit>().Single(x => x.Properties == Field(form, "repositoryItemMRUEditQuickSearch"));
                        box.Controls.OfType<TextBox>().Single().Text = "Meter";
                        box.Controls.OfType<Button>().Single().PerformClick();
                        Application.DoEvents();
                        var rows = Controls((Control)Field(form, "gridControlQuickSearchResults")).OfType<DataGridView>().Single();
                        result = rows.DisplayedRowCount(true) + " ";
                        // the splitter above the details panel, dragged 250 pixels up
                        var details = (Control)Field(form, "panelContainerDetails");
                        var edge = form.Controls.OfType<Splitter>().Single(x => x.Visible && x.Bottom == details.Top);
                        foreach (var step in new[] { Tuple.Create("OnMouseDown", 0), Tuple.Create("OnMouseMove", -250), Tuple.Create("OnMouseUp", -250) })
                            typeof(Control).GetMethod(step.Item1, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(edge, new object[] { new MouseEventArgs(MouseButtons.Left, 1, edge.Width / 2, edge.Height / 2 + step.Item2, 0) });
                        Application.DoEvents();
                        result += rows.DisplayedRowCount(true) + " | ";

                        var views = Controls(form).OfType<ToolStrip>().Single(x => x.Text == "Views");
                        views.OverflowButton.ShowDropDown();
                        var overflow = views.OverflowButton.DropDown;
                        var pick = views.Items.Cast<ToolStripItem>().First(x => x.IsOnOverflow && x.Available);
                        result += overflow.Visible + " ";
                        // the pick as the overflow raises it: the item's click and the drop-down's ItemClicked
                        pick.PerformClick();
                        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(overflow, new object[] { new ToolStripItemClickedEventArgs(pick) });
                        Application.DoEvents();
                        result += overflow.Visible;
                    }
                });
                return result;
            }

            public string EditLastGridRowOfCommunicationView()
            {
                string result = null;
                WindowThread.Run(() =>
                {
                    using (var form = new FormMain { Size = new System.Drawing.Size(1016, 741) })
                    {
                        ShowWithThreeMeters(form);
                        ((BarItem)Field(form, "barCheckItemCockpitCommunication")).PerformClick();
                        Application.DoEvents();
                        var view = Controls(form).OfType<Siemens.Automation.PMC.Controls.Cockpits.Communication.CommunicationDisplayControl>().Single();
                        Func<string, object> part = name => view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                        var layout = (ScrollableControl)part("AccLayoutControl");
                        var grid = (DevExpress.XtraVerticalGrid.PropertyGridControl)part("propertyGridControlDeviceParameter");
                        Controls(view).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripButton>()).Single(x => x.Text == "Off").PerformClick();
                        // the view scrolled to its end, the grid to its last editable row (HTTP port), whose value is edited
                        layout.AutoScrollPosition = new System.Drawing.Point(0, 10000);
                        grid.FocusedRow = grid.GetRowByFieldName("__HttpPort");
                        Application.DoEvents();
                        var bar = Controls(grid).OfType<System.Windows.Forms.VScrollBar>().Single();
                        result = layout.AutoScrollPosition.Y + " " + bar.Value + " | ";
                        grid.ShowEditor();
                        grid.ActiveEditor.Text = "8080";
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid.ActiveEditor, new object[] { new KeyEventArgs(Keys.Enter) });
                        // the window refreshes its bars half a second after a value change
                        for (int i = 0; i < 100; i++) { Application.DoEvents(); Thread.Sleep(20); }
                        result += layout.AutoScrollPosition.Y + " " + bar.Value + " " + grid.GetCellDisplayText(grid.FocusedRow, 0);
                    }
                });
                return result;
            }

            private static Project ShowWithThreeMeters(FormMain form)
            {
                var project = Part030DeviceMenuTests.Runner.ShowWithNewProject(form);
                foreach (var name in new[] { "Meter1", "Meter2", "Meter3" })
                    CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, name));
                ((BarStateHandler)Field(form, "m_BarStateHandler")).OnFocusedDeviceChanged(project.Index.Items.First(x => x.TypeId == TypeId.PAC4200));
                Application.DoEvents();
                return project;
            }

            private static object Field(FormMain form, string name)
            {
                return typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            }

            private static System.Collections.Generic.IEnumerable<Control> Controls(Control control)
            {
                return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
            }
        }


        private static string ReadShared(string file)
        {
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
