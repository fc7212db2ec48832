using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
                    while (!program.HasExited && DateTime.Now < until && !(File.Exists(log) && ReadShared(log).Contains("SetCurrentItem to: NewProjectName")))
                        Thread.Sleep(500);
                    Assert.False(program.HasExited);
                    Assert.Contains("SetCurrentItem to: NewProjectName", ReadShared(log));
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                }
            }
        }

        private static string ReadShared(string file)
        {
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
