/*
 * Wraps a command that has already run, together with a project memento, so that it can sit in an
 * undo history. Do does nothing and reports success. Undo and Redo first restore the memento state
 * and then call the wrapped command, and the affected handles come from the memento.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    using System.Collections.Generic;
    using System.Linq;
    
    internal class AutoUndoCommand : ICommandWithLog
    {
        internal IEnumerable<IProjectItemHandle> Handles
        {
            get { return m_ProjectMemento.Handles; }
        }

        private readonly ICommand m_Command;
        private readonly ProjectMemento m_ProjectMemento;

        internal AutoUndoCommand(ICommand command, ProjectMemento projectMemento)
        {
            m_Command = command;
            m_ProjectMemento = projectMemento;
        }

        #region ICommand Members
        CommandType ICommand.CommandType
        {
            get { return m_Command.CommandType; }
        }

        string ICommand.Text
        {
            get { return m_Command.Text; }
        }

        CommandResult ICommand.Do()
        {
            return CommandResult.Success;
        }

        bool ICommand.Undo()
        {
			// The memento is reverted before the wrapped command's own Undo, and Redo keeps the
			// same order.
			m_ProjectMemento.Undo();
			m_Command.Undo();
            return true;
        }

        bool ICommand.Redo()
        {
            m_ProjectMemento.Redo();
            m_Command.Redo();
            return true;
        }

        public string GetHandles()
        {
            // Each handle becomes "ObjectId(TypeId)" and duplicates are dropped, so two handles
            // with ObjectId 7 and TypeId 3 yield a single "7(3)".
            var handles = Handles.Select(x => x.ObjectId + "(" + x.TypeId + ")").Distinct().ToArray();
            if (handles.Length == 0)
                return string.Empty;

            return string.Join(",", handles);
        }
        #endregion
    }
}
