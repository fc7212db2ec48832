using System.IO;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.PowerConfig
{
	/// <summary>
	/// The main window's caption: project name, a '*' while the project has unsaved changes, the
	/// program's own caption and, when versions are shown, its version.
	/// </summary>
	internal class FormMainTitle
	{
		private readonly Form m_Form;
		private readonly IApplication m_Application;
		private readonly string m_Title;

		internal FormMainTitle(FormMain form)
		{
			m_Form = form;
			m_Application = form;
			m_Title = form.Text;
		}

		internal void Refresh()
		{
			string title = m_Title;
			if (m_Application.IsShowVersions)
			{
				title = title + " " + PowerManagement.GetCurrentDisplayVersion();
			}

			IProject project = m_Application.Project;
			if (project != null)
			{
				string projectName = !string.IsNullOrEmpty(project.ProjectName)
					? project.ProjectName
					: Path.GetFileNameWithoutExtension(project.FileName ?? "");
				title = projectName + (m_Application.IsDirty ? "*" : "") + " - " + title;
			}

			m_Form.Text = title;
		}
	}
}
