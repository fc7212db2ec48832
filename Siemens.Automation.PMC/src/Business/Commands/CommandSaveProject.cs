/*
 * Saves the open project according to a Query mode. No saves at once, File always asks for a file,
 * and Yes asks the user first when the project is dirty. A save to a named file adds the project
 * to the recent list when it succeeds. Every path that reaches the switch ends with the index
 * being notified through OnSaveProject, even on cancel or when nothing was written.
 */
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System;
using System.IO;
using System.Linq;
using SD = System.Diagnostics;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandSaveProject : CommandBase
    {
        /// <summary>
        /// Overwrite, SaveAs and WithCancel are aliases sharing the values of No, File and Yes, so
        /// they select the same switch cases.
        /// </summary>
        public enum Query
        {
            No,
            Yes,
            File,
            Overwrite = No,
            SaveAs = File,
            WithCancel = Yes
        }

        private readonly ProjectHandler m_ProjectHandler;
        private readonly Query m_Query;

        public CommandSaveProject(ProjectHandler projectHandler, Query query)
            : base(null, CommandType.NoUndo)
        {
            m_ProjectHandler = projectHandler;
            m_Query = query;
        }

        protected override CommandResult Do()
        {
            // With no open project there is nothing to save, and the finally block is not reached.
            if (!m_ProjectHandler.IsProjectOpen)
            {
                return CommandResult.Success;
            }

            Business.Project project = m_ProjectHandler.Project;

            try
            {
                switch (m_Query)
                {
                    case Query.No:
                        return Save();

                    case Query.File:
                        return SaveAs();
                    // Default handles Yes, also known as WithCancel. The prompt text depends on
                    // whether any item is still Modified.
                    default:
                        Runtime.Runtime.Instance.StartRuntime(false);

                        if (project.IsDirty)
                        {
                            string errorMsg;
                            if (project.Index.Items.Any(x => x.EditStatus == EditStatusEnum.Modified))
                            {
                                errorMsg = PMC.Properties.Resource.ErrorMsgProjectModifiedDeviceSynchronize_CAT_MESSAGE;
                            }
                            else
                            {
                                errorMsg = PMC.Properties.Resource.ProjectNotSaved_CAT_MESSAGE;
                            }

                            var result = FeedbackHandler.Show(errorMsg, "", PmcFeedbackBoxButton.YesNoCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK);
                            if (result == System.Windows.Forms.DialogResult.Cancel)
                            {
                                return CommandResult.Canceled;
                            }

                            // Answering No falls through to Success without writing the file.
                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                return Save();
                            }
                        }

                        return CommandResult.Success;
                }
            }
            finally
            {
                project.Index.OnSaveProject();
            }
        }

        private CommandResult Save()
        {
            Business.Project project = m_ProjectHandler.Project;
            // A project with no file name, or one that cannot be saved in place, goes to the file
            // dialog instead.
            if (string.IsNullOrEmpty(project.FileName) || !project.CanSave)
            {
                return SaveAs();
            }

            if (!SaveAs(project.FileName).IsSuccess)
            {
                return CommandResult.Error;
            }

            return CommandResult.Success;
        }

        private CommandResult SaveAs()
        {
            ProjectErrorCode result;

            // The dialog repeats until a save does not report an error. Closing the dialog with
            // anything other than OK ends it early with Canceled.
            do
            {
                string fileName;
                // The project's Name property supplies the suggested file name.
                if (FeedbackHandler.ShowSaveProjectFileDialog(PMC.Properties.Resource.SaveFileDialogTitle,
                        m_ProjectHandler.Project.MasterData.ParameterSetProperties.Get<Properties.IProperty>("Name").Value.ToString(), out fileName) != System.Windows.Forms.DialogResult.OK)
                {
                    return CommandResult.Canceled;
                }

                result = SaveAs(fileName);
            } while (result.IsError);

            return CommandResult.Success;
        }

        private ProjectErrorCode SaveAs(string fileName)
        {
            Business.Project project = m_ProjectHandler.Project;
            ProjectErrorCode result = project.Save(fileName);
            if (result.IsSuccess)
            {
                // The recent list gets the project's own file name after the save.
                m_ProjectHandler.RecentProjects.Add(project.ProjectName, project.FileName);
            }

            return result;
        }

    }
}
