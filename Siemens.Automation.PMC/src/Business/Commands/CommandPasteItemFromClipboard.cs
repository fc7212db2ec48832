/*
 * Pastes clipboard content into the project at a position relative to a target item, stores the
 * created handles and moves the current item to the first of them.
 */
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
   public class CommandPasteItemFromClipboard : CreatorCommandBase
   {
      private readonly ObjectHandlerProject m_ObjectHandler;
      private readonly InsertPosition m_InsertPosition;
      private readonly IProjectItemHandle m_TargetHandle;

      public CommandPasteItemFromClipboard(ObjectHandlerProject objectHandler, InsertPosition insertPosition, IProjectItemHandle targetHandle)
         : base(() => Resources.CommandPasteItemFromClipboard_Text, CommandType.Normal)
      {
         m_ObjectHandler = objectHandler;
         m_InsertPosition = insertPosition;
         m_TargetHandle = targetHandle;
      }

      protected override CommandResult Do()
      {
         // Handles is the result property of the creator base and is filled here; the paste runs
         // with a progress indicator titled by the command text.
         Handles = m_ObjectHandler.PasteItemFromClipboard(
            m_InsertPosition, m_TargetHandle, LoadOptionsType.NotSet, FeedbackHandler.CreateProgress(Resources.CommandPasteItemFromClipboard_Text, true)).ToArray();

         // An empty paste result is reported as Canceled, and no navigation is attempted.
         if(Handles.Length == 0)
         {
            return CommandResult.Canceled;
         }

         // This navigation runs through the processor while the paste is still running, so the
         // processor does not push it onto the undo stack on its own.
         CommandProcessor.Instance.Do(new CommandSetCurrentItem(new Controls.Navigation.NavigationContext { Handle = Handles.First() }, NavigationCommand.Default));
         return CommandResult.Success;
      }
   }
}
