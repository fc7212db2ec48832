using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Puts project items on the clipboard as cut data and deletes them from the project.
    /// </summary>
    public class CommandCutProjectItemToClipboard : CommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly IProjectItemHandle[] m_Handles;

        public CommandCutProjectItemToClipboard(ObjectHandlerProject objectHandler, IEnumerable<IProjectItemHandle> handles)
            : base(() => Resources.CommandCutItemToClipboard_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_Handles = handles.ToArray();
        }

        protected override CommandResult Do()
        {
            m_ObjectHandler.CopyProjectItemsToClipboard(m_Handles, FeedbackHandler.CreateProgress(Resources.ProgressCopyToClipboard, true), CopySource.Cut);
            m_ObjectHandler.DeleteProjectItems(m_Handles);
            return CommandResult.Success;
        }
    }
}
