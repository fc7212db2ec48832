// Stands in for the Janus WinForms controls: Janus.Windows.UI.CommandBars enumerations and event types.
using System;

namespace Janus.Windows.UI.CommandBars
{
	public enum CommandType { Command, Separator, SeparatorWithBackGround, Action, Check, CheckBoxCommand, CheckButton, ToggleButton, Combo, MDIMenu }

	public enum CommandStyle { Default, Standard, Text, Image, ImageOnly, TextImage, ImageAndText, Check, RadioButton }

	public enum CommandBarType { ToolBar, Menu, MenuBar }

	public enum CommandAlignment { Near, Far }

	public enum CommandMergeType { MergeItems, Replace, AppendNewMenu }

	public enum ContentAlignment { MiddleLeft, MiddleCenter, MiddleRight }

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
