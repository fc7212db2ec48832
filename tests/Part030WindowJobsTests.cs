using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using Siemens.Automation.PMC.PowerConfig;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>The main window's jobs as the window joins them: print preview's workspace, the device search panel.</summary>
    public class Part030WindowJobsTests
    {
        /// <summary>Print preview prints the active document's workspace: the document the window added and shows is the active one.</summary>
        [Fact]
        public void ShownDocumentIsTheActiveOne()
        {
            using (var form = new Form())
            {
                var manager = new DocumentManager { View = new TabbedView(), ContainerControl = form };
                var workspace = new UserControl();
                manager.View.AddDocument(workspace);
                Assert.Same(workspace, manager.GetAllDocuments().Single(x => x.IsActive).Control);
            }
        }

        /// <summary>The search devices button shows its floating panel (never docked in the window) in a window of its own, and hides it again.</summary>
        [Fact]
        public void SearchButtonShowsFloatingPanelInAWindow()
        {
            using (var form = new Form())
            {
                var manager = new DockManager { Form = form };
                var panel = new DockPanel { Dock = DockingStyle.Float, FloatSize = new System.Drawing.Size(600, 500) };
                manager.HiddenPanels.AddRange(new[] { panel });
                manager.EndInit();
                var button = new BarButtonItem { ButtonStyle = BarButtonStyle.Check };
                new CheckButtonDockHandler().Add(button, panel);

                button.Down = true;
                Form window = panel.FindForm();
                Assert.True(window != null && window != form && window.Visible);

                button.Down = false;
                Assert.False(window.Visible);
                window.Dispose();
            }
        }
    }
}
