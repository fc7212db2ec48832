using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Imports the items of a file written by the native export (a project file) relative to the
    /// target; they get new object ids.
    /// </summary>
    public class CommandImportProjectItems : CreatorCommandBase
    {
        private readonly ObjectHandlerProject m_ObjectHandler;
        private readonly InsertPosition m_InsertPosition;
        private readonly IProjectItemHandle m_TargetHandle;
        private readonly string m_ImportFileName;

        public CommandImportProjectItems(ObjectHandlerProject objectHandler, InsertPosition insertPosition, IProjectItemHandle targetHandle, string importFileName)
            : base(() => Resources.CommandImport_Text, CommandType.Normal)
        {
            m_ObjectHandler = objectHandler;
            m_InsertPosition = insertPosition;
            m_TargetHandle = targetHandle;
            m_ImportFileName = importFileName;
        }

        protected override CommandResult Do()
        {
            Handles = m_ObjectHandler.ImportProjectItems(m_ImportFileName, m_InsertPosition, m_TargetHandle,
                FeedbackHandler.CreateProgress(Resources.CommandImport_Text, true)).ToArray();

            // Nothing imported (stopped, or an empty file) is reported as Canceled.
            return Handles.Length == 0 ? CommandResult.Canceled : CommandResult.Success;
        }
    }
}
