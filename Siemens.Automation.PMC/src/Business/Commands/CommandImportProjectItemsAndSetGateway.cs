
/*
 * Imports project items from a file as children of a target item, then runs a gateway-assignment
 * command for each imported handle with the target as its gateway. The inner import command is
 * built and run inside Do. Its Handles are read only after it succeeds.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandImportProjectItemsAndSetGateway : CommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly IProjectItemHandle m_TargetHandle;
        private readonly string m_ImportFileName;

        public CommandImportProjectItemsAndSetGateway(
            ObjectHandlerProject objectHandler,
            IProjectItemHandle targetHandle,
            string importFileName)
            : base(() => Resources.CommandImportAndSetGateway_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_TargetHandle = targetHandle;
            m_ImportFileName = importFileName;
        }

        protected override CommandResult Do()
        {
            ICreatorCommand importProjectItemsCommand = new CommandImportProjectItems(
                m_ObjectHandler,
                InsertPosition.AsChild,
                m_TargetHandle,
                m_ImportFileName);
            // A failed import is returned as is, and no gateway step runs.
            var result = importProjectItemsCommand.Do();
            if (result.IsSuccess())
            {
                foreach (var newHandle in importProjectItemsCommand.Handles)
                {
                    result = ((ICommand)new CommandSetGatewayDevice(m_TargetHandle, newHandle, false, false)).Do();
                    if (!result.IsSuccess())
                    {
                        // The first failed gateway step ends the loop and becomes the returned
                        // result; later handles are not processed.
                        break;
                    }
                }
            }

            return result;
        }
    }
}
