
/*
 * Pastes clipboard content at a given position relative to a target item, then assigns a gateway
 * to each pasted handle. The inner paste command runs first, and its Handles are read only if it
 * succeeds. The first failed step stops the loop, and that result is returned.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandPasteItemFromClipboardAndSetGateway : CommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly InsertPosition m_InsertPosition;
        private readonly IProjectItemHandle m_TargetHandle;

        public CommandPasteItemFromClipboardAndSetGateway(
            ObjectHandlerProject objectHandler,
            InsertPosition insertPosition,
            IProjectItemHandle targetHandle)
            : base(() => Resources.CommandPasteItemFromClipboard_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_InsertPosition = insertPosition;
            m_TargetHandle = targetHandle;
        }

        protected override CommandResult Do()
        {
            ICreatorCommand pasteItemFromClipboard = new CommandPasteItemFromClipboard(m_ObjectHandler, m_InsertPosition, m_TargetHandle);
            var result = pasteItemFromClipboard.Do();
            if (result.IsSuccess())
            {
                foreach (var newHandle in pasteItemFromClipboard.Handles)
                {
                    ICommand setGateway = new CommandSetGatewayDevice(m_TargetHandle, newHandle, false, false);
                    // The object casts force a reference comparison, so a distinct handle instance
                    // for the same item still counts as different. Example: a pasted item whose
                    // gateway parent is G, with G not the target T, gets G; one with no gateway
                    // parent gets T.
                    if (newHandle.GetGatewayParent() != null && (object)newHandle.GetGatewayParent() != (object)m_TargetHandle)
                    {
                        setGateway = new CommandSetGatewayDevice(newHandle.GetGatewayParent(), newHandle, false, false);
                    }
                        
                    result = setGateway.Do();
                    if (!result.IsSuccess())
                    {
                        break;
                    }
                }
            }

            return result;
        }
    }
}
