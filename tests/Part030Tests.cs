using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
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


        private static string ReadShared(string file)
        {
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
