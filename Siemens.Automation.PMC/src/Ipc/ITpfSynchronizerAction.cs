/*
 * Edits a synchronizer applies to a project. Add returns the new item's handle, which can then be
 * the parent in later Add calls.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Ipc
{
    public interface ITpfSynchronizerAction
    {
        IProjectItemHandle Add(TypeId typeId, string name, IProjectItemHandle parentHandle);
        void Remove(IProjectItemHandle device);
        void SetName(IProjectItemHandle device, string newName);
        void SetSelection(IProjectItemHandle device);
        void SetProjectName(string projectName);
    }
}
