/*
 * Replaces the open project with a new one. The current project is first offered for saving, and a
 * failed or canceled save is returned unchanged, which stops the replacement.
 */
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandCreateProject : CommandBase
	{
		private readonly ProjectHandler m_ProjectHandler;
		private readonly INewProject m_NewProject;

		public CommandCreateProject(ProjectHandler projectHandler, INewProject newProject)
			: base(null, CommandType.NoUndo)
		{
			m_ProjectHandler = projectHandler;
			m_NewProject = newProject;
		}

		protected override CommandResult Do()
		{
			CommandResult result = ((ICommand)new CommandSaveProject(m_ProjectHandler, CommandSaveProject.Query.Yes)).Do();
			if (!result.IsSuccess())
			{
				return result;
			}
			m_ProjectHandler.CloseProject();
			// If creation fails, the result is Error and the old project is already closed.
			if (!m_ProjectHandler.CreateProject(m_NewProject).IsSuccess)
			{
				return CommandResult.Error;
			}
			return CommandResult.Success;
		}
	}
}
