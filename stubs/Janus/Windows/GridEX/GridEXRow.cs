// Stands in for the Janus WinForms controls: GridEX rows, cells and selected items, read from the bound item.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public class GridEXCell
	{
		private readonly GridEXRow row;

		internal GridEXCell(GridEXRow row, GridEXColumn column)
		{
			this.row = row;
			Column = column;
		}

		public GridEXColumn Column { get; }

		public int ImageIndex { get; set; } = -1;

		public GridEXFormatStyle FormatStyle { get; set; }

		public object Value
		{
			get { return row.Read(Column.DataMember ?? Column.Key); }
			set { row.Write(Column.DataMember ?? Column.Key, value); }
		}

		private string text;

		public string Text
		{
			get { return text ?? Value?.ToString() ?? string.Empty; }
			set { text = value; }
		}
	}

	public class GridEXCellCollection : ReadOnlyCollection<GridEXCell>
	{
		internal GridEXCellCollection(IList<GridEXCell> cells)
			: base(cells)
		{
		}

		public GridEXCell this[string key]
		{
			get
			{
				foreach (GridEXCell item in this)
				{
					if (item.Column.Key == key)
					{
						return item;
					}
				}
				return null;
			}
		}

		public GridEXCell this[GridEXColumn column] => this[column.Key];
	}

	public class GridEXRow
	{
		private readonly GridEX grid;

		internal GridEXRow(GridEX grid, int position)
		{
			this.grid = grid;
			Position = position;
			List<GridEXCell> list = new List<GridEXCell>();
			foreach (GridEXColumn column in grid.RootTable.Columns)
			{
				list.Add(new GridEXCell(this, column));
			}
			Cells = new GridEXCellCollection(list);
		}

		public int Position { get; }

		public RowType RowType => grid.IsGroupRow(Position) ? RowType.GroupHeader : RowType.Record;

		public GridEXCellCollection Cells { get; }

		public object DataRow => grid.IsGroupRow(Position) ? null : grid.Rows[Position].DataBoundItem;

		private bool expanded;

		// a group row shows or hides its records
		public bool Expanded
		{
			get { return grid.IsGroupRow(Position) ? grid.IsExpanded(Position) : expanded; }
			set
			{
				if (grid.IsGroupRow(Position))
				{
					grid.SetExpanded(Position, value);
				}
				expanded = value;
			}
		}

		public GridEXTable Table => grid.RootTable;

		internal object Read(string member)
		{
			object dataRow = DataRow;
			if (dataRow == null)
			{
				return null;
			}
			PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(dataRow).Find(member, true);
			return propertyDescriptor?.GetValue(dataRow);
		}

		internal void Write(string member, object value)
		{
			object dataRow = DataRow;
			if (dataRow == null)
			{
				return;
			}
			TypeDescriptor.GetProperties(dataRow).Find(member, true)?.SetValue(dataRow, value);
			grid.InvalidateRow(Position);
		}
	}

	public class GridEXSelectedItem
	{
		private readonly GridEX grid;

		internal GridEXSelectedItem(GridEX grid, int position)
		{
			this.grid = grid;
			Position = position;
		}

		public int Position { get; }

		public RowType RowType => grid.IsGroupRow(Position) ? RowType.GroupHeader : RowType.Record;

		public GridEXTable Table => grid.RootTable;

		public GridEXRow GetRow()
		{
			return new GridEXRow(grid, Position);
		}
	}

	public class GridEXSelectedItemCollection : IEnumerable<GridEXSelectedItem>
	{
		private readonly GridEX grid;

		internal GridEXSelectedItemCollection(GridEX grid)
		{
			this.grid = grid;
		}

		private List<GridEXSelectedItem> Items
		{
			get
			{
				List<GridEXSelectedItem> list = new List<GridEXSelectedItem>();
				foreach (DataGridViewRow item in grid.SelectedRows)
				{
					list.Insert(0, new GridEXSelectedItem(grid, item.Index));
				}
				list.Sort((a, b) => a.Position.CompareTo(b.Position));
				return list;
			}
		}

		public int Count => grid.SelectedRows.Count;

		public void Add(int position)
		{
			grid.Rows[position].Selected = true;
		}

		public void Clear()
		{
			grid.ClearSelection();
		}

		public IEnumerator<GridEXSelectedItem> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
