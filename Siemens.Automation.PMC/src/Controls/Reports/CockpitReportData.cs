using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Siemens.Automation.PMC.Controls.Reports
{
    
    /// <summary>
    /// Contains all necessary data for a report of @see Siemens.Automation.PMC.CockpitReportAttribute
    /// </summary>
    public class CockpitReportData
    {
        /// <summary>
        /// Marker put in front of a value that SubstringRight shortened, so a reader can tell the
        /// left part of the text is missing.
        /// </summary>
        private const string Prefix = "...";
        private const int MaxTextLength = 64;

        /// <summary>
        /// Name of the @see Siemens.Automation.PMC.Controls.Cockpits.Cockpit that has been exported to report
        /// </summary>
        public string CockpitName { get; set; }
        /// <summary>
        /// Name of the device.
        /// </summary>
        public string DeviceName { get; set; }
        /// <summary>
        /// Name of the Project
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// Full file path of the project file.
        /// </summary>
        public string ProjectFileName { get; set; }
        /// <summary>
        /// Full folder path of the project file
        /// </summary>
        public string ProjectFileNameFolder { get; set; }
        /// <summary>
        /// Description of the project
        /// </summary>
        public string ProjectDescription { get; set; }
        /// <summary>
        /// Version of the project
        /// </summary>
        public string ProjectVersion { get; set; }

        /// <summary>
        /// Creates a @see Siemens.Automation.PMC.Controls.Reports.CockpitReportData instance with necessary information
        /// </summary>
        /// <param name="workspaceControl">Instance of @see Siemens.Automation.PMC.Controls.Cockpits.WorkspaceControl to retrieve necessary objects</param>
        public CockpitReportData(WorkspaceControl workspaceControl)
        {
            CockpitName = workspaceControl.SelectedCockpit.Text;
            // Only the device name is shortened here, and the cockpit name is kept in full.
            DeviceName = workspaceControl.SelectedItem.Text.SubstringRight(Prefix, MaxTextLength);
            Init(workspaceControl.Project);
        }
		/// <summary>
        /// Creates a @see Siemens.Automation.PMC.Controls.Reports.CockpitReportData instance with necessary information
        /// </summary>
        /// <param name="project">Project that has been exported to report</param>
        /// <param name="reportName">Name of the report that has been generated</param>
        public CockpitReportData(Project project, string reportName)
        {
            CockpitName = reportName;
            // Reports built from a project alone have no selected device, so an empty name is used
            // instead of null.
            DeviceName = "";
            Init(project);
        }

        private void Init(Project project)
        {
            ProjectName = project.ProjectName.SubstringRight(Prefix, MaxTextLength);
             var projectFileName = project.FileName;
             // Without a saved file there is no path, so ProjectFileName and ProjectFileNameFolder
             // stay null rather than being set to empty text.
             if (projectFileName.IsNotNullOrEmpty())
             {
                 ProjectFileName = projectFileName.SubstringRight(Prefix, MaxTextLength);
                 // The folder is taken from the full path before shortening. Deriving it from the
                 // shortened ProjectFileName would give a wrong or cut folder.
                 ProjectFileNameFolder = Path.GetDirectoryName(projectFileName).SubstringRight(Prefix, MaxTextLength);
             }
             // Description and Version are read through the project's parameter set properties and
             // turned into display text before being shortened, like the other fields.
             ProjectDescription = project.MasterData.ParameterSetProperties.Get<IProperty>("Description").Value.ToDisplayString().SubstringRight(Prefix, MaxTextLength);
             ProjectVersion = project.MasterData.ParameterSetProperties.Get<IProperty>("Version").Value.ToDisplayString().SubstringRight(Prefix, MaxTextLength);
        }
    }
}
