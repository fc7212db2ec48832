// Stands in for the Janus WinForms controls: UIContextMenu, a context menu of commands raising the manager's CommandClick.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
	public class UIContextMenu : Component, ISupportInitialize
	{
		private readonly ContextMenuStrip menu = new ContextMenuStrip();

		public ImageList ImageList { get; set; }

		public ImageList LargeImageList { get; set; }

		public UIContextMenu()
		{
			Commands = new UICommandCollection(null);
		}

		public UICommandCollection Commands { get; }

		public UICommandManager CommandManager { get; set; }

		public string Key { get; set; }

		public void Show()
		{
			Show(null, Cursor.Position);
		}

		public void Show(Control control)
		{
			Show(control, control.PointToClient(Cursor.Position));
		}

		public void Show(Control control, System.Drawing.Point point)
		{
			UICommandBar uICommandBar = new UICommandBar();
			uICommandBar.CommandManager = CommandManager;
			CommandManager?.bars.Remove(uICommandBar);
			UICommandBar.Clear(menu.Items);
			menu.Items.AddRange(uICommandBar.MakeItems(Commands, true));
			UICommandBar.Update(menu.Items, CommandManager);
			if (control == null)
			{
				menu.Show(point);
			}
			else
			{
				menu.Show(control, point);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UIContextMenuCollection : Collection<UIContextMenu>
	{
		private readonly UICommandManager owner;

		internal UIContextMenuCollection(UICommandManager owner)
		{
			this.owner = owner;
		}

		public void AddRange(UIContextMenu[] menus)
		{
			foreach (UIContextMenu item in menus)
			{
				Add(item);
				item.CommandManager = item.CommandManager ?? owner;
			}
		}
	}
}
