/*
 * Opens a project from the recent list by running CommandOpenProject directly. Any non-success,
 * including a canceled save prompt, asks whether to remove the entry from the list.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandOpenRecentProject : CommandBase
    {
        private readonly ProjectHandler m_ProjectHandler;
        private readonly string m_FileName;
        public CommandOpenRecentProject(ProjectHandler projectHandler, string fileName)
            : base(null, CommandType.NoUndo)
        {
            m_ProjectHandler = projectHandler;
            m_FileName = fileName;
        }
        protected override CommandResult Do()
        {
            if (!((ICommand)new CommandOpenProject(m_ProjectHandler, m_FileName)).Do().IsSuccess())
            {
                if (FeedbackHandler.Show(string.Format(PMC.Properties.Resource.ProjectRemovedFromRecentList_CAT_MESSAGE, m_FileName), "",
                    PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK) == System.Windows.Forms.DialogResult.Yes)
                {
                    m_ProjectHandler.RecentProjects.Remove(m_FileName);
                }
            }
            // Success is returned regardless, so callers cannot tell whether the project was
            // opened.
            return CommandResult.Success;
        }
    }
}
