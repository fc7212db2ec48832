// Stands in for the Janus WinForms controls: GridEX, a DataGridView showing the rows of its data source in the
// columns of its RootTable (the events it raises are in GridEX.Events.cs).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public partial class GridEX : DataGridView
	{
		private GridEXTable rootTable;
		private Point dragStart = Point.Empty;

		public GridEX()
		{
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			ReadOnly = false;
			base.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			RootTable = new GridEXTable();
			SelectedItems = new GridEXSelectedItemCollection(this);
			groupByBox.MouseUp += GroupByBox_MouseUp;
		}

		public event RowLoadEventHandler FormattingRow;

		public event EditingCellEventHandler EditingCell;

		public event UpdatingCellEventHandler UpdatingCell;

		public new event ColumnActionEventHandler CellValueChanged;

		public event ColumnActionEventHandler ColumnButtonClick;

		public event RowDragEventHandler RowDrag;

		public event RowActionCancelEventHandler ExpandingRow;

		public event RowActionCancelEventHandler CollapsingRow;

		public event DropDownHideEventHandler DropDownHide;

		public event ColumnActionEventHandler ColumnMoved;

		public event ColumnActionEventHandler ColumnVisibleChanged;

		public event EventHandler FieldChooserClosed;

		public GridEXTable[] Tables => new GridEXTable[1] { rootTable };

		public bool KeepRowSettings { get; set; }

		public bool DataChanged { get; set; }

		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }

		public int Row
		{
			get { return base.CurrentRow?.Index ?? -1; }
			set { MoveTo(value); }
		}

		public int Col => CurrentCell?.ColumnIndex ?? -1;

		public int HorizontalScrollPosition
		{
			get { return HorizontalScrollingOffset; }
			set { HorizontalScrollingOffset = value; }
		}

		public void BeginInit()
		{
			((ISupportInitialize)this).BeginInit();
		}

		public void EndInit()
		{
			((ISupportInitialize)this).EndInit();
		}

		public void Delete()
		{
			foreach (DataGridViewRow item in SelectedRows)
			{
				if (!item.IsNewRow)
				{
					Rows.Remove(item);
				}
			}
			DataChanged = true;
		}

		public bool Find(GridEXColumn column, ConditionOperator conditionOperator, object value, int startRow, int direction)
		{
			for (int i = startRow < 0 ? 0 : startRow; i >= 0 && i < Rows.Count; i += direction < 0 ? -1 : 1)
			{
				object value2 = new GridEXRow(this, i).Cells[column.Key].Value;
				if (Equals(value2, value) == (conditionOperator != ConditionOperator.NotEqual))
				{
					MoveTo(i);
					return true;
				}
			}
			return false;
		}

		private void MoveTo(int position)
		{
			if (position >= 0 && position < Rows.Count)
			{
				DataGridViewCell dataGridViewCell = Rows[position].Cells[Math.Max(0, FirstDisplayedColumn())];
				CurrentCell = dataGridViewCell;
			}
		}

		private int FirstDisplayedColumn()
		{
			DataGridViewColumn firstColumn = Columns.GetFirstColumn(DataGridViewElementStates.Visible);
			return firstColumn?.Index ?? 0;
		}

		public void EnsureVisible(int position)
		{
			if (position >= 0 && position < Rows.Count)
			{
				FirstDisplayedScrollingRowIndex = position;
			}
		}

		public int RowPositionFromPoint(int x, int y)
		{
			return base.HitTest(x, y).RowIndex;
		}

		public Rectangle GetCellBounds(int position, GridEXColumn column)
		{
			return GetCellDisplayRectangle(Columns.Contains(column.Key) ? Columns[column.Key].Index : 0, position, false);
		}

		public void CancelCurrentEdit()
		{
			CancelEdit();
		}

		public void AutoSizeColumns()
		{
			AutoResizeColumns();
		}

		public void LoadLayoutFile(System.IO.Stream stream)
		{
		}

		public void SaveLayoutFile(System.IO.Stream stream)
		{
		}

		public GridEXTable RootTable
		{
			get { return rootTable; }
			set
			{
				rootTable = value ?? new GridEXTable();
				rootTable.GridEX = this;
				rootTable.Changed = RebuildColumns;
				RebuildColumns();
			}
		}

		public GridEXSelectedItemCollection SelectedItems { get; }

		public GridEXLayout DesignTimeLayout { get; set; }

		public List<GridEXLayout> Layouts { get; } = new List<GridEXLayout>();

		public GridEXLayout CurrentLayout { get; set; }

		public new BorderStyle BorderStyle { get; set; }

		public VisualStyle VisualStyle { get; set; }

		public new SelectionMode SelectionMode
		{
			get { return MultiSelect ? SelectionMode.MultipleSelection : SelectionMode.SingleSelection; }
			set { MultiSelect = value == SelectionMode.MultipleSelection; }
		}

		public new EditMode EditMode
		{
			get { return ReadOnly ? EditMode.EditOff : EditMode.EditOn; }
			set { ReadOnly = value != EditMode.EditOn; }
		}

		public InheritableBoolean AllowEdit
		{
			get { return ReadOnly ? InheritableBoolean.False : InheritableBoolean.True; }
			set { ReadOnly = value == InheritableBoolean.False; }
		}

		public InheritableBoolean AllowDelete
		{
			get { return AllowUserToDeleteRows ? InheritableBoolean.True : InheritableBoolean.False; }
			set { AllowUserToDeleteRows = value == InheritableBoolean.True; }
		}

		public InheritableBoolean ColumnHeaders
		{
			get { return ColumnHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False; }
			set { ColumnHeadersVisible = value != InheritableBoolean.False; }
		}

		public new ScrollBars ScrollBars
		{
			get { return (ScrollBars)(int)base.ScrollBars; }
			set { base.ScrollBars = (System.Windows.Forms.ScrollBars)(int)value; }
		}

		public GridEXFormatStyle GroupByBoxFormatStyle { get; } = new GridEXFormatStyle();

		public GridEXFormatStyle SelectedFormatStyle { get; } = new GridEXFormatStyle();

		public HideSelection HideSelection { get; set; }

		public GridLines GridLines { get; set; }

		public bool ColumnAutoResize { get; set; }

		public bool AutomaticSort { get; set; } = true;

		public InheritableBoolean AllowRemoveColumns { get; set; }

		public bool AllowColumnDrag { get; set; }

		public bool AllowChildTableGroups { get; set; }

		public bool AllowCardSizing { get; set; }

		public bool TreeLines { get; set; }

		public View View { get; set; } = View.Table;

		public ImageList ImageList { get; set; }

		public int Indent { get; set; }

		public int GroupIndent { get; set; }

		public int ScrollBarWidth { get; set; }

		public int ErrorImageIndex { get; set; } = -1;

		private bool fieldChooserVisible;

		public bool IsFieldChooserVisible()
		{
			return fieldChooserVisible;
		}

		public new GridEXRow CurrentRow => base.CurrentRow == null ? null : new GridEXRow(this, base.CurrentRow.Index);

		public GridEXColumn CurrentColumn => CurrentCell == null ? null : ColumnOf(CurrentCell.ColumnIndex);

		public new int RowCount => Rows.Count;

		public void SetDataBinding(object dataSource, string dataMember)
		{
			DataMember = dataMember ?? string.Empty;
			DataSource = dataSource;
		}

		public void RetrieveStructure()
		{
			rootTable.Changed = null;
			rootTable.Columns.Clear();
			foreach (PropertyDescriptor item in ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(DataSource, DataMember)))
			{
				GridEXColumn gridEXColumn = rootTable.Columns.Add(item.Name, item.PropertyType == typeof(bool) ? ColumnType.CheckBox : ColumnType.Text);
				gridEXColumn.Type = item.PropertyType;
			}
			rootTable.Changed = RebuildColumns;
			RebuildColumns();
		}

		public void ClearStructure()
		{
			rootTable.Groups.Clear();
			rootTable.SortKeys.Clear();
			rootTable.Columns.Clear();
		}

		// a change that leaves the columns and their kinds as they are is made in the shown columns, which keeps the
		// binding and the current row; else the columns are made anew
		private void RebuildColumns()
		{
			bool same = Columns.Count == rootTable.Columns.Count;
			for (int i = 0; same && i < Columns.Count; i++)
			{
				same = Columns[i].Tag == rootTable.Columns[i] && Columns[i].GetType() == ColumnTypeOf(rootTable.Columns[i]);
			}
			if (!same)
			{
				// the columns made anew are shown from the first: Mono's grid keeps the index of the column it was scrolled
				// to (even with its rows gone) and would paint from a column the new ones may not have
				typeof(DataGridView).GetField("first_col_index", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.SetValue(this, 0);
				Columns.Clear();
			}
			for (int i = 0; i < rootTable.Columns.Count; i++)
			{
				GridEXColumn item = rootTable.Columns[i];
				DataGridViewColumn dataGridViewColumn = same ? Columns[i] : (DataGridViewColumn)Activator.CreateInstance(ColumnTypeOf(item));
				DataGridViewComboBoxColumn dataGridViewComboBoxColumn = dataGridViewColumn as DataGridViewComboBoxColumn;
				if (dataGridViewComboBoxColumn != null && dataGridViewComboBoxColumn.DataSource != item.ValueList)
				{
					dataGridViewComboBoxColumn.ValueMember = "Value";
					dataGridViewComboBoxColumn.DisplayMember = "Text";
					dataGridViewComboBoxColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
					dataGridViewComboBoxColumn.DataSource = item.ValueList;
				}
				dataGridViewColumn.Name = item.Key;
				if (dataGridViewColumn.DataPropertyName != (item.DataMember ?? item.Key))
				{
					dataGridViewColumn.DataPropertyName = item.DataMember ?? item.Key;
				}
				dataGridViewColumn.HeaderText = item.Caption ?? item.Key;
				dataGridViewColumn.Width = item.Width;
				dataGridViewColumn.Visible = item.Visible;
				dataGridViewColumn.Tag = item;
				// sorted by the table's sort keys (AutomaticSort: a click on the header)
				dataGridViewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
				dataGridViewColumn.DefaultCellStyle.Alignment = item.TextAlignment == TextAlignment.Far ? DataGridViewContentAlignment.MiddleRight : item.TextAlignment == TextAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
				if (!same)
				{
					Columns.Add(dataGridViewColumn);
				}
			}
			ShowSortGlyphs();
		}

		private Type ColumnTypeOf(GridEXColumn item)
		{
			return IsCombo(item) ? typeof(DataGridViewComboBoxColumn) : item.ColumnType == ColumnType.CheckBox || item.EditType == EditType.CheckBox ? typeof(DataGridViewCheckBoxColumn) : typeof(DataGridViewTextBoxColumn);
		}

		private GridEXColumn ColumnOf(int columnIndex)
		{
			return columnIndex >= 0 && columnIndex < Columns.Count ? Columns[columnIndex].Tag as GridEXColumn : null;
		}

		public GridEXRow GetRow()
		{
			return CurrentRow;
		}

		public GridEXRow GetRow(int position)
		{
			return position >= 0 && position < Rows.Count ? new GridEXRow(this, position) : null;
		}

		public GridEXRow[] GetRows()
		{
			GridEXRow[] array = new GridEXRow[Rows.Count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new GridEXRow(this, i);
			}
			return array;
		}

		public object GetValue(string columnKey)
		{
			if (IsCurrentCellInEditMode && CurrentColumn?.Key == columnKey)
			{
				return EditingControl is ComboBox comboBox ? comboBox.SelectedValue : CurrentCell.EditedFormattedValue;
			}
			return CurrentRow?.Cells[columnKey]?.Value;
		}

		public void SetValue(string columnKey, object value)
		{
			GridEXCell gridEXCell = CurrentRow?.Cells[columnKey];
			if (gridEXCell != null)
			{
				gridEXCell.Value = value;
			}
		}

		public GridArea HitTest()
		{
			Point point = PointToClient(Cursor.Position);
			return HitTest(point.X, point.Y);
		}

		public new GridArea HitTest(int x, int y)
		{
			DataGridViewHitTestType type = base.HitTest(x, y).Type;
			return type == DataGridViewHitTestType.ColumnHeader ? GridArea.ColumnHeader : type == DataGridViewHitTestType.RowHeader ? GridArea.RowSelector : type == DataGridViewHitTestType.Cell ? GridArea.Cell : GridArea.Data;
		}

		public GridEXColumn ColumnFromPoint(int x, int y)
		{
			return ColumnOf(base.HitTest(x, y).ColumnIndex);
		}

		public void UpdateData()
		{
			EndEdit();
		}

		public void ShowFieldChooser()
		{
			fieldChooserVisible = true;
		}

		private GridEXFieldChooser fieldChooser;

		public GridEXFieldChooser ShowFieldChooser(Form parentForm, string caption)
		{
			ShowFieldChooser();
			fieldChooser = new GridEXFieldChooser(this) { Text = caption, Owner = parentForm, ShowInTaskbar = false };
			fieldChooser.FormClosed += (sender, e) => { fieldChooser = null; HideFieldChooser(); };
			fieldChooser.Show();
			return fieldChooser;
		}

		public void HideFieldChooser()
		{
			fieldChooserVisible = false;
			GridEXFieldChooser chooser = fieldChooser;
			fieldChooser = null;
			if (chooser != null && !chooser.IsDisposed)
			{
				chooser.Close();
			}
			FieldChooserClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Janus.Windows.GridEX
{
	/// <summary>The field chooser window that ShowFieldChooser opens beside the grid: it lists the hidden columns that
	/// show in it, and a double click on one shows that column in the grid.</summary>
	public class GridEXFieldChooser : Form
	{
		private readonly GridEX grid;
		private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

		internal GridEXFieldChooser(GridEX grid)
		{
			this.grid = grid;
			Controls.Add(list);
			list.DoubleClick += List_DoubleClick;
			FillList();
		}

		private void FillList()
		{
			list.Items.Clear();
			foreach (GridEXColumn item in grid.RootTable.Columns)
			{
				if (!item.Visible && item.ShowInFieldChooser)
				{
					list.Items.Add(item);
				}
			}
		}

		private void List_DoubleClick(object sender, EventArgs e)
		{
			if (list.SelectedItem is GridEXColumn gridEXColumn)
			{
				gridEXColumn.Visible = true;
				FillList();
			}
		}
	}
}
