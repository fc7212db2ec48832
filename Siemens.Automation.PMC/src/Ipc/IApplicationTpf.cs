/*
 * Extends the culture contract with busy state, user notification, foreground activation and Tpf
 * syncing.
 */
using System.ServiceModel;

namespace Siemens.Automation.PMC.Ipc
{
    public interface IApplicationTpf : Business.IApplicationCulture
    {
        bool IsBusy { get; }
        void InformUser();
        void SetToForeground();
        void SyncProject(Tpf tpf);
    }
}
