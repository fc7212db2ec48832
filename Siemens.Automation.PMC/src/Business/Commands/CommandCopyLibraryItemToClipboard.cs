/*
 * Copies one library item type to the clipboard through the object handler as a command.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandCopyLibraryItemToClipboard : CommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly LibraryItemTypeId m_Item;

        public CommandCopyLibraryItemToClipboard(
            ObjectHandlerProject objectHandler,
            LibraryItemTypeId item)
        {
            m_ObjectHandler = objectHandler;
            m_Item = item;
        }

        protected override CommandResult Do()
        {
            // No item means Canceled rather than a failure, and the object handler is never
            // called.
            if (m_Item == null)
            {
                return CommandResult.Canceled;
            }

            m_ObjectHandler.CopyItemToClipboard(m_Item);
            return CommandResult.Success;
        }
    }
}
