using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Copies project items to the clipboard; the project is not changed.
    /// </summary>
    public class CommandCopyProjectItemsToClipboard : CommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly IProjectItemHandle[] m_Handles;

        public CommandCopyProjectItemsToClipboard(ObjectHandlerProject objectHandler, IEnumerable<IProjectItemHandle> handles)
        {
            m_ObjectHandler = objectHandler;
            m_Handles = handles.ToArray();
        }

        protected override CommandResult Do()
        {
            m_ObjectHandler.CopyProjectItemsToClipboard(m_Handles, FeedbackHandler.CreateProgress(Resources.ProgressCopyToClipboard, true));
            return CommandResult.Success;
        }
    }
}
