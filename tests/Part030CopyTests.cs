using System;
using System.IO;
using System.Linq;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using Xunit;

namespace PowerConfig.Tests
{
    public class Part030CopyTests
    {
        [Fact]
        public void DeviceOfAnOpenedProjectIsCopied()
        {
            // a device read back from a saved project (host address, baud rate and serial format stored as text) goes to the clipboard
            // with the program's own feedback handler (009 caches the last one it looked up: another test's may stay cached)
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            var app = new TestApplication();
            app.ProjectHandler = new ProjectHandler(app);
            app.ProjectHandler.CreateProject(new NewProject("", "", "Plant"));
            var file = Path.Combine(Path.GetTempPath(), "Part030Copy" + Guid.NewGuid().ToString("N") + ".splx");
            try
            {
                var project = app.ProjectHandler.Project;
                Assert.True(CommandProcessor.Instance.Do(new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC3220, InsertPosition.AsChild, project.MasterData.Handle, "Meter1")).IsSuccess());
                project.Save(file);
                app.ProjectHandler.CloseProject();
                Assert.True(app.ProjectHandler.OpenProject(file));

                project = app.ProjectHandler.Project;
                var meter = project.Index.Items.Single(x => x.TypeId == TypeId.PAC3220);
                Assert.True(CommandProcessor.Instance.Do(new CommandCopyProjectItemsToClipboard(project.ObjectHandler, new[] { meter })).IsSuccess());
            }
            finally
            {
                app.ProjectHandler.CloseProject();
                File.Delete(file);
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }
    }
}
