// Stands in for the Janus WinForms controls: UICommand, one menu/toolbar command (a master in the
// UICommandManager, or an instance of one, joined by Key, on a bar or in a sub menu).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommand : Component
	{
		private string text;
		private InheritableBoolean enabled;
		private InheritableBoolean visible;
		private InheritableBoolean isChecked;
		private readonly UICommandCollection commands;
		// the manager of the bar or command whose list holds this copy; its master is found there
		internal Func<UICommandManager> owner;

		public UICommand(string key)
			: this(key, null)
		{
		}

		public UICommand(string key, string text)
		{
			Key = key;
			this.text = text;
			commands = new UICommandCollection(() => CommandsChanged?.Invoke(this, EventArgs.Empty), () => CommandManager ?? owner?.Invoke());
			if (key == "Separator")
			{
				CommandType = CommandType.Separator;
			}
		}

		public event CommandEventHandler Click;

		internal event EventHandler Changed;

		internal event EventHandler CommandsChanged;

		public string Key { get; set; }

		public string Name { get; set; }

		public object Tag { get; set; }

		public string Text
		{
			get { return text; }
			set { if (text != value) { text = value; OnChanged(); } }
		}

		public string ToolTipText { get; set; }

		public Image Image { get; set; }

		public int ImageIndex { get; set; } = -1;

		public string ImageKey { get; set; }

		public Shortcut Shortcut { get; set; }

		public CommandType CommandType { get; set; }

		public CommandStyle CommandStyle { get; set; }

		// a copy on a bar or in a menu holds its master's sub-commands, as the real control's copies do
		public UICommandCollection Commands
		{
			get
			{
				UICommand uICommand = (CommandManager ?? owner?.Invoke())?.Commands[Key];
				return uICommand == null || uICommand == this ? commands : uICommand.Commands;
			}
		}

		public CommandMergeType MergeType { get; set; }

		public CommandAlignment Alignment { get; set; }

		public ContentAlignment TextAlignment { get; set; }

		public InheritableBoolean IsEditableControl { get; set; }

		public UICommandManager CommandManager { get; internal set; }

		public InheritableBoolean Enabled
		{
			get { return enabled; }
			set { if (enabled != value) { enabled = value; OnChanged(); } }
		}

		public InheritableBoolean Visible
		{
			get { return visible; }
			set { if (visible != value) { visible = value; OnChanged(); } }
		}

		public object ControlValue { get; set; }

		public InheritableBoolean Checked
		{
			get { return isChecked; }
			set { if (isChecked != value) { isChecked = value; OnChanged(); } }
		}

		public bool IsEnabled
		{
			get { return enabled != InheritableBoolean.False; }
			set { Enabled = value ? InheritableBoolean.True : InheritableBoolean.False; }
		}

		public bool IsChecked
		{
			get { return isChecked == InheritableBoolean.True; }
			set { Checked = value ? InheritableBoolean.True : InheritableBoolean.False; }
		}

		public bool IsVisible
		{
			get { return visible != InheritableBoolean.False; }
			set { Visible = value ? InheritableBoolean.True : InheritableBoolean.False; }
		}

		public void InvokeOnClick()
		{
			if (CommandManager != null)
			{
				CommandManager.OnCommandClick(this);
			}
			else
			{
				OnClick(new CommandEventArgs(this));
			}
		}

		public UICommand Clone()
		{
			UICommand uICommand = new UICommand(Key, text);
			uICommand.Name = Name;
			uICommand.Tag = Tag;
			uICommand.Image = Image;
			uICommand.ImageIndex = ImageIndex;
			uICommand.CommandType = CommandType;
			uICommand.CommandStyle = CommandStyle;
			uICommand.enabled = enabled;
			uICommand.visible = visible;
			uICommand.isChecked = isChecked;
			return uICommand;
		}

		// raised when a value changes: the bars showing the command update their entries
		internal void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}

		internal void OnClick(CommandEventArgs e)
		{
			Click?.Invoke(this, e);
		}

		public override string ToString()
		{
			return Text ?? Key;
		}
	}
}
