/*
 * Builds a report for the workspace's selected cockpit and shows it in a print preview form placed
 * at the given start location, size and maximized state. The breaker test cockpit of the
 * Sentron3WA type is refused up front with a warning. Do records the project's report properties
 * as they were and the ones built for this report, and Undo and Redo write one or the other back
 * into the project.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Reports;
using Siemens.Automation.PMC.Utils;
using System.Drawing;


namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandPrintPreview : CommandBase
    {
        #region fields

        private readonly WorkspaceControl m_Workspace;
        private readonly Point m_StartLocation;
        private readonly Size m_StartSize;
        private readonly bool m_IsMaximized;
        private ReportProperties m_OldReportProperties;
        private ReportProperties m_ReportProperties;

        #endregion

        /// <summary>
        /// Stays null until a report has been created; after Do it gives the caller the handler
        /// that positions the preview form.
        /// </summary>
        public FormLocationAndSizeHandler FormLocationAndSizeHandler { get; private set; }

        public CommandPrintPreview(WorkspaceControl workspace, Point startLocation, Size startSize, bool isMaximized)
            : base(() => Resources.CommandPrintPreview_Text, CommandType.Normal)
        {
            m_Workspace = workspace;
            m_StartLocation = startLocation;
            m_StartSize = startSize;
            m_IsMaximized = isMaximized;
        }

        protected override CommandResult Do()
        {
            Application.DoEvents();

            if (m_Workspace.SelectedItem.Handle.TypeId == TypeId.Sentron3WA && m_Workspace.SelectedCockpit.Name == "CockpitBreakerTests")
            {
                FeedbackHandler.Show("Print/Print Preview is not supported for Breaker Tests", "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                return CommandResult.Canceled;
            }

            var reportActivator = new ReportActivator();
            var cockpitReport = reportActivator.Create(m_Workspace.SelectedCockpit, m_Workspace);
            if (cockpitReport != null)
            {
                // Captured before the new properties are built, so Undo restores the state the
                // project had when the preview opened.
                m_OldReportProperties = m_Workspace.Project.ReportProperties;
                m_ReportProperties = ReportProperties.Create(m_Workspace.Project, cockpitReport);

                var reportForm = new ReportForm();
                FormLocationAndSizeHandler = new FormLocationAndSizeHandler(reportForm, m_StartLocation, m_StartSize, m_IsMaximized);
                reportActivator.Show(reportForm, cockpitReport, m_ReportProperties);

                // IsModified is read after Show, so what happened to the report in the preview
                // decides between Success and Canceled.
                return cockpitReport.IsModified ? CommandResult.Success : CommandResult.Canceled;
            }

            // Reached when the activator produces no report for the selected cockpit; neither
            // property snapshot is taken in that case.
            return CommandResult.Error;
        }

        protected override bool Undo()
        {
            m_Workspace.Project.ReportProperties = m_OldReportProperties;
            return true;
        }

        protected override bool Redo()
        {
            m_Workspace.Project.ReportProperties = m_ReportProperties;
            return true;
        }
    }
}
