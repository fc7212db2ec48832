using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Controls;
using Xunit;

namespace PowerConfig.Tests
{
    /// <summary>Undo and redo of the project tree's rename and delete, as the main window runs them: its commands through the CommandProcessor on a project its ProjectHandler made.</summary>
    [Collection("009 project jobs")]
    public class Part009UndoTests : IDisposable
    {
        private readonly ProjectHandler m_Handler;

        public Part009UndoTests()
        {
            var app = new TestApplication();
            m_Handler = app.ProjectHandler = new ProjectHandler(app);
            m_Handler.CreateProject(new NewProject("", "", "Plant"));
        }

        public void Dispose()
        {
            m_Handler.CloseProject();
        }

        private Project Project => m_Handler.Project;

        private IProjectItemHandle Add(TypeId typeId, IProjectItemHandle target, string name)
        {
            var command = new CommandNewProjectItem(Project.ObjectHandler, typeId, InsertPosition.AsChild, target, name);
            Assert.True(CommandProcessor.Instance.Do(command).IsSuccess());
            return ((ICreatorCommand)command).Handles.Single();
        }

        /// <summary>A device renamed in the tree gets its old name back by undo and the new one again by redo.</summary>
        [Fact]
        public void RenameIsUndoneAndRedone()
        {
            var meter = Add(TypeId.PAC3220, Add(TypeId.Folder, Project.MasterData.Handle, "Hall"), "Meter1");

            Assert.True(CommandProcessor.Instance.Do(new CommandSetProjectItemName(Project.Index, meter, "Feeder")).IsSuccess());
            Assert.Equal("Feeder", meter.Name);

            CommandProcessor.Instance.Do(new CommandUndo());
            Assert.Equal("Meter1", meter.Name);
            Assert.Same(meter, Project.Index.Items.Get("Meter1"));
            CommandProcessor.Instance.Do(new CommandRedo());
            Assert.Equal("Feeder", meter.Name);
            Assert.Same(meter, Project.Index.Items.Get("Feeder"));
        }

        /// <summary>A device deleted from its folder comes back into that folder by undo, and redo deletes it again.</summary>
        [Fact]
        public void DeleteInFolderIsUndoneIntoTheFolder()
        {
            var folder = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            var meter = Add(TypeId.PAC3220, folder, "Meter1");

            Assert.True(CommandProcessor.Instance.Do(new CommandDeleteProjectItem(Project.ObjectHandler, new[] { meter })).IsSuccess());
            Assert.Empty(folder.GetChildren());

            CommandProcessor.Instance.Do(new CommandUndo());
            Assert.Same(meter, folder.GetChildren().Single());
            Assert.Equal("Hall", meter.Parent);
            CommandProcessor.Instance.Do(new CommandRedo());
            Assert.Empty(folder.GetChildren());
        }

        /// <summary>A device cut from one folder and pasted into another goes back by two undos and comes again by two redos (the copy the cut puts on the clipboard is no change of the project).</summary>
        [Fact]
        public void CutAndPasteAreUndoneAndRedone()
        {
            var hall = Add(TypeId.Folder, Project.MasterData.Handle, "Hall");
            var yard = Add(TypeId.Folder, Project.MasterData.Handle, "Yard");
            var meter = Add(TypeId.PAC3220, hall, "Meter1");

            // on the window thread, which handles the X clipboard's answers (on another thread they may reach it first)
            WindowThread.Run(() =>
            {
                Assert.True(CommandProcessor.Instance.Do(new CommandCutProjectItemToClipboard(Project.ObjectHandler, new[] { meter })).IsSuccess());
                Assert.True(CommandProcessor.Instance.Do(new CommandPasteItemFromClipboard(Project.ObjectHandler, InsertPosition.AsChild, yard)).IsSuccess());
                // given up again: with an owner, the workbench's clipboard poll on this thread asks it, and another thread reading X events may take the answer
                Clipboard.Clear();
            });
            Assert.Equal("Meter1", yard.GetChildren().Single().Name);

            CommandProcessor.Instance.Do(new CommandUndo());
            CommandProcessor.Instance.Do(new CommandUndo());
            Assert.Empty(yard.GetChildren());
            Assert.Same(meter, hall.GetChildren().Single());
            Assert.False(meter.IsDeleted);
            CommandProcessor.Instance.Do(new CommandRedo());
            Assert.Empty(hall.GetChildren());
            CommandProcessor.Instance.Do(new CommandRedo());
            Assert.Equal("Meter1", yard.GetChildren().Single().Name);
        }
    }
}
