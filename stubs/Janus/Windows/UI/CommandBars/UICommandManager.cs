// Stands in for the Janus WinForms controls: UICommandManager, holds the master commands and the bars
// and raises CommandClick when an entry of a bar or context menu is clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.Common;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandManager : Component, ISupportInitialize
	{
		internal readonly List<UICommandBar> bars = new List<UICommandBar>();

		public UICommandManager()
		{
			Commands = new UICommandCollection(Refresh);
			CommandBars = new UICommandBarCollection(this);
			ContextMenus = new UIContextMenuCollection(this);
			EditContextMenu = new EditContextMenu();
		}

		public UICommandManager(IContainer container)
			: this()
		{
			container?.Add(this);
		}

		public event CommandEventHandler CommandClick;

		public UICommandCollection Commands { get; }

		public UICommandBarCollection CommandBars { get; }

		public UIContextMenuCollection ContextMenus { get; }

		public EditContextMenu EditContextMenu { get; }

		private UIRebar topRebar;
		private UIRebar bottomRebar;
		private UIRebar leftRebar;
		private UIRebar rightRebar;

		public UIRebar TopRebar
		{
			get { return topRebar; }
			set { topRebar = Docked(value, DockStyle.Top); }
		}

		public UIRebar BottomRebar
		{
			get { return bottomRebar; }
			set { bottomRebar = Docked(value, DockStyle.Bottom); }
		}

		public UIRebar LeftRebar
		{
			get { return leftRebar; }
			set { leftRebar = Docked(value, DockStyle.Left); }
		}

		public UIRebar RightRebar
		{
			get { return rightRebar; }
			set { rightRebar = Docked(value, DockStyle.Right); }
		}

		private static UIRebar Docked(UIRebar rebar, DockStyle dockStyle)
		{
			if (rebar != null)
			{
				rebar.Dock = dockStyle;
			}
			return rebar;
		}

		public Control ContainerControl { get; set; }

		public Guid Id { get; set; }

		public ImageList ImageList { get; set; }

		public ImageList LargeImageList { get; set; }

		public System.IO.Stream LayoutStream { get; set; }

		public InheritableBoolean ShowAddRemoveButton { get; set; }

		public InheritableBoolean ShowCustomizeButton { get; set; }

		public InheritableBoolean AllowCustomize { get; set; }

		public InheritableBoolean AllowClose { get; set; }

		public string SettingsKey { get; set; }

		public VisualStyleManager VisualStyleManager { get; set; }

		private readonly List<UICommand> merged = new List<UICommand>();

		public void MergeCommandManager(UICommandManager commandManager)
		{
			UnmergeCommandManager();
			foreach (UICommand item in commandManager.Commands)
			{
				if (!Commands.Contains(item.Key))
				{
					merged.Add(item);
				}
			}
			foreach (UICommand item2 in merged)
			{
				Commands.Add(item2);
			}
		}

		public void UnmergeCommandManager()
		{
			foreach (UICommand item in merged)
			{
				Commands.Remove(item);
			}
			merged.Clear();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Refresh();
		}

		internal UICommand Master(UICommand command)
		{
			return Commands[command.Key] ?? command;
		}

		internal void Refresh()
		{
			foreach (UICommand item in Commands)
			{
				item.CommandManager = this;
				item.Changed -= Command_Changed;
				item.Changed += Command_Changed;
				item.CommandsChanged -= Commands_Changed;
				item.CommandsChanged += Commands_Changed;
			}
			foreach (UICommandBar bar in bars)
			{
				bar.Rebuild();
			}
		}

		private void Commands_Changed(object sender, EventArgs e)
		{
			foreach (UICommandBar bar in bars)
			{
				bar.Rebuild();
			}
		}

		private void Command_Changed(object sender, EventArgs e)
		{
			foreach (UICommandBar bar in bars)
			{
				bar.UpdateItems();
			}
		}

		internal void OnCommandClick(UICommand command)
		{
			UICommand uICommand = Master(command);
			CommandType commandType = uICommand.CommandType;
			if (commandType == CommandType.Check || commandType == CommandType.CheckBoxCommand || commandType == CommandType.CheckButton || commandType == CommandType.ToggleButton)
			{
				// the clicked copy turns from the state it shows (its own, else its master's), and both take the new one
				InheritableBoolean value = (command.Checked == InheritableBoolean.Default ? uICommand.Checked : command.Checked) == InheritableBoolean.True ? InheritableBoolean.False : InheritableBoolean.True;
				uICommand.Checked = value;
				command.Checked = value;
			}
			CommandEventArgs e = new CommandEventArgs(uICommand);
			uICommand.OnClick(e);
			CommandClick?.Invoke(this, e);
		}
	}

	public class EditContextMenu
	{
		public ImageList ImageList { get; set; }

		public ImageList LargeImageList { get; set; }

		public void SetUseJanusEditMenu(Control control, bool value)
		{
		}
	}
}
