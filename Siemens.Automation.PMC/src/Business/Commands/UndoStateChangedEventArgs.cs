/*
 * Carries the text and empty flag of an undo state change, both fixed by the constructor.
 */
using System;

namespace Siemens.Automation.PMC.Business.Commands
{
	public class UndoStateChangedEventArgs : EventArgs
	{
		public string Text { get; private set; }

		public bool IsEmpty { get; private set; }

		public UndoStateChangedEventArgs(string text, bool isEmpty)
		{
			Text = text;
			IsEmpty = isEmpty;
		}
	}
}
