/*
 * Exposes the application state to another process as a WCF service: each ITpfHandler call is
 * passed straight to the IApplicationState given at construction.
 */
using System;
using System.ServiceModel;
using Siemens.Automation.PMC.Utils;
using System.Linq;

namespace Siemens.Automation.PMC.Ipc
{
    /// <summary>
    /// InstanceContextMode.Single makes one object serve every call, so the host must be given this
    /// instance already built with its state.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TpfHandler : ITpfHandler
    {
        private readonly IApplicationState m_ApplicationState;

        public TpfHandler(IApplicationState applicationState)
        {
            m_ApplicationState = applicationState;
        }

        string ITpfHandler.GetProjectPath()
        {
            return m_ApplicationState.ProjectFolder;
        }

        bool ITpfHandler.IsBusy()
        {
            return m_ApplicationState.IsBusy;
        }

        bool ITpfHandler.IsReadOnly()
        {
            return m_ApplicationState.IsReadOnly;
        }

        void ITpfHandler.InformUser()
        {
            m_ApplicationState.InformUser();
        }

        void ITpfHandler.ParseTpf(Ipc.Tpf tpf)
        {
            m_ApplicationState.ProcessTpf(tpf);
        }

        void ITpfHandler.SetToForegound()
        {
            m_ApplicationState.SetToForegound();
        }
    }
}
