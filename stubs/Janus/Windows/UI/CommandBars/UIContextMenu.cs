// Stands in for the Janus WinForms controls: UIContextMenu, a context menu of commands raising the manager's CommandClick;
// Show returns once the menu has closed (after the clicked command's CommandClick), as the real one does.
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
			// shown from a mouse handler, the pressed control would keep the mouse the menu's clicks go to
			foreach (Form form in Application.OpenForms)
			{
				ReleaseCapture(form.Controls);
			}
			// Escape closes it, wherever the keyboard focus is, and so does a click beside it
			CloseFilter closeFilter = new CloseFilter { Menu = menu };
			Application.AddMessageFilter(closeFilter);
			try
			{
				while (menu.Visible)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
			}
			finally
			{
				Application.RemoveMessageFilter(closeFilter);
			}
		}

		private static void ReleaseCapture(Control.ControlCollection controls)
		{
			foreach (Control item in controls)
			{
				if (item.Capture)
				{
					item.Capture = false;
				}
				ReleaseCapture(item.Controls);
			}
		}

		private class CloseFilter : IMessageFilter
		{
			public ContextMenuStrip Menu;

			public bool PreFilterMessage(ref Message m)
			{
				if (m.Msg == 0x100 && (Keys)(int)m.WParam == Keys.Escape)
				{
					Menu.Close(ToolStripDropDownCloseReason.Keyboard);
					return true;
				}
				// a mouse button pressed on a window that is not one of the menu's drop-downs (the click goes on to it)
				if ((m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207) && !(Control.FromHandle(m.HWnd)?.TopLevelControl is ToolStripDropDown))
				{
					Menu.Close(ToolStripDropDownCloseReason.AppClicked);
				}
				return false;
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
