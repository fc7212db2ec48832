// Stands in for the Janus WinForms controls: UICommandBar, a menu bar or tool bar showing its commands
// as a MenuStrip/ToolStrip whose entries raise the manager's CommandClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandBar : Control, System.ComponentModel.ISupportInitialize
	{
		private UICommandManager commandManager;
		private ToolStrip strip;
		private bool dirty;
		// between BeginInit and EndInit the bar is rebuilt once, at EndInit
		private bool initializing;

		public UICommandBar()
		{
			Commands = new UICommandCollection(Rebuild, () => commandManager);
			Dock = DockStyle.Top;
		}

		public UICommandCollection Commands { get; }

		public string Key { get; set; }

		public CommandBarType CommandBarType { get; set; }

		public InheritableBoolean AllowClose { get; set; }

		public InheritableBoolean ShowAddRemoveButton { get; set; }

		public InheritableBoolean ShowCustomizeButton { get; set; }

		public int MergeRowOrder { get; set; }

		public CommandStyle CommandsStyle { get; set; }

		public InheritableBoolean LockCommandBar { get; set; }

		public InheritableBoolean AllowCustomize { get; set; }

		public bool FullRow { get; set; }

		public InheritableBoolean UseThemes { get; set; }

		public ImageList ImageList { get; set; }

		public ImageList LargeImageList { get; set; }

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			Rebuild();
		}

		public UICommandManager CommandManager
		{
			get { return commandManager; }
			set
			{
				commandManager?.bars.Remove(this);
				commandManager = value;
				value?.bars.Add(this);
				Rebuild();
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (dirty)
			{
				Rebuild();
			}
		}

		internal void Rebuild()
		{
			dirty = !IsHandleCreated;
			if (dirty || initializing)
			{
				return;
			}
			if (strip == null)
			{
				strip = CommandBarType == CommandBarType.ToolBar ? new ToolStrip() : new MenuStrip();
				strip.Dock = DockStyle.Fill;
				Controls.Add(strip);
			}
			// an open drop down stays usable until it closes, as the real command bar's does: the bar is rebuilt then
			foreach (ToolStripItem item in strip.Items)
			{
				if (item is ToolStripDropDownItem toolStripDropDownItem && toolStripDropDownItem.HasDropDownItems && toolStripDropDownItem.DropDown.Visible)
				{
					toolStripDropDownItem.DropDown.Closed -= DropDown_Closed;
					toolStripDropDownItem.DropDown.Closed += DropDown_Closed;
					return;
				}
			}
			Clear(strip.Items);
			strip.Items.AddRange(MakeItems(Commands, strip is MenuStrip));
			Height = strip.PreferredSize.Height;
			UpdateItems();
		}

		internal ToolStripItem[] MakeItems(IEnumerable<UICommand> commands, bool menu)
		{
			List<ToolStripItem> list = new List<ToolStripItem>();
			foreach (UICommand item in commands)
			{
				UICommand uICommand = commandManager?.Master(item) ?? item;
				if (item.CommandType == CommandType.Separator || uICommand.CommandType == CommandType.Separator)
				{
					list.Add(new ToolStripSeparator());
					continue;
				}
				UICommandCollection children = item.Commands.Count > 0 ? item.Commands : uICommand.Commands;
				ToolStripItem toolStripItem;
				if (menu || children.Count > 0)
				{
					ToolStripDropDownItem toolStripDropDownItem = menu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
					// a drop down is a window of its own: an entry without sub-commands gets none
					if (children.Count > 0)
					{
						toolStripDropDownItem.DropDownItems.AddRange(MakeItems(children, true));
					}
					toolStripItem = toolStripDropDownItem;
				}
				else
				{
					toolStripItem = new ToolStripButton();
				}
				toolStripItem.Tag = item;
				item.Changed -= Instance_Changed;
				item.Changed += Instance_Changed;
				item.CommandsChanged -= Instance_CommandsChanged;
				item.CommandsChanged += Instance_CommandsChanged;
				toolStripItem.Click += Item_Click;
				list.Add(toolStripItem);
			}
			return list.ToArray();
		}

		// the entries made before are disposed with their drop down windows
		internal static void Clear(ToolStripItemCollection items)
		{
			ToolStripItem[] array = new ToolStripItem[items.Count];
			items.CopyTo(array, 0);
			items.Clear();
			foreach (ToolStripItem item in array)
			{
				if (item is ToolStripDropDownItem toolStripDropDownItem && toolStripDropDownItem.HasDropDownItems)
				{
					Clear(toolStripDropDownItem.DropDownItems);
					toolStripDropDownItem.DropDown.Dispose();
				}
				item.Dispose();
			}
		}

		private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			((ToolStripDropDown)sender).Closed -= DropDown_Closed;
			BeginInvoke(new MethodInvoker(Rebuild));
		}

		private void Instance_Changed(object sender, EventArgs e)
		{
			UpdateItems();
		}

		private void Instance_CommandsChanged(object sender, EventArgs e)
		{
			Rebuild();
		}

		private void Item_Click(object sender, EventArgs e)
		{
			ToolStripItem toolStripItem = (ToolStripItem)sender;
			if (toolStripItem is ToolStripDropDownItem toolStripDropDownItem && toolStripDropDownItem.HasDropDownItems)
			{
				return;
			}
			commandManager?.OnCommandClick((UICommand)toolStripItem.Tag);
		}

		internal void UpdateItems()
		{
			if (strip != null)
			{
				Update(strip.Items, commandManager);
			}
		}

		internal static void Update(ToolStripItemCollection items, UICommandManager manager)
		{
			foreach (ToolStripItem item in items)
			{
				if (!(item.Tag is UICommand uICommand))
				{
					continue;
				}
				UICommand uICommand2 = manager?.Master(uICommand) ?? uICommand;
				item.Text = uICommand.Text ?? uICommand2.Text ?? uICommand.Key;
				item.ToolTipText = uICommand.ToolTipText ?? uICommand2.ToolTipText;
				item.Image = uICommand.Image ?? uICommand2.Image ?? ImageOf(manager, uICommand2);
				// a copy's own value wins; Default takes its master's
				item.Enabled = (uICommand.Enabled == InheritableBoolean.Default ? uICommand2.Enabled : uICommand.Enabled) != InheritableBoolean.False;
				item.Visible = (uICommand.Visible == InheritableBoolean.Default ? uICommand2.Visible : uICommand.Visible) != InheritableBoolean.False;
				bool flag = (uICommand.Checked == InheritableBoolean.Default ? uICommand2.Checked : uICommand.Checked) == InheritableBoolean.True;
				if (item is ToolStripButton toolStripButton)
				{
					toolStripButton.Checked = flag;
				}
				if (item is ToolStripMenuItem toolStripMenuItem)
				{
					toolStripMenuItem.Checked = flag;
				}
				if (item is ToolStripDropDownItem toolStripDropDownItem && toolStripDropDownItem.HasDropDownItems)
				{
					Update(toolStripDropDownItem.DropDownItems, manager);
				}
			}
		}

		private static Image ImageOf(UICommandManager manager, UICommand command)
		{
			ImageList imageList = manager?.ImageList;
			if (imageList == null)
			{
				return null;
			}
			if (command.ImageKey != null && imageList.Images.ContainsKey(command.ImageKey))
			{
				return imageList.Images[command.ImageKey];
			}
			return command.ImageIndex >= 0 && command.ImageIndex < imageList.Images.Count ? imageList.Images[command.ImageIndex] : null;
		}
	}

	public class UICommandBarCollection : Collection<UICommandBar>
	{
		private readonly UICommandManager owner;

		internal UICommandBarCollection(UICommandManager owner)
		{
			this.owner = owner;
		}

		public UICommandBar this[string key]
		{
			get
			{
				foreach (UICommandBar item in this)
				{
					if (item.Key == key)
					{
						return item;
					}
				}
				return null;
			}
		}

		public void AddRange(UICommandBar[] bars)
		{
			foreach (UICommandBar item in bars)
			{
				Add(item);
			}
		}

		protected override void InsertItem(int index, UICommandBar item)
		{
			base.InsertItem(index, item);
			// a rebar's collection has no manager of its own and leaves the bar's as it is
			if (owner != null && item.CommandManager != owner)
			{
				item.CommandManager = owner;
			}
		}
	}
}
