/*
 * Prints the report built for the workspace's selected cockpit, except for the breaker test
 * cockpit of the item type checked below, where a warning is shown and the command is canceled.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Reports;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Commands
{
   public class CommandPrint : CommandBase
   {
      private readonly WorkspaceControl m_Workspace;

      public CommandPrint(WorkspaceControl workspace)
      {
         m_Workspace = workspace;
      }

      protected override CommandResult Do()
      {
         // Handles pending window messages before the selection is read.
         Application.DoEvents();


         if ((m_Workspace.SelectedItem.Handle.TypeId == TypeId.Sentron3WA) &&
             m_Workspace.SelectedCockpit.Name == "CockpitBreakerTests")
         {
            FeedbackHandler.Show("Print/Print Preview is not supported for Breaker Tests", "",
               PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);

            return CommandResult.Canceled;
         }


         var activator = new ReportActivator();
         var report = activator.Create(m_Workspace.SelectedCockpit, m_Workspace);

         // Create can return null; then nothing is printed, yet the command still returns Success.
         if(report != null)
         {
            activator.Print(report);
         }


         return CommandResult.Success;
      }
   }
}
