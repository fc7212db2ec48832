/*
 * Base for undoable commands. The explicit ICommand members forward to protected members that
 * subclasses override, and Do is the one member each subclass must supply.
 */
using System;

namespace Siemens.Automation.PMC.Business.Commands
{
	public abstract class CommandBase : ICommand
	{
		private readonly Func<string> m_GetCommandName;

		private CommandType m_CommandType;

		protected CommandBase()
			: this(() => "", CommandType.NoChange)
		{
		}

		protected CommandBase(Func<string> getCommandName, CommandType commandType = CommandType.Normal)
		{
			m_GetCommandName = getCommandName;
			m_CommandType = commandType;
		}

		CommandType ICommand.CommandType { get { return CommandType; } }

		string ICommand.Text { get { return Text; } }

		protected CommandType CommandType { get { return m_CommandType; } set { m_CommandType = value; } }

		/// <summary>
		/// The name delegate runs on every read, so the text is the resource value at that moment.
		/// A null delegate gives an empty text.
		/// </summary>
		protected string Text { get { return m_GetCommandName == null ? "" : m_GetCommandName(); } }

		CommandResult ICommand.Do() { return Do(); }

		bool ICommand.Undo() { return Undo(); }

		bool ICommand.Redo() { return Redo(); }

		protected abstract CommandResult Do();

		protected virtual bool Undo() { return false; }

		protected virtual bool Redo() { return false; }
	}
}
