using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Asks for a file and export type, then exports the project items into it; the project is
    /// not changed.
    /// </summary>
    public class CommandExportProjectItems : CommandBase
    {
        private readonly IProject m_Project;
        private readonly IProjectItemHandle[] m_Handles;

        public CommandExportProjectItems(IProject project, IEnumerable<IProjectItemHandle> handles)
        {
            m_Project = project;
            m_Handles = handles.ToArray();
        }

        protected override CommandResult Do()
        {
            string fileName;
            FeedbackHandler.ExportType exportType;
            if (FeedbackHandler.ShowExportDevicesFileDialog(out fileName, out exportType) != DialogResult.OK)
            {
                return CommandResult.Canceled;
            }

            try
            {
                m_Project.ObjectHandler.ExportProjectItems(m_Handles, fileName, FeedbackHandler.CreateProgress(Resources.ProgressExportDevices, true), exportType);
            }
            catch (UnauthorizedAccessException)
            {
                return CommandResult.Failed_AccessDenied;
            }
            return CommandResult.Success;
        }
    }
}
