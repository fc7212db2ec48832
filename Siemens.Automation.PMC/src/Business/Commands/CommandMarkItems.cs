/*
 * Turns item ids or handles into a list of handles, dropping nulls, and on execution passes the
 * list to the project notification provider to mark those items; the command always reports
 * success and keeps no undo state.
 */
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Commands
{
   public class CommandMarkItems : CommandBase
   {
      private readonly IProjectItemHandle[] m_Handles;

      public CommandMarkItems(Project project, params Guid[] itemIds)
      {
         // An id with no item in the project index yields a handle whose IsNull is true; it is
         // filtered out, so unknown ids are skipped without error.
         m_Handles = itemIds.Select(x => project.Index.Items.Get(ObjectId.FromGuid(x)))
            .Where(x => !x.IsNull)
            .ToArray();
      }

      public CommandMarkItems(IEnumerable<IProjectItemHandle> handles)
      {
         m_Handles = handles.Where(x => x != null).ToArray();
      }

      public CommandMarkItems(params IProjectItemHandle[] handles)
      {
         m_Handles = handles.Where(x => x != null).ToArray();
      }

      protected override CommandResult Do()
      {
         NotificationHandler.Instance.GetService<INotificationHandlerProjectProvider>().FireMarkHandles(m_Handles);
         return CommandResult.Success;
      }
   }
}
