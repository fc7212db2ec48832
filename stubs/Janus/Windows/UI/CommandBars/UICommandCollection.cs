// Stands in for the Janus WinForms controls: the list of UICommands of a manager, bar, menu or command.
using System;
using System.Collections.ObjectModel;

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandCollection : Collection<UICommand>
	{
		private readonly Action changed;
		private readonly Func<UICommandManager> manager;

		internal UICommandCollection(Action changed, Func<UICommandManager> manager = null)
		{
			this.changed = changed;
			this.manager = manager;
		}

		public UICommand this[string key]
		{
			get
			{
				foreach (UICommand item in this)
				{
					if (item.Key == key)
					{
						return item;
					}
				}
				return null;
			}
		}

		public void AddRange(UICommand[] commands)
		{
			foreach (UICommand item in commands)
			{
				Add(item);
			}
		}

		public bool Contains(string key)
		{
			return this[key] != null;
		}

		// an index past the end appends: a menu's entries are inserted by their final positions, in any order
		public new void Insert(int index, UICommand item)
		{
			base.Insert(Math.Min(index, Count), item);
		}

		protected override void InsertItem(int index, UICommand item)
		{
			base.InsertItem(index, item);
			if (manager != null)
			{
				item.owner = manager;
			}
			changed?.Invoke();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			changed?.Invoke();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			changed?.Invoke();
		}
	}
}
