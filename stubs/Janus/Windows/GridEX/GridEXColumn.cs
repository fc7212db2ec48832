// Stands in for the Janus WinForms controls: GridEX columns, value lists, styles and layouts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace Janus.Windows.GridEX
{
	public class GridEXColumn
	{
		private bool visible = true;

		public GridEXColumn(string key)
		{
			Key = key;
			DataMember = key;
			Caption = key;
		}

		public GridEXColumn(string key, ColumnType columnType)
			: this(key)
		{
			ColumnType = columnType;
		}

		private GridEXValueListItemCollection valueList = new GridEXValueListItemCollection();
		private string caption;
		private EditType editType;

		public GridEXTable Table { get; internal set; }

		public GridEX GridEX => Table?.GridEX;

		public TypeCode DataTypeCode => Type.GetTypeCode(Type);

		public GridEXSortKey SortKey => Table?.SortKeys.FirstOrDefault(k => k.Column == this);

		public GridEXGroup Group => Table?.Groups.FirstOrDefault(g => g.Column == this);

		public char MaskPrompt { get; set; }

		public void AutoSize()
		{
			GridEX?.AutoResizeColumn(Position);
		}

		public string Key { get; set; }

		public string DataMember { get; set; }

		public string Caption
		{
			get { return caption; }
			set { caption = value; Table?.OnChanged(); }
		}

		public string HeaderToolTip { get; set; }

		public Type Type { get; set; }

		public int Width { get; set; } = 100;

		public int Position { get; set; }

		public bool Visible
		{
			get { return visible; }
			set
			{
				bool changed = visible != value;
				visible = value;
				Table?.OnChanged();
				if (changed)
				{
					GridEX?.OnColumnVisibleChanged(this);
				}
			}
		}

		public bool Selectable { get; set; } = true;

		public bool ShowInFieldChooser { get; set; } = true;

		public InheritableBoolean AllowRemove { get; set; }

		public bool LimitToList { get; set; }

		public char PasswordChar { get; set; }

		public int MaxLength { get; set; }

		public string InputMask { get; set; }

		public ColumnType ColumnType { get; set; }

		public EditType EditType
		{
			get { return editType; }
			set { editType = value; Table?.OnChanged(); }
		}

		public FilterEditType FilterEditType { get; set; }

		private TextAlignment textAlignment;

		public TextAlignment TextAlignment
		{
			get { return textAlignment; }
			set { textAlignment = value; Table?.OnChanged(); }
		}

		public ColumnCompareTarget CompareTarget { get; set; }

		public GroupInterval DefaultGroupInterval { get; set; }

		public GridEXValueListItemCollection ValueList => valueList;

		public GridEXValueListItemCollection EditValueList
		{
			get { return valueList; }
			set { valueList = value ?? new GridEXValueListItemCollection(); Table?.OnChanged(); }
		}

		public bool HasValueList { get; set; }

		public override string ToString()
		{
			return Caption ?? Key;
		}
	}

	public class GridEXColumnCollection : Collection<GridEXColumn>
	{
		private readonly GridEXTable table;

		internal GridEXColumnCollection(GridEXTable table)
		{
			this.table = table;
		}

		public GridEXColumn this[string key]
		{
			get
			{
				foreach (GridEXColumn item in this)
				{
					if (item.Key == key)
					{
						return item;
					}
				}
				return null;
			}
		}

		public GridEXColumn Add(string key, ColumnType columnType)
		{
			GridEXColumn gridEXColumn = new GridEXColumn(key, columnType);
			Add(gridEXColumn);
			return gridEXColumn;
		}

		public bool Contains(string key)
		{
			return this[key] != null;
		}

		public void Remove(string key)
		{
			Remove(this[key]);
		}

		protected override void InsertItem(int index, GridEXColumn item)
		{
			item.Table = table;
			item.Position = index;
			base.InsertItem(index, item);
			table.OnChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			table.OnChanged();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			table.OnChanged();
		}
	}

	public class GridEXValueListItem
	{
		public object Value { get; set; }

		public string Text { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}

	public class GridEXValueListItemCollection : Collection<GridEXValueListItem>
	{
		public GridEXValueListItem Add(object value, string text)
		{
			GridEXValueListItem gridEXValueListItem = new GridEXValueListItem { Value = value, Text = text };
			Add(gridEXValueListItem);
			return gridEXValueListItem;
		}
	}

	public class GridEXFormatStyle
	{
		public Color BackColor { get; set; }

		public Color ForeColor { get; set; }

		public BackgroundGradientMode BackgroundGradientMode { get; set; }
	}

	public class GridEXLayout
	{
		public string Key { get; set; }

		public object Tag { get; set; }

		public void Update()
		{
		}
	}
}
