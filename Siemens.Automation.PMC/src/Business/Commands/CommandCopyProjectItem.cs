using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Copies project items to the given position relative to the target; the copies get new
    /// object ids.
    /// </summary>
    public class CommandCopyProjectItem : CreatorCommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly IEnumerable<IProjectItemHandle> m_Handles;
        private readonly InsertPosition m_InsertPosition;
        private readonly IProjectItemHandle m_TargetHandle;

        public CommandCopyProjectItem(ObjectHandlerProject objectHandler, IEnumerable<IProjectItemHandle> handles, InsertPosition insertPosition, IProjectItemHandle targetHandle)
            : base(() => Resources.CommandCopyItem_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_Handles = handles;
            m_InsertPosition = insertPosition;
            m_TargetHandle = targetHandle;
        }

        protected override CommandResult Do()
        {
            Handles = m_ObjectHandler.CopyProjectItems(LoadOptionsType.Copy, m_Handles, m_InsertPosition, m_TargetHandle,
                FeedbackHandler.CreateProgress(Resources.CommandCopyItem_Text, true)).ToArray();

            return Handles.Length == 0 ? CommandResult.Canceled : CommandResult.Success;
        }
    }
}
