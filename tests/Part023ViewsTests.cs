using System;
using System.IO;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part023ViewsTests
    {
        // a grid's layout saved, as the workbench does on closing, into a layout directory that has no subfolder for it yet
        [Fact]
        public void GridLayoutIsSavedIntoAFreshLayoutDirectory()
        {
            WindowThread.Run(() =>
            {
                string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                try
                {
                    using (CostCenterGridEXView view = new CostCenterGridEXView())
                    {
                        view.SaveSettings(dir);
                    }
                    Assert.True(File.Exists(Path.Combine(Path.Combine(dir, "Simatic Powercontrol"), "CostCenterGrid.gxl")));
                }
                finally
                {
                    if (Directory.Exists(dir))
                        Directory.Delete(dir, true);
                }
            });
        }
    }
}
