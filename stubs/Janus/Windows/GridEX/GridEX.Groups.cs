// Stands in for the Janus WinForms controls: GridEX showing the rows its root table's filter holds for, in the order of the root table's groups and sort keys, a
// group row above each group's records (expanded or collapsed by its glyph or a double click, raising ExpandingRow and
// CollapsingRow) and the group-by box above the grid, onto which a column header is dragged to group by that column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public partial class GridEX
	{
		private object dataSource;
		private string dataMember = string.Empty;
		private IBindingList watchedList;
		private readonly HashSet<string> collapsedGroups = new HashSet<string>();
		private readonly Label groupByBox = new Label { Dock = DockStyle.Top, Height = 26, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleLeft, BackColor = SystemColors.ControlDark, ForeColor = SystemColors.ControlLightLight };
		private bool groupByBoxVisible;
		private GridEXColumn headerPressed;

		public new object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				Regroup();
			}
		}

		public new string DataMember
		{
			get { return dataMember; }
			set { dataMember = value ?? string.Empty; }
		}

		public bool GroupByBoxVisible
		{
			get { return groupByBoxVisible; }
			set
			{
				groupByBoxVisible = value;
				ShowGroupByBox();
			}
		}

		public int RecordCount => (ListBindingHelper.GetList(dataSource, dataMember) as IList)?.Count ?? Rows.Count;

		public void ExpandRecords()
		{
			if (collapsedGroups.Count > 0)
			{
				collapsedGroups.Clear();
				Regroup();
			}
		}

		internal void OnSortChanged()
		{
			Regroup();
		}

		internal bool IsGroupRow(int position)
		{
			return position >= 0 && position < Rows.Count && Rows[position].DataBoundItem is GridEXGroupRow;
		}

		internal bool IsExpanded(int position)
		{
			return !collapsedGroups.Contains(((GridEXGroupRow)Rows[position].DataBoundItem).Key);
		}

		internal void SetExpanded(int position, bool expanded)
		{
			string key = ((GridEXGroupRow)Rows[position].DataBoundItem).Key;
			if (expanded ? collapsedGroups.Remove(key) : collapsedGroups.Add(key))
			{
				Regroup();
				for (int i = 0; i < Rows.Count; i++)
				{
					if ((Rows[i].DataBoundItem as GridEXGroupRow)?.Key == key)
					{
						MoveTo(i);
					}
				}
			}
		}

		// the rows in the order of the groups, then the sort keys; with groups, a group row above each group's records
		private void Regroup()
		{
			IList list = dataSource == null ? null : ListBindingHelper.GetList(dataSource, dataMember) as IList;
			if (watchedList != list as IBindingList)
			{
				if (watchedList != null)
				{
					watchedList.ListChanged -= WatchedList_ListChanged;
				}
				watchedList = list as IBindingList;
				if (watchedList != null)
				{
					watchedList.ListChanged += WatchedList_ListChanged;
				}
			}
			ShowSortGlyphs();
			ShowGroupByBox();
			if (rootTable.Groups.Count + rootTable.SortKeys.Count == 0 && rootTable.FilterCondition == null || list == null)
			{
				if (base.DataSource != dataSource || base.DataMember != dataMember)
				{
					if (base.DataSource is GridEXGroupRows)
					{
						base.DataSource = null;
					}
					base.DataMember = dataMember;
					base.DataSource = dataSource;
				}
				return;
			}
			PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(list);
			IEnumerable<object> items = list.Cast<object>();
			IOrderedEnumerable<object> ordered = null;
			foreach (KeyValuePair<GridEXColumn, Janus.Windows.GridEX.SortOrder> sort in rootTable.Groups.Select(x => new KeyValuePair<GridEXColumn, Janus.Windows.GridEX.SortOrder>(x.Column, x.SortOrder)).Concat(rootTable.SortKeys.Select(x => new KeyValuePair<GridEXColumn, Janus.Windows.GridEX.SortOrder>(x.Column, x.SortOrder))))
			{
				PropertyDescriptor property = properties.Find(sort.Key.DataMember ?? sort.Key.Key, true);
				if (property != null)
				{
					Func<object, object> value = x => property.GetValue(x);
					bool descending = sort.Value == Janus.Windows.GridEX.SortOrder.Descending;
					ordered = ordered == null ? (descending ? items.OrderByDescending(value, ValueComparer.Instance) : items.OrderBy(value, ValueComparer.Instance)) : (descending ? ordered.ThenByDescending(value, ValueComparer.Instance) : ordered.ThenBy(value, ValueComparer.Instance));
				}
			}
			GridEXGroupRows rows = new GridEXGroupRows(properties);
			string last = null;
			GridEXFilterCondition filter = rootTable.FilterCondition as GridEXFilterCondition;
			foreach (object item in ordered ?? items)
			{
				if (filter != null && !filter.Matches(column => properties.Find(column.DataMember ?? column.Key, true)?.GetValue(item)))
				{
					continue;
				}
				string key = null;
				foreach (GridEXGroup group in rootTable.Groups)
				{
					PropertyDescriptor property = properties.Find(group.Column.DataMember ?? group.Column.Key, true);
					key = (key == null ? string.Empty : key + ", ") + group.Column.Caption + ": " + TextOf(group.Column, property?.GetValue(item));
				}
				if (key != null && key != last)
				{
					rows.Add(new GridEXGroupRow(key));
					last = key;
				}
				if (key == null || !collapsedGroups.Contains(key))
				{
					rows.Add(item);
				}
			}
			base.DataSource = null;
			base.DataMember = string.Empty;
			base.DataSource = rows;
			foreach (DataGridViewRow row in Rows)
			{
				row.ReadOnly = row.DataBoundItem is GridEXGroupRow;
			}
		}

		// values of one column: empty first, then by their own order, else by their texts
		private class ValueComparer : IComparer<object>
		{
			public static readonly ValueComparer Instance = new ValueComparer();

			public int Compare(object x, object y)
			{
				bool xEmpty = x == null || x is DBNull, yEmpty = y == null || y is DBNull;
				if (xEmpty || yEmpty)
				{
					return xEmpty == yEmpty ? 0 : xEmpty ? -1 : 1;
				}
				return x.GetType() == y.GetType() && x is IComparable comparable ? comparable.CompareTo(y) : string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
			}
		}

		private static string TextOf(GridEXColumn column, object value)
		{
			foreach (GridEXValueListItem item in column.ValueList)
			{
				if (Equals(item.Value, value))
				{
					return item.Text;
				}
			}
			return value?.ToString() ?? string.Empty;
		}

		private void WatchedList_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (base.DataSource is GridEXGroupRows && e.ListChangedType != ListChangedType.ItemChanged)
			{
				BeginInvokeIfCreated(Regroup);
			}
		}

		private void BeginInvokeIfCreated(Action action)
		{
			if (IsHandleCreated)
			{
				BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		private void ShowSortGlyphs()
		{
			foreach (DataGridViewColumn column in Columns)
			{
				GridEXColumn gridEXColumn = column.Tag as GridEXColumn;
				Janus.Windows.GridEX.SortOrder? sortOrder = gridEXColumn?.Group?.SortOrder ?? gridEXColumn?.SortKey?.SortOrder;
				column.HeaderCell.SortGlyphDirection = sortOrder == null ? System.Windows.Forms.SortOrder.None : sortOrder == Janus.Windows.GridEX.SortOrder.Descending ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.Ascending;
			}
		}

		private void ShowGroupByBox()
		{
			if (Parent != null && groupByBoxVisible && groupByBox.Parent != Parent)
			{
				// docked above the grid, below the controls docked before it
				Parent.Controls.Add(groupByBox);
				Parent.Controls.SetChildIndex(groupByBox, Parent.Controls.GetChildIndex(this) + 1);
			}
			groupByBox.Visible = groupByBoxVisible;
			List<string> captions = new List<string>();
			foreach (GridEXGroup group in rootTable.Groups)
			{
				captions.Add(group.Column.Caption);
			}
			groupByBox.Text = captions.Count == 0 ? "Drag a column header here to group by that column." : string.Join(" > ", captions.ToArray());
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			ShowGroupByBox();
		}

		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnColumnHeaderMouseClick(e);
			GridEXColumn column = ColumnOf(e.ColumnIndex);
			if (AutomaticSort && e.Button == MouseButtons.Left && column != null)
			{
				Janus.Windows.GridEX.SortOrder sortOrder = column.SortKey?.SortOrder == Janus.Windows.GridEX.SortOrder.Ascending ? Janus.Windows.GridEX.SortOrder.Descending : Janus.Windows.GridEX.SortOrder.Ascending;
				rootTable.SortKeys.Clear();
				rootTable.SortKeys.Add(column, sortOrder);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			DropHeader(PointToScreen(e.Location));
			base.OnMouseUp(e);
		}

		// the mouse let go over the group-by box, when the grid does not keep it
		private void GroupByBox_MouseUp(object sender, MouseEventArgs e)
		{
			DropHeader(groupByBox.PointToScreen(e.Location));
		}

		// a column header dragged onto the group-by box groups by its column
		private void DropHeader(Point point)
		{
			GridEXColumn column = headerPressed;
			headerPressed = null;
			if (column != null && groupByBox.Visible && groupByBox.RectangleToScreen(groupByBox.ClientRectangle).Contains(point) && column.Group == null)
			{
				rootTable.Groups.Add(new GridEXGroup(column));
			}
		}

		protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseClick(e);
			// the glyph at the start of a group row
			if (IsGroupRow(e.RowIndex) && e.Button == MouseButtons.Left && GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).X + e.X - (RowHeadersVisible ? RowHeadersWidth : 0) < 20)
			{
				ToggleGroup(e.RowIndex);
			}
		}

		protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnCellMouseDoubleClick(e);
			if (IsGroupRow(e.RowIndex))
			{
				ToggleGroup(e.RowIndex);
			}
		}

		private void ToggleGroup(int position)
		{
			bool expanding = !IsExpanded(position);
			RowActionCancelEventArgs e = new RowActionCancelEventArgs(GetRow(position));
			(expanding ? ExpandingRow : CollapsingRow)?.Invoke(this, e);
			if (!e.Cancel)
			{
				BeginInvokeIfCreated(() => SetExpanded(position, expanding));
			}
		}

		private void PaintGroupRow(DataGridViewRowPrePaintEventArgs e)
		{
			e.Graphics.FillRectangle(SystemBrushes.Control, e.RowBounds);
			Rectangle bounds = e.RowBounds;
			bounds.X += RowHeadersVisible ? RowHeadersWidth : 0;
			bounds.Width = Math.Max(0, Math.Min(bounds.Width, ClientSize.Width) - bounds.X);
			Rectangle glyph = new Rectangle(bounds.X + 4, bounds.Y + (bounds.Height - 9) / 2, 8, 8);
			e.Graphics.FillRectangle(SystemBrushes.Window, glyph);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, glyph);
			e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 2, glyph.Y + 4, glyph.X + 6, glyph.Y + 4);
			if (!IsExpanded(e.RowIndex))
			{
				e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 4, glyph.Y + 2, glyph.X + 4, glyph.Y + 6);
			}
			TextRenderer.DrawText(e.Graphics, ((GridEXGroupRow)Rows[e.RowIndex].DataBoundItem).Key, Font, new Rectangle(bounds.X + 18, bounds.Y, bounds.Width - 18, bounds.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			e.Graphics.DrawLine(SystemPens.ControlDark, bounds.X, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
			e.Handled = true;
		}
	}

	/// <summary>A group row: the group's caption and values.</summary>
	internal class GridEXGroupRow
	{
		public GridEXGroupRow(string key)
		{
			Key = key;
		}

		public string Key { get; }
	}

	/// <summary>The grouped rows the grid shows: group rows and the source's items, with the source's properties (a group
	/// row has no values).</summary>
	internal class GridEXGroupRows : List<object>, ITypedList
	{
		private readonly PropertyDescriptorCollection properties;

		public GridEXGroupRows(PropertyDescriptorCollection source)
		{
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor item in source)
			{
				list.Add(new GroupedProperty(item));
			}
			properties = new PropertyDescriptorCollection(list.ToArray());
		}

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return properties;
		}

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return string.Empty;
		}

		private class GroupedProperty : PropertyDescriptor
		{
			private readonly PropertyDescriptor inner;

			public GroupedProperty(PropertyDescriptor inner)
				: base(inner)
			{
				this.inner = inner;
			}

			public override Type ComponentType => typeof(object);

			public override bool IsReadOnly => inner.IsReadOnly;

			public override Type PropertyType => inner.PropertyType;

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override object GetValue(object component)
			{
				return component is GridEXGroupRow ? null : inner.GetValue(component);
			}

			public override void ResetValue(object component)
			{
			}

			public override void SetValue(object component, object value)
			{
				if (!(component is GridEXGroupRow))
				{
					inner.SetValue(component, value);
				}
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}
	}
}
