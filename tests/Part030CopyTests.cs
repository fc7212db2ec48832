using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Notification;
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
                // given up again: with an owner, the workbench's clipboard poll on the window thread asks it, and another thread reading X events may take the answer
                Clipboard.Clear();
            }
            finally
            {
                app.ProjectHandler.CloseProject();
                File.Delete(file);
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }
    

        /// <summary>A PAC4200 with its address and port set is copied and pasted with "Communication parameters" unticked (the
        /// window, selecting the pasted item, reads its body before the paste's loader does, then once the loader has read it),
        /// then ticked: the window never hangs, the unticked copies get the type's default address and port, the ticked one keeps
        /// them, also in the saved and reopened project.</summary>
        [Fact]
        public void PasteOptionsApplyWhileTheWindowReadsThePastedItem()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new TestFeedback());
            // the main window's selection of the pasted item reads its body
            bool afterLoader = false;
            EventHandler<ContextEventArgs> select = (s, e) =>
            {
                if (afterLoader) SpinWait.SpinUntil(() => e.Context.Handle.IsBodyLoaded, TimeSpan.FromSeconds(10));
                e.Context.Handle.GetBody();
            };
            NotificationHandler.Instance.SetCurrentHandle += select;
            var app = new TestApplication();
            var file = Path.Combine(Path.GetTempPath(), "Part030Paste" + Guid.NewGuid().ToString("N") + ".splx");
            var copies = new IProjectItemHandle[3];
            // made on the window thread, as the program's project, so its change notices go there
            var mainContext = CommandProcessor.Instance.MainContext;
            var paste = Task.Run(() => WindowThread.Run(() =>
            {
                // the commands' posts go to the window thread, as the program's do
                CommandProcessor.Instance.MainContext = SynchronizationContext.Current;
                app.ProjectHandler = new ProjectHandler(app);
                app.ProjectHandler.CreateProject(new NewProject("", "", "Plant"));
                var project = app.ProjectHandler.Project;
                var add = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC4200, InsertPosition.AsChild, project.MasterData.Handle, "Meter1");
                Assert.True(CommandProcessor.Instance.Do(add).IsSuccess());
                var meter = ((ICreatorCommand)add).Handles.Single();
                meter.Communication.Tcp.HostAddress = HostAddress.FromStorageString("127.0.0.1");
                meter.Communication.Tcp.Port = 1502;
                Assert.True(CommandProcessor.Instance.Do(new CommandCopyProjectItemsToClipboard(project.ObjectHandler, new[] { meter })).IsSuccess());
                for (int i = 0; i < 3; i++)
                {
                    afterLoader = i == 1;
                    KernelSettings.Default.DialogsToIgnore.Set(DialogId.LoadOptions, new DialogStateLoadOptions(true, i == 2, true, true, true));
                    var command = new CommandPasteItemFromClipboard(project.ObjectHandler, InsertPosition.AsChild, project.MasterData.Handle);
                    Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                    copies[i] = ((ICreatorCommand)command).Handles.Single();
                }
                Clipboard.Clear();
            }));
            try
            {
                Assert.True(paste.Wait(TimeSpan.FromSeconds(60)), "the window hangs");
                // the reset ends with the port
                SpinWait.SpinUntil(() => copies[0].Communication.Tcp.Port == 502 && copies[1].Communication.Tcp.Port == 502, TimeSpan.FromSeconds(20));
                Action<IProjectItemHandle, bool> check = (handle, kept) =>
                {
                    Assert.Equal(kept ? "127.0.0.1" : "", handle.Communication.Tcp.HostAddress.ToStorageString());
                    Assert.Equal(kept ? 1502 : 502, handle.Communication.Tcp.Port);
                };
                for (int i = 0; i < 3; i++)
                    check(copies[i], i == 2);
                app.ProjectHandler.Project.Save(file);
                app.ProjectHandler.CloseProject();
                Assert.True(app.ProjectHandler.OpenProject(file));
                for (int i = 0; i < 3; i++)
                    check(app.ProjectHandler.Project.Index.Items[copies[i].ObjectId], i == 2);
            }
            finally
            {
                NotificationHandler.Instance.SetCurrentHandle -= select;
                CommandProcessor.Instance.MainContext = mainContext;
                if (paste.IsCompleted) app.ProjectHandler?.CloseProject();
                File.Delete(file);
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }

        /// <summary>A PAC1020 with a firmware its set doesn't list is cut and pasted on a gateway while the window, selecting the
        /// pasted item, reads its body and communication as the paste's loader traces the firmware to the window: the window
        /// never hangs and the meter is below the gateway.</summary>
        [Fact]
        public void CutMeterWithAnUnlistedFirmwarePastedOnAGatewayLeavesTheWindowResponsive()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            EventHandler<ContextEventArgs> select = (s, e) =>
            {
                SpinWait.SpinUntil(() => e.Context.Handle.IsLoading || e.Context.Handle.IsBodyLoaded, TimeSpan.FromSeconds(10));
                e.Context.Handle.GetBody();
                Assert.NotNull(e.Context.Handle.Communication);
            };
            NotificationHandler.Instance.SetCurrentHandle += select;
            var app = new TestApplication();
            var mainContext = CommandProcessor.Instance.MainContext;
            IProjectItemHandle gateway = null, pasted = null;
            // a name not reported before in this process
            string name = "Meter " + Guid.NewGuid().ToString("N");
            var paste = Task.Run(() => WindowThread.Run(() =>
            {
                // the trace is sent to the window thread, as the program's is
                CommandProcessor.Instance.MainContext = SynchronizationContext.Current;
                app.ProjectHandler = new ProjectHandler(app);
                app.ProjectHandler.CreateProject(new NewProject("", "", "Plant"));
                var project = app.ProjectHandler.Project;
                var add = new CommandNewProjectItem(project.ObjectHandler, TypeId.UMG, InsertPosition.AsChild, project.MasterData.Handle, "Gateway");
                Assert.True(CommandProcessor.Instance.Do(add).IsSuccess());
                gateway = ((ICreatorCommand)add).Handles.Single();
                add = new CommandNewProjectItem(project.ObjectHandler, TypeId.PAC1020, InsertPosition.AsChild, project.MasterData.Handle, name);
                Assert.True(CommandProcessor.Instance.Do(add).IsSuccess());
                var meter = ((ICreatorCommand)add).Handles.Single();
                meter.Communication.Firmware = "3.0";
                Assert.True(CommandProcessor.Instance.Do(new CommandCutProjectItemToClipboard(project.ObjectHandler, new[] { meter })).IsSuccess());
                var command = new CommandPasteItemFromClipboardAndSetGateway(project.ObjectHandler, InsertPosition.AsLastChild, gateway);
                Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
                pasted = project.Index.Items.Single(x => x.TypeId == TypeId.PAC1020);
                Clipboard.Clear();
            }));
            try
            {
                Assert.True(paste.Wait(TimeSpan.FromSeconds(30)), "the window hangs");
                Assert.Same(gateway, pasted.GetGatewayParent());
                Assert.Equal("3.0", pasted.Communication.Firmware);
                // reported
                Assert.True(Storage.unsupportedFwlst.Remove(name));
            }
            finally
            {
                NotificationHandler.Instance.SetCurrentHandle -= select;
                CommandProcessor.Instance.MainContext = mainContext;
                if (paste.IsCompleted) app.ProjectHandler?.CloseProject();
                AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            }
        }
    }
}
