using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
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
    }
}
