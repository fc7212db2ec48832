/*
 * Describes an application's busy and read-only state and its project folder, and the actions of
 * handling a Tpf, notifying the user and coming to the foreground.
 */
using System.ServiceModel;

namespace Siemens.Automation.PMC.Ipc
{
    public interface IApplicationState
    {
        bool IsBusy { get;}
        bool IsReadOnly { get;}
        void ProcessTpf(Tpf tpf);
        string ProjectFolder { get; }
        void InformUser();
        void SetToForegound();
    }
}
