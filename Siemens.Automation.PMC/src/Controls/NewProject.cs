/*
 * Holds a file name, description and display name for a new project and copies them onto a
 * Business Project through INewProject.WriteToProject. The parameterless constructor supplies an
 * empty file name and description and the resource default name.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls
{
    public class NewProject : INewProject
    {
        private readonly string m_FileName;
        private readonly string m_Description;
        private readonly string m_Text;

        /// <summary>
        /// default ctor with default values
        /// </summary>
        public NewProject()
            : this("", "", Resource.NewProjectName)
        {
            // empty
        }

        /// <summary>
        /// user defined values
        /// </summary>
        public NewProject(string fileName, string description, string text)
        {
            m_FileName = fileName;
            m_Description = description;
            m_Text = text;
        }

        // override own values
        void INewProject.WriteToProject(Siemens.Automation.PMC.Business.Project project)
        {
            // A null or empty file name leaves the project's existing FileName in place.
            // Description and name are always overwritten, even with empty strings.
            if (!string.IsNullOrEmpty(m_FileName))
            {
                project.FileName = m_FileName;
            }
            project.MasterData.ParameterSetProperties.Get<IProperty>("Description").SetValueRaw(m_Description);
            project.ProjectName = m_Text;
            // Every project written through this path is marked as not being a Step 7 project.
            project.IsStep7Project = false;
        }
    }
}
