/*
 * Implements IApplicationState by passing calls to the main window interface and reading the
 * current project through the supplied delegate on each access. A missing project is handled by
 * the property that reads it: it counts as read-only and gives an empty folder. An incoming Tpf is
 * handled by first switching the language and then passing the whole Tpf to the window for project
 * synchronisation.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;

namespace Siemens.Automation.PMC.Ipc
{
    public class ApplicationState : IApplicationState
    {
        private readonly IApplicationTpf m_FormMain;
        private readonly Func<Project> m_GetProject;

        public ApplicationState(IApplicationTpf formMain, Func<Project> getProject)
        {
            m_FormMain = formMain;
            m_GetProject = getProject;
        }

        bool IApplicationState.IsBusy
        {
            get { return m_FormMain.IsBusy; }
        }

        bool IApplicationState.IsReadOnly
        {
            get
            {
                Project project = m_GetProject();
                // A null project also counts as read-only, so callers see "read-only" when nothing
                // is loaded at all.
                return project == null || !project.CanSave;
            }
        }

        void IApplicationState.ProcessTpf(Tpf tpf)
        {
            // The culture is set before the project is synced, so the window runs the sync under
            // the language the Tpf asks for.
            SetCulture(tpf.CurrentLanguage);
            SyncProject(tpf);
        }

        string IApplicationState.ProjectFolder
        {
            get
            {
                Project project = m_GetProject();
                return project == null ? "" : project.Folder;
            }
        }

        void IApplicationState.InformUser()
        {
            m_FormMain.InformUser();
        }

        public void SetToForegound()
        {
            m_FormMain.SetToForeground();
        }

        public virtual void SetCulture(string culture)
        {
            CommandProcessor.Instance.Do(new CommandSetCulture(m_FormMain, Languages.Instance.GetLanguage(culture)));
        }

        public virtual void SyncProject(Tpf tpf)
        {
            m_FormMain.SyncProject(tpf);
        }
    }
}
