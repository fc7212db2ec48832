using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.PowerConfig;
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
            using (var form = new FormMain())
            {
                var handler = (ProjectHandler)typeof(FormMain).GetField("m_ProjectHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Null(handler.Project);

                // Shown creates the new project, as the start does
                form.Show();
                var until = DateTime.Now.AddSeconds(60);
                while (handler.Project == null && DateTime.Now < until)
                    Application.DoEvents();

                Assert.NotNull(handler.Project);
                Assert.NotNull(handler.Project.MasterData);
                handler.Project.IsDirty = false;
                form.Close();
            }
        }
    }
}
