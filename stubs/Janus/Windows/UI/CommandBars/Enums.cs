// Stands in for the Janus WinForms controls: Janus.Windows.UI.CommandBars enumerations and event types.
using System;

namespace Janus.Windows.UI.CommandBars
{
	public enum CommandType { Command, Separator, SeparatorWithBackGround, Action, Check, CheckBoxCommand, CheckButton, ToggleButton, Combo, MDIMenu }

	public enum CommandStyle { Standard = 1, Text, Image, ImageOnly, TextImage, ImageAndText, Check, RadioButton }

	public enum CommandBarType { ToolBar, Menu, MenuBar }

	public enum CommandAlignment { Far = 1 }

	public enum CommandMergeType { MergeItems, Replace, AppendNewMenu }

	public enum ContentAlignment { MiddleCenter = 1 }

	public delegate void CommandEventHandler(object sender, CommandEventArgs e);

	public class CommandEventArgs : EventArgs
	{
		public UICommand Command { get; }

		public CommandEventArgs(UICommand command)
		{
			Command = command;
		}
	}
}
