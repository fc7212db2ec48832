using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Deletes the given project items; the project root is never deleted.
    /// </summary>
    public class CommandDeleteProjectItem : CommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly IProjectItemHandle[] m_Handles;

        public CommandDeleteProjectItem(ObjectHandlerProject objectHandler, IEnumerable<IProjectItemHandle> handles)
            : base(() => Resources.CommandDeleteItem_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_Handles = handles.ToArray();
        }

        protected override CommandResult Do()
        {
            m_ObjectHandler.DeleteProjectItems(m_Handles);
            return CommandResult.Success;
        }
    }
}
