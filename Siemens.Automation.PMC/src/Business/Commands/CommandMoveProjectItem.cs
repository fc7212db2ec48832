using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Moves project items to the given position relative to the target item.
    /// </summary>
    public class CommandMoveProjectItem : CommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly IEnumerable<IProjectItemHandle> m_Handles;
        private readonly InsertPosition m_InsertPosition;
        private readonly IProjectItemHandle m_Target;

        public CommandMoveProjectItem(ObjectHandlerProject objectHandler, IEnumerable<IProjectItemHandle> handles, InsertPosition insertPosition, IProjectItemHandle target)
            : base(() => Resources.CommandMoveItem_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_Handles = handles;
            m_InsertPosition = insertPosition;
            m_Target = target;
        }

        protected override CommandResult Do()
        {
            m_ObjectHandler.MoveProjectItems(m_Handles, m_InsertPosition, m_Target);
            return CommandResult.Success;
        }
    }
}
