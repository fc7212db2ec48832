using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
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

        public class Runner : MarshalByRefObject
        {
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
