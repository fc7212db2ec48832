using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
	/// <summary>
	/// Tells whether an undo and a redo are possible after the command stack changed.
	/// </summary>
	public class UndoRedoStatusChangedEventArgs : EventArgs
	{
		public readonly bool IsUndoPossible;
		public readonly bool IsRedoPossible;

		public UndoRedoStatusChangedEventArgs(bool isUndoPossible, bool isRedoPossible)
		{
			this.IsUndoPossible = isUndoPossible;
			this.IsRedoPossible = isRedoPossible;
		}
	}
}
