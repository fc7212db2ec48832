using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using IProperty = Siemens.Automation.PMC.Business.Properties.IProperty;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Controls.Reports;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>A cockpit's report printed as the main window's Print button does: CommandPrint on the active workspace, the user answering the print dialog.</summary>
    public class Part009ReportTests : IDisposable
    {
        private readonly ProjectHandler m_Handler;

        public Part009ReportTests()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
        }

        /// <summary>A PAC3220's Properties view printed to file: the file holds the view's caption, the device's name and each property with its value, a changed one as changed.</summary>
        [Fact]
        public void PropertiesCockpitPrintedToFile()
        {
            var project = m_Handler.Project;
            var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC3220, InsertPosition.AsChild, project.MasterData.Handle, "Meter1");
            Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
            var device = ((ICreatorCommand)command).Handles.Single().GetBody<Device>();
            Assert.True(CommandProcessor.Instance.Do(new CommandSetItemValue(device.ParameterSetProperties.Get<IProperty>("Color_on"), 7)).IsSuccess());
            var form = new Form { Width = 900, Height = 600 };
            var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
            form.Controls.Add(workspace);
            form.Show();
            ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = device.Handle, Topic = "Properties" });

            // the user ticks "Print to file" in the print dialog and presses OK
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    var toFile = Descendants(dialog).OfType<CheckBox>().FirstOrDefault(x => x.Text == "Print to fil&e");
                    if (toFile != null)
                    {
                        timer.Stop();
                        toFile.Checked = true;
                        dialog.AcceptButton.PerformClick();
                        return;
                    }
                }
            };
            File.Delete("PropertiesReport.prn");
            timer.Start();
            Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandPrint(workspace)));
            form.Close();

            // the device's name (its label and its column's header), then the set's categories and their properties' texts and values in the set's order
            var printed = File.ReadAllLines("PropertiesReport.prn");
            File.Delete("PropertiesReport.prn");
            Assert.Equal(new[] { "Properties", "Meter1", "Meter1", "General", "Name\tMeter1", "Device type\tPAC3220", "LED colours", "LED colour when on\tRed", "LED colour when off\tRed" }, printed.Take(9));
        }

        /// <summary>Print parameter with three devices chosen: the preview is titled, its page scrolls as far as the third device's last row.</summary>
        [Fact]
        public void PrintParameterPreviewIsTitledAndScrollsToTheLastDevicesLastRow()
        {
            var project = m_Handler.Project;
            var handles = Enumerable.Range(1, 3).Select(n =>
            {
                var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC3220, InsertPosition.AsChild, project.MasterData.Handle, "Meter" + n);
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                return ((ICreatorCommand)command).Handles.Single();
            }).ToList();
            var mainForm = new Form();
            mainForm.Show();
            float lastRow = 0, shown = -1;
            string title = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var preview = Application.OpenForms.OfType<ReportForm>().FirstOrDefault(x => x.Visible);
                if (preview == null) return;
                timer.Stop();
                try
                {
                    title = preview.Text;
                    var report = (CockpitReport)typeof(ReportForm).GetField("m_Report", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(preview);
                    lastRow = report.Controls.Last().BoundsF.Bottom;
                    // the page's scroll range reaches the report's last row (scrolling it from here would wait in Mono's
                    // ScrollWindow for an X event another thread reads)
                    shown = Descendants(preview).OfType<Panel>().Single(x => x.AutoScroll).DisplayRectangle.Height;
                }
                finally
                {
                    preview.Close();
                }
            };
            timer.Start();
            Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandPrintPreviewAll(mainForm, handles, System.Drawing.Point.Empty, new System.Drawing.Size(600, 400), false)));
            mainForm.Close();
            Assert.Equal("Print preview", title);
            Assert.InRange(lastRow, 1000, shown);
        }

        /// <summary>Print parameter of a 3WL prints the rows its Properties view shows, no more (not Type_3WT, Visible="false" in its set), and
        /// the page's foot (page number, timestamp) below them, not among them.</summary>
        [Fact]
        public void PrintParameterPrintsTheRowsThePropertiesViewShows()
        {
            var project = m_Handler.Project;
            var command = new CommandNewProjectItem(project.ObjectHandler, TypeId.Sentron3WL, InsertPosition.AsChild, project.MasterData.Handle, "CB1");
            Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
            var handle = ((ICreatorCommand)command).Handles.Single();
            var mainForm = new Form { Width = 900, Height = 600 };
            var workspace = new WorkspaceControl { Dock = DockStyle.Fill, ProjectHandler = m_Handler };
            mainForm.Controls.Add(workspace);
            mainForm.Show();
            ((INavigationContext)workspace).SetContext(new NavigationContext { Handle = handle, Topic = "Properties" });
            var shown = workspace.GetItemNodeContainer(typeof(PropertyDisplayControl)).Lines.Select(x => x.Text).ToList();
            List<string> printed = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var preview = Application.OpenForms.OfType<ReportForm>().FirstOrDefault(x => x.Visible);
                if (preview == null) return;
                timer.Stop();
                try
                {
                    var report = (CockpitReport)typeof(ReportForm).GetField("m_Report", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(preview);
                    // what the page holds left of the values from the device's name down, top to bottom (a page info as such)
                    printed = report.Controls.Where(x => x.BoundsF.Left < 500 && x.BoundsF.Top >= 200).OrderBy(x => x.BoundsF.Top)
                        .Select(x => x is XRPageInfo ? "page info" : x.Text).ToList();
                }
                finally
                {
                    preview.Close();
                }
            };
            timer.Start();
            Assert.Equal(CommandResult.Success, CommandProcessor.Instance.Do(new CommandPrintPreviewAll(mainForm, new List<IProjectItemHandle> { handle }, System.Drawing.Point.Empty, new System.Drawing.Size(600, 400), false)));
            mainForm.Close();
            Assert.Contains("Module type", printed);
            Assert.DoesNotContain(handle.GetBody<Device>().ParameterSetProperties.Get<IProperty>("Type_3WT").Text, printed);
            // the device's name, the view's rows, then the page's foot
            Assert.Equal(new[] { "CB1" }.Concat(shown).Concat(new[] { "page info" }), printed);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }

    }
}
