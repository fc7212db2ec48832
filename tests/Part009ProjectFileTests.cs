using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Common.Commands;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers;
using Siemens.Automation.PMC.Driver.PAC4200;
using Pure = Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using IProperty = Siemens.Automation.PMC.Business.Properties.IProperty;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PowerConfig.Tests
{
    /// <summary>The main window's project file jobs: the open dialog, pasted devices saved and reopened.</summary>
    [Collection("009 project jobs")]
    public class Part009ProjectFileTests : IDisposable
    {
        private readonly TestFeedback m_Feedback = new TestFeedback();
        private readonly ProjectHandler m_Handler;
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "h33_" + Guid.NewGuid().ToString("N"));

        public Part009ProjectFileTests()
        {
            Directory.CreateDirectory(m_Dir);
            AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
            AppDomain.CurrentDomain.SetData("FeedbackHandler", null);
            Directory.Delete(m_Dir, true);
        }

        private Project Project => m_Handler.Project;

        private IProjectItemHandle Add(TypeId typeId, IProjectItemHandle target, string name)
        {
            var command = new CommandNewProjectItem(Project.ObjectHandler, typeId, InsertPosition.AsChild, target, name);
            Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
            return ((ICreatorCommand)command).Handles.Single();
        }

        private static string Tree(Project project)
        {
            return string.Join(";", project.Index.Items.Select(x => x.TypeId + ":" + x.Name + "<" + x.Parent));
        }

        /// <summary>The dialog of Project > Open and Edit > Import device takes its filters (the user cancels it).</summary>
        [Fact]
        public void ProjectOpenDialogShows()
        {
            AppDomain.CurrentDomain.SetData("FeedbackHandler", new FeedbackHandler());
            try
            {
                DialogResult result = DialogResult.None;
                WindowThread.Run(() =>
                {
                    var timer = new Timer { Interval = 500 };
                    timer.Tick += (s, e) =>
                    {
                        foreach (var form in Application.OpenForms.Cast<Form>().Where(x => x.Text == "Open project").ToArray())
                            form.Close();
                    };
                    timer.Start();
                    string fileName;
                    result = FeedbackHandler.ShowOpenProjectFileDialog("Open project", out fileName);
                    timer.Dispose();
                });
                Assert.Equal(DialogResult.Cancel, result);
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("FeedbackHandler", m_Feedback);
            }
        }

        /// <summary>A device copied and pasted, then cut and pasted into another folder, opens its body; the project is saved, saved as, and reopened with each device in its place.</summary>
        [Fact]
        public void PastedDevicesAreSavedAndReopened()
        {
            var hall = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            var store = Add(TypeId.Folder, Project.MasterData.Handle, "Store");
            var meter = Add(TypeId.PAC3220, hall, "Meter1");
            meter.Communication.Tcp.HostAddress = HostAddress.FromIpAddress(System.Net.IPAddress.Parse("127.0.0.7"));
            KernelSettings.Default.DialogsToIgnore.Set(DialogId.LoadOptions, new DialogStateLoadOptions(true, true, true, true, true));
            string file = Path.Combine(m_Dir, "plant.splx");
            m_Feedback.FileNames.Enqueue(file);
            Assert.True(CommandProcessor.Instance.Do(new CommandSaveProject(m_Handler, CommandSaveProject.Query.SaveAs)).IsSuccess());

            WindowThread.Run(() =>
            {
                Assert.True(CommandProcessor.Instance.Do(new CommandCopyProjectItemsToClipboard(Project.ObjectHandler, new[] { meter })).IsSuccess());
                Assert.True(CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(Project.ObjectHandler, InsertPosition.AsChild, hall)).IsSuccess());
            });
            var copy = hall.GetChildren().Single(x => x != meter);
            Assert.NotNull(copy.GetBody());
            Assert.Equal("127.0.0.7", copy.Communication.Tcp.HostAddress.ToStorageString());

            WindowThread.Run(() =>
            {
                Assert.True(CommandProcessor.Instance.Do(new CommandCutProjectItemToClipboard(Project.ObjectHandler, new[] { copy })).IsSuccess());
                Assert.True(CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(Project.ObjectHandler, InsertPosition.AsChild, store)).IsSuccess());
            });
            var moved = store.GetChildren().Single();
            Assert.NotNull(moved.GetBody());
            // cut again and pasted back
            WindowThread.Run(() =>
            {
                Assert.True(CommandProcessor.Instance.Do(new CommandCutProjectItemToClipboard(Project.ObjectHandler, new[] { moved })).IsSuccess());
                Assert.True(CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(Project.ObjectHandler, InsertPosition.AsChild, store)).IsSuccess());
                // given up again: with an owner, the workbench's clipboard poll on this thread asks it, and another thread reading X events may take the answer
                Clipboard.Clear();
            });
            moved = store.GetChildren().Single();
            string tree = Tree(Project);

            Assert.True(CommandProcessor.Instance.Do(new CommandSaveProject(m_Handler, CommandSaveProject.Query.No)).IsSuccess());
            string other = Path.Combine(m_Dir, "other.splx");
            m_Feedback.FileNames.Enqueue(other);
            Assert.True(CommandProcessor.Instance.Do(new CommandSaveProject(m_Handler, CommandSaveProject.Query.SaveAs)).IsSuccess());
            m_Handler.CloseProject();

            foreach (string saved in new[] { file, other })
            {
                Assert.True(m_Handler.OpenProject(saved));
                Assert.Equal(tree, Tree(Project));
                var reopened = Project.Index.Items.Single(x => x.Parent == "Store");
                Assert.NotNull(reopened.GetBody());
                Assert.Equal("127.0.0.7", reopened.Communication.Tcp.HostAddress.ToStorageString());
                m_Handler.CloseProject();
            }
        }

        /// <summary>A 2.0 project (.spl) of 014 holding a folder with a PAC4200 is opened by the program (030's exe, given the file) and, once its old-version question is answered, converted through 036 beside it into a current project with the folder and the meter.</summary>
        [Fact]
        public void Version20ProjectOpensInTheMainWindow()
        {
            var factory = Pure.ProjectFactory.Instance(CultureInfo.InvariantCulture);
            DriverInfo info = factory.DeviceDriverFactory.DeviceDrivers.Keys.Single(di => di.DriverGuid == PAC4200Driver.DeviceDriverGuidPAC4200);
            Pure.Project old = factory.CreateProject(ProductTypeEnum.SPConfig, "Plant20", "", m_Dir);
            old.CommandManager.ExecuteCommand(new CmdCreateFolderAndCreateNode(old, old.HWTree, old.HWTree.Root, null));
            var meter = new PACMeasuringDevice("E1", "incoming feeder", info);
            old.CommandManager.ExecuteCommand(new CmdAddElementToProjectBase(old, meter, null));
            old.CommandManager.ExecuteCommand(new CmdCreateNode(old.HWTree, old.HWTree.Root.Children[0], meter, true, null));
            meter.DeviceConfig.ParameterProvider.SetParameter("Name", (object)"E1");
            factory.SaveProjectBase(old);
            factory.CloseProject(old);
            string file = Path.Combine(m_Dir, "Plant20.spl");

            var exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ProjectHandler).Assembly.CodeBase).LocalPath), "Siemens.Automation.PMC.PowerConfig.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + file + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["TMPDIR"] = m_Dir;
            var log = Path.Combine(m_Dir, "Siemens.Automation.PMC.PowerConfig.Log.log");
            using (var program = Process.Start(start))
            {
                try
                {
                    var until = DateTime.Now.AddSeconds(90);
                    while (!program.HasExited && DateTime.Now < until && !XDoTool("search --onlyvisible --name ^OK$"))
                        Thread.Sleep(500);
                    Assert.True(XDoTool("key Return"));
                    while (!program.HasExited && DateTime.Now < until && !(File.Exists(log) && ReadShared(log).Contains("SetCurrentItem to: Plant20")))
                        Thread.Sleep(500);
                    Assert.Contains("SetCurrentItem to: Plant20", ReadShared(log));
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                }
            }

            m_Handler.CloseProject();
            Assert.True(m_Handler.OpenProject(Path.Combine(m_Dir, "Plant20.splx")));
            var converted = Project.Index.Items.Single(x => x.TypeId == TypeId.PAC4200);
            Assert.Equal("E1", converted.Name);
            Assert.Equal(TypeId.Folder, converted.GetParent().TypeId);
        }

        /// <summary>A project with every device as its set makes it is saved and reopened without the warning of unsupported firmware; a meter with a firmware its set doesn't list is named in it.</summary>
        [Fact]
        public void ReopenedProjectWarnsOnlyOfUnlistedFirmware()
        {
            var hall = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            Add(TypeId.PAC3200, hall, "Meter1");
            var meter = Add(TypeId.PAC4200, hall, "Meter2");
            Add(TypeId.Sentron3WL, hall, "Breaker1");
            foreach (var type in TypeId.GetAllDevices().Where(x => x != TypeId.PAC3200 && x != TypeId.PAC4200 && x != TypeId.Sentron3WL))
                Add(type, hall, "Device " + type);
            string file = Path.Combine(m_Dir, "plant.splx");
            Func<string> reopen = () =>
            {
                Assert.True(Project.Save(file).IsSuccess);
                m_Handler.CloseProject();
                m_Feedback.Messages.Clear();
                // the list of reported devices is the process's: another test's project may have left one
                Storage.unsupportedFwlst.Clear();
                Assert.True(m_Handler.OpenProject(file));
                m_Handler.CheckForUnsupportedFirmware();
                return string.Join("|", m_Feedback.Messages);
            };
            Assert.DoesNotContain(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUnsupportedFwVersionDetailsHeader, reopen());

            meter = Project.Index.Items.Single(x => x.Name == "Meter2");
            meter.Communication.Firmware = "9.9";
            Assert.Contains(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUnsupportedFwVersionDetailsHeader, reopen());
        }

        /// <summary>A UDC's HTTP port set in the project is saved with it and reopened.</summary>
        [Fact]
        public void UdcHttpPortIsSavedAndReopened()
        {
            Add(TypeId.UDC, Project.MasterData.Handle, "Udc1").Communication.Tcp.HttpPort = 8080;
            string file = Path.Combine(m_Dir, "plant.splx");
            Assert.True(Project.Save(file).IsSuccess);
            m_Handler.CloseProject();
            Assert.True(m_Handler.OpenProject(file));
            Assert.Equal(8080, Project.Index.Items.Single(x => x.TypeId == TypeId.UDC).Communication.Tcp.HttpPort);
        }

        /// <summary>One of two meters in a saved folder is deleted: saved again and reopened, the folder and the other meter keep their places.</summary>
        [Fact]
        public void DeletedMeterLeavesItsFolderInPlace()
        {
            var hall = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            var meter = Add(TypeId.PAC3220, hall, "Meter1");
            Add(TypeId.PAC3220, hall, "Meter2");
            string file = Path.Combine(m_Dir, "plant.splx");
            Assert.True(Project.Save(file).IsSuccess);
            Assert.True(CommandProcessor.Instance.Do(new CommandDeleteProjectItem(Project.ObjectHandler, new[] { meter })).IsSuccess());
            string tree = Tree(Project);
            Assert.True(Project.Save(file).IsSuccess);
            m_Handler.CloseProject();
            Assert.True(m_Handler.OpenProject(file));
            Assert.Equal(tree, Tree(Project));
        }

        /// <summary>A SEM3 and a PAC1200 (sets without parameters of their own) are saved and reopened with their communication.</summary>
        [Fact]
        public void DevicesWithOnlyTheirNameAreReopened()
        {
            Add(TypeId.SEM3, Project.MasterData.Handle, "Sem1");
            Add(TypeId.PAC1200, Project.MasterData.Handle, "Bcm1");
            string file = Path.Combine(m_Dir, "plant.splx");
            Assert.True(Project.Save(file).IsSuccess);
            m_Handler.CloseProject();
            Assert.True(m_Handler.OpenProject(file));
            foreach (var handle in Project.Index.Items)
                Assert.NotNull(handle.Communication);
        }

        private static bool XDoTool(string arguments)
        {
            using (var tool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                tool.StandardOutput.ReadToEnd();
                tool.WaitForExit();
                return tool.ExitCode == 0;
            }
        }

        private static string ReadShared(string file)
        {
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }
    }
}
