/*
 * Builds one all-properties report for a list of items while showing progress, then shows it in a
 * modal preview form on the main form's thread. The project's report properties from before
 * generation and the ones created from the report are kept, so Undo and Redo can swap between
 * them. Generation happens inside the progress callback, which sets the result; the form is shown
 * only on Success, and otherwise the report is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Reports;
using Siemens.Automation.PMC.Utils;


namespace Siemens.Automation.PMC.Business.Commands
{
   public class CommandPrintPreviewAll : CommandBase
   {
      private readonly Control                    m_MainForm;
      private readonly List<IProjectItemHandle>   m_Handles;
      private readonly Point                      m_StartLocation;
      private readonly Size                       m_StartSize;
      private readonly bool                       m_IsMaximized;

      /// <summary>
      /// Report properties of the project before this command ran; Undo restores them.
      /// </summary>
      private ReportProperties       m_OldReportProperties;
      /// <summary>
      /// Properties created from the generated report; stays null when the report had no data, and
      /// Redo assigns whatever value it holds.
      /// </summary>
      private ReportProperties       m_ReportProperties;
      private Project                m_Project;

      public FormLocationAndSizeHandler FormLocationAndSizeHandler
      {
         get; private set;
      }

      public CommandPrintPreviewAll(Control mainForm, List<IProjectItemHandle> handles, Point startLocation, Size startSize, bool isMaximized)
         : base(() => Resources.CommandPrintPreview_Text, CommandType.Normal)
      {
         m_MainForm = mainForm;
         m_Handles = handles;
         m_StartLocation = startLocation;
         m_StartSize = startSize;
         m_IsMaximized = isMaximized;
         // The project comes from the first handle, so the list must not be empty; First throws on
         // an empty list.
         m_Project = m_Handles.First().Index.Project;
      }

      protected override CommandResult Do()
      {
         Application.DoEvents();

         var ret = CommandResult.Error;
         var reportForm = new ReportForm();
         CockpitReport report = null;

         IFeedbackProgressToken progressToken = FeedbackHandler.CreateProgress(PMC.Properties.Resource.ActPreparePrint, true);
         // The token is given one step per handle plus one; the callback itself reports one step
         // after the report properties are created.
         progressToken.Start(m_Handles.Count + 1, 0, () =>
         {
            // report generieren (activate = create)
            var activator = new ReportActivator();
            report = activator.Create("CockpitAllPropertiesReport", m_Handles, progressToken);

            // A null report or a stopped token leaves ret at Error, so no form is shown and any
            // report is disposed below.
            if(report == null || progressToken.IsStopped)
            {
               return;
            }

            // vorhandene reports sichern
            m_OldReportProperties = m_Project.ReportProperties;

            // Properties are created only when the report carries data.
            if(report.Data != null)
            {
               m_ReportProperties = ReportProperties.Create(m_Project, report);
            }

            progressToken.Progress(1);

            if(progressToken.IsStopped)
            {
               ret = CommandResult.Canceled;
               return;
            }

            if(!report.IsModified)
            {
               ret = CommandResult.Canceled;
            }

            ret = CommandResult.Success;
         });

         // Only Success opens the preview; the using block disposes the report once the modal
         // dialog closes.
         if(ret.IsSuccess() == true)
         {
            // Output Report
            ControlExtensions.Invoke(m_MainForm, () =>
            {
               using(report)
               {
                  // The handler is set up before the dialog opens, using the start location, size
                  // and maximized state passed in.
                  FormLocationAndSizeHandler = new FormLocationAndSizeHandler(reportForm, m_StartLocation, m_StartSize, m_IsMaximized);

                  if(report != null)
                  {
                     reportForm.OpenReport(report, m_ReportProperties);
                  }
                  reportForm.ShowDialog();
               }
            });
         }
         else if(report != null)
         {
            report.Dispose();
         }

         // The form is disposed on every path, whether it was shown or not.
         reportForm.Dispose();
         return ret;
      }

      protected override bool Undo()
      {
         m_Project.ReportProperties = m_OldReportProperties;
         return true;
      }

      protected override bool Redo()
      {
         m_Project.ReportProperties = m_ReportProperties;
         return true;
      }
   }
}
