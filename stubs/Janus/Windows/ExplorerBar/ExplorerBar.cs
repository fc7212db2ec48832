// Stands in for the Janus WinForms controls: Janus.Windows.ExplorerBar, groups of clickable link items.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.ExplorerBar
{
	public enum BorderStyle { None }

	public enum VisualStyle { Standard }

	public delegate void ItemEventHandler(object sender, ItemEventArgs e);

	public class ItemEventArgs : EventArgs
	{
		public ExplorerBarItem Item { get; }

		public ItemEventArgs(ExplorerBarItem item)
		{
			Item = item;
		}
	}

	public class ExplorerBarItem
	{
		public event ItemEventHandler Click;

		public string Key { get; set; }

		public string Text { get; set; }

		public string ToolTipText { get; set; }

		public string TagString { get; set; }

		public int ImageIndex { get; set; } = -1;

		public Cursor Cursor { get; set; }

		internal void OnClick()
		{
			Click?.Invoke(this, new ItemEventArgs(this));
		}
	}

	public class ExplorerBarGroup
	{
		public ExplorerBarGroup()
		{
			Items = new ExplorerBarCollection<ExplorerBarItem>(() => Owner?.Rebuild());
		}

		internal ExplorerBar Owner { get; set; }

		public ExplorerBarCollection<ExplorerBarItem> Items { get; }

		public string Key { get; set; }

		public string Text { get; set; }
	}

	public class ExplorerBarCollection<T> : Collection<T>
	{
		private readonly Action changed;

		internal ExplorerBarCollection(Action changed)
		{
			this.changed = changed;
		}

		public void AddRange(T[] items)
		{
			foreach (T item in items)
			{
				Add(item);
			}
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			changed();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			changed();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			changed();
		}
	}

	public class WatermarkImage
	{
		public int Alpha { get; set; }

		public Color MaskColor { get; set; }

		public Color WashColor { get; set; }
	}

	public class VisualStyleAreas
	{
		public VisualStyle BackgroundStyle { get; set; }
	}

	public class ExplorerBar : FlowLayoutPanel, ISupportInitialize
	{
		private readonly ToolTip toolTip = new ToolTip();

		public ExplorerBar()
		{
			FlowDirection = FlowDirection.TopDown;
			WrapContents = false;
			AutoScroll = true;
			Groups = new ExplorerBarCollection<ExplorerBarGroup>(Rebuild);
		}

		public ExplorerBarCollection<ExplorerBarGroup> Groups { get; }

		public new BorderStyle BorderStyle { get; set; }

		public Color BlendColor { get; set; }

		public Color FlatBorderColor { get; set; }

		public ImageList ImageList { get; set; }

		public VisualStyleAreas VisualStyleAreas { get; } = new VisualStyleAreas();

		public WatermarkImage WatermarkImage { get; } = new WatermarkImage();

		internal void Rebuild()
		{
			Controls.Clear();
			foreach (ExplorerBarGroup group in Groups)
			{
				group.Owner = this;
				Controls.Add(new Label { Text = group.Text, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
				foreach (ExplorerBarItem item in group.Items)
				{
					LinkLabel linkLabel = new LinkLabel { Text = item.Text, AutoSize = true, Tag = item };
					toolTip.SetToolTip(linkLabel, item.ToolTipText);
					linkLabel.LinkClicked += (sender, e) => ((ExplorerBarItem)((Control)sender).Tag).OnClick();
					Controls.Add(linkLabel);
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Rebuild();
		}
	}
}
