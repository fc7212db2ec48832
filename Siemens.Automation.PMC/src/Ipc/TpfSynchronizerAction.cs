/*
 * Applies synchronizer decisions to the open project. Adding and deleting items go through the
 * shared command processor, renaming goes through the project index, and selection goes through a
 * set-current-item command. Each method reads the project from the application passed to the
 * constructor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls.Navigation;

namespace Siemens.Automation.PMC.Ipc
{
    public class TpfSynchronizerAction : ITpfSynchronizerAction
    {
        private readonly IApplication m_Application;

        public TpfSynchronizerAction(IApplication application)
        {
            m_Application = application;
        }

        IProjectItemHandle ITpfSynchronizerAction.Add(TypeId typeId, string name, IProjectItemHandle parentHandle)
        {
            ICreatorCommand command = new CommandNewProjectItem(m_Application.Project.ObjectHandler, typeId, InsertPosition.AsChild, parentHandle, name, false);
            CommandProcessor.Instance.Do(command);
            // Returns the first handle the command reports after it runs; First throws if the
            // command reports none.
            return command.Handles.First();
        }

        void ITpfSynchronizerAction.Remove(IProjectItemHandle handle)
        {
            CommandProcessor.Instance.Do(new CommandDeleteProjectItem(m_Application.Project.ObjectHandler, new [] { handle }));
        }

        void ITpfSynchronizerAction.SetName(IProjectItemHandle handle, string newName)
        {
            ((Project)m_Application.Project).Index.SetUniqueItemName(handle, newName);
        }

        void ITpfSynchronizerAction.SetSelection(IProjectItemHandle handle)
        {
            // Pending window messages are handled before the selection command runs.
            Application.DoEvents();
            CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext() { Handle = handle }, NavigationCommand.Default));
        }

        void ITpfSynchronizerAction.SetProjectName(string projectName)
        {
            // Only a real change assigns the name and sets IsDirty, so passing the current name
            // does nothing.
            if (m_Application.Project.ProjectName != projectName)
            {
                m_Application.Project.ProjectName = projectName;
                m_Application.IsDirty = true;
            }
        }
    }
}
