/*
 * Opens a project file, named by argument or chosen in a dialog, after offering to save the
 * current project. Native .splx and .spl files open directly. The .sx and .par files are imported
 * into a freshly created project, which is then marked dirty. If opening fails, the previous
 * project is reopened from its file, or else a new empty project is created. Last, top-level items
 * are attached to the project item.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NET = System.Net;

using log4net;
using SD = System.Diagnostics;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandOpenProject : CommandBase
	{
		private readonly ProjectHandler m_ProjectHandler;
		private readonly string m_FileName;

		public CommandOpenProject(ProjectHandler projectHandler, string fileName = "")
			: base(null, CommandType.NoUndo)
		{
			m_ProjectHandler = projectHandler;
			m_FileName = fileName;
		}

		protected override CommandResult Do()
		{
			string fileName = m_FileName;
			// Only an empty argument shows the dialog. A given file name is not checked for
			// existence here.
			if (m_FileName.IsNullOrEmpty())
			{
				if (FeedbackHandler.ShowOpenProjectFileDialog(PMC.Properties.Resource.OpenFileDialogTitle, out fileName) != System.Windows.Forms.DialogResult.OK || !File.Exists(fileName))
				{
					return CommandResult.Canceled;
				}
			}
			// The lower-cased copy makes the extension check case-insensitive. For example,
			// Plant.PAR becomes plant.par and takes the ATC import branch, while the original name
			// is still used for opening.
			string l_CaseInsensitiveFileName = fileName.ToLower();
			if (!l_CaseInsensitiveFileName.EndsWith(".splx") && 
				! l_CaseInsensitiveFileName.EndsWith(".spl") && 
				! l_CaseInsensitiveFileName.EndsWith(".sx") && 
				! l_CaseInsensitiveFileName.EndsWith(".par"))
			{
				FeedbackHandler.Show(string.Format(PMC.Properties.Resource.FileTypeIsNotSupported_CAT_MESSAGE, Path.GetExtension(fileName)), "",
				PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
				return CommandResult.Error;
			}
			
			CommandResult result = ((ICommand)new CommandSaveProject(m_ProjectHandler, CommandSaveProject.Query.Yes)).Do();
			if (result.IsSuccess())
			{
				// Read before closing so the previous project can be reopened if the new file
				// fails.
				string prevProjectFileName = m_ProjectHandler.Project.FileName;
				m_ProjectHandler.CloseProject();
				bool success = false;
				try
				{
					if (l_CaseInsensitiveFileName.EndsWith(".splx") || l_CaseInsensitiveFileName.EndsWith(".spl"))
					{

						success = m_ProjectHandler.OpenProject(fileName);
					}
					if (l_CaseInsensitiveFileName.EndsWith(".sx"))
					{
						CommandProcessor.Instance.Do(new CommandCreateProject(m_ProjectHandler, new NewProject()));
						// The devices go in as children of the first index item of the new
						// project. Setting IsDirty makes the next prompting save ask about them.
						success = CommandProcessor.Instance.Do(new CommandImportSimarisDevices(m_ProjectHandler.Project.ObjectHandler, InsertPosition.AsChild, m_ProjectHandler.Project.Index.Items.First(), fileName)).IsSuccess();
						if (success)
						{
							m_ProjectHandler.Project.IsDirty = true;
						}
					}
					if (l_CaseInsensitiveFileName.EndsWith(".par"))
					{
						CommandProcessor.Instance.Do(new CommandCreateProject(m_ProjectHandler, new NewProject()));
						success = CommandProcessor.Instance.Do(new CommandImportATCDevices(m_ProjectHandler.Project.ObjectHandler, InsertPosition.AsChild, m_ProjectHandler.Project.Index.Items.First(), fileName)).IsSuccess();
						if (success)
						{
							m_ProjectHandler.Project.IsDirty = true;
						}

					}
					if (!success)
					{
						m_ProjectHandler.CloseProject();
					}
					result = success ? CommandResult.Success : CommandResult.Error;
				}
				catch (Exception ex)
				{
					// An exception leaves success false, so the fallback below still runs.
					s_Logger.ErrorFormat("Cannot open project {0}: {1} - {2}", fileName, ex, ex.StackTrace);
					FeedbackHandler.Show(string.Format("Cannot open project {0}: {1} - {2}", fileName, ex, ex.StackTrace), "",
						PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
					FeedbackHandler.Show(string.Format(PMC.Properties.Resource.ErrorMsgWrongFileFormat_CAT_MESSAGE, "", fileName), "",
						PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error, PmcFeedbackBoxAcceptButton.OK);
					result = CommandResult.Error;
				}
				

				// The result stays Error even when the previous project is reopened.
				if (!success && prevProjectFileName.IsNotNullOrEmpty())
				{
					success = m_ProjectHandler.OpenProject(prevProjectFileName);
				}
				if (!success)
				{
					CommandProcessor.Instance.Do(new CommandCreateProject(m_ProjectHandler, new NewProject()));
				}
				var projectItemHandle = m_ProjectHandler.Project.Index.Items.First(h => h.TypeId == TypeId.Project);
				// Items whose parent equals a default ObjectId, other than the project item
				// itself, get the project item as parent.
				foreach (var item in m_ProjectHandler.Project.Index.Items.Where(x => x.ParentId == new ObjectId() && x.TypeId != TypeId.Project))
				{
					item.ParentId = projectItemHandle.ObjectId;
				}
			}
			return result;
		}

		private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
