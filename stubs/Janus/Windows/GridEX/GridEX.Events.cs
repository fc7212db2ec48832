// Stands in for the Janus WinForms controls: GridEX raising its row, cell, selection and drag events from the DataGridView ones.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public partial class GridEX
	{
		protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnDisplayIndexChanged(e);
			ColumnMoved?.Invoke(this, new ColumnActionEventArgs(ColumnOf(e.Column.Index)));
		}

		// a width set by the mouse or Best Fit is kept when the columns are made anew
		protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			if (e.Column.Tag is GridEXColumn gridEXColumn)
			{
				gridEXColumn.Width = e.Column.Width;
			}
		}

		// a column shown or hidden, by the code or the user
		internal void OnColumnVisibleChanged(GridEXColumn column)
		{
			ColumnVisibleChanged?.Invoke(this, new ColumnActionEventArgs(column));
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			GridEXColumn gridEXColumn = ColumnOf(e.ColumnIndex);
			if (gridEXColumn != null && gridEXColumn.ValueList.Count > 0 && !(Columns[e.ColumnIndex] is DataGridViewComboBoxColumn))
			{
				foreach (GridEXValueListItem item in gridEXColumn.ValueList)
				{
					if (Equals(item.Value, e.Value))
					{
						e.Value = item.Text;
						e.FormattingApplied = true;
						break;
					}
				}
			}
			base.OnCellFormatting(e);
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			if (rootTable.Columns.Count == 0 && DataSource != null)
			{
				RetrieveStructure();
			}
			base.OnDataSourceChanged(e);
		}

		private static bool IsCombo(GridEXColumn column)
		{
			return (column.EditType == EditType.Combo || column.EditType == EditType.DropDownList || column.EditType == EditType.MultiColumnDropDownList) && column.ValueList.Count > 0;
		}

		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			base.OnEditingControlShowing(e);
			if (e.Control is ComboBox comboBox)
			{
				comboBox.DropDown -= Combo_DropDown;
				comboBox.DropDown += Combo_DropDown;
				comboBox.DropDownClosed -= Combo_DropDownClosed;
				comboBox.DropDownClosed += Combo_DropDownClosed;
				comboBox.SelectionChangeCommitted -= Combo_SelectionChangeCommitted;
				comboBox.SelectionChangeCommitted += Combo_SelectionChangeCommitted;
			}
			editingText = e.Control.Text;
			picked = false;
		}

		private int dropDownIndex;

		// the editor's text when the edit began, and the value of a cell whose editor was left unchanged
		private string editingText;

		private object[] keptValue;

		// an item the user picked in the editor's drop-down, even the one it opened at
		private bool picked;

		private void Combo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			picked = true;
		}

		private void Combo_DropDown(object sender, EventArgs e)
		{
			dropDownIndex = ((ComboBox)sender).SelectedIndex;
		}

		private void Combo_DropDownClosed(object sender, EventArgs e)
		{
			GridEXColumn gridEXColumn = CurrentCell == null ? null : ColumnOf(CurrentCell.ColumnIndex);
			bool flag = ((ComboBox)sender).SelectedIndex != dropDownIndex || picked;
			if (flag)
			{
				NotifyCurrentCellDirty(true);
			}
			if (gridEXColumn != null)
			{
				DropDownHide?.Invoke(this, new DropDownHideEventArgs(gridEXColumn, flag));
			}
		}

		protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
		{
			if (IsGroupRow(e.RowIndex))
			{
				PaintGroupRow(e);
				return;
			}
			if (e.RowIndex >= 0 && e.RowIndex < Rows.Count)
			{
				GridEXRow gridEXRow = new GridEXRow(this, e.RowIndex);
				FormattingRow?.Invoke(this, new RowLoadEventArgs(gridEXRow));
				foreach (GridEXCell item in gridEXRow.Cells)
				{
					if (item.FormatStyle != null && Columns.Contains(item.Column.Key))
					{
						DataGridViewCellStyle style = Rows[e.RowIndex].Cells[item.Column.Key].Style;
						style.BackColor = item.FormatStyle.BackColor;
						style.ForeColor = item.FormatStyle.ForeColor;
					}
				}
			}
			base.OnRowPrePaint(e);
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			EditingCellEventArgs editingCellEventArgs = new EditingCellEventArgs(ColumnOf(e.ColumnIndex), Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
			EditingCell?.Invoke(this, editingCellEventArgs);
			e.Cancel = editingCellEventArgs.Cancel;
			base.OnCellBeginEdit(e);
		}

		// an edit being committed (Mono's DataGridView validates the parsed value before it writes it and raises no
		// CellParsing): UpdatingCell may cancel it or give another value
		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			base.OnCellValidating(e);
			if (e.Cancel || e.RowIndex < 0 || !(IsCurrentCellDirty || IsCurrentCellInEditMode))
			{
				return;
			}
			object value = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			// an editor left unchanged (no item picked) raises no update; the value Mono's grid then writes from it (a
			// drop-down opens at its first item when none is the cell's) is put back
			if (EditingControl != null && !picked && EditingControl.Text == editingText)
			{
				keptValue = Equals(value, e.FormattedValue) ? null : new[] { value };
				return;
			}
			object newValue = e.FormattedValue;
			// a value-list cell gives its item's value, not the text shown
			if (Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
			{
				foreach (GridEXValueListItem item in ColumnOf(e.ColumnIndex).ValueList)
				{
					if (Equals(item.Text, e.FormattedValue))
					{
						newValue = item.Value;
						break;
					}
				}
			}
			UpdatingCellEventArgs updatingCellEventArgs = new UpdatingCellEventArgs(ColumnOf(e.ColumnIndex), value, newValue);
			UpdatingCell?.Invoke(this, updatingCellEventArgs);
			e.Cancel = updatingCellEventArgs.Cancel;
			if (!e.Cancel && updatingCellEventArgs.Value != newValue)
			{
				int row = e.RowIndex, column = e.ColumnIndex;
				BeginInvokeIfCreated(() => Rows[row].Cells[column].Value = updatingCellEventArgs.Value);
			}
		}

		protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
		{
			// neither the write from an editor left unchanged nor putting its value back is a change
			object[] kept = keptValue;
			if (kept != null)
			{
				keptValue = new object[0];
				if (kept.Length > 0)
				{
					Rows[e.RowIndex].Cells[e.ColumnIndex].Value = kept[0];
				}
				keptValue = null;
				return;
			}
			base.OnCellValueChanged(e);
			if (e.RowIndex >= 0)
			{
				CellValueChanged?.Invoke(this, new ColumnActionEventArgs(ColumnOf(e.ColumnIndex)));
			}
		}

		protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
		{
			base.OnCurrentCellDirtyStateChanged(e);
			if (IsCurrentCellDirty && CurrentCell is DataGridViewCheckBoxCell)
			{
				CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		// a check box ticked by a click is written at once (Mono's cell only toggles its edited value)
		protected override void OnCellContentClick(DataGridViewCellEventArgs e)
		{
			base.OnCellContentClick(e);
			if (e.RowIndex >= 0 && CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellInEditMode)
			{
				EndEdit();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			dragStart = e.Location;
			HitTestInfo hitTestInfo = base.HitTest(e.X, e.Y);
			headerPressed = e.Button == MouseButtons.Left && hitTestInfo.Type == DataGridViewHitTestType.ColumnHeader ? ColumnOf(hitTestInfo.ColumnIndex) : null;
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Size dragSize = SystemInformation.DragSize;
			if (e.Button == MouseButtons.Left && (Math.Abs(e.X - dragStart.X) > dragSize.Width || Math.Abs(e.Y - dragStart.Y) > dragSize.Height))
			{
				int rowIndex = base.HitTest(dragStart.X, dragStart.Y).RowIndex;
				dragStart = new Point(-10000, -10000);
				if (rowIndex >= 0)
				{
					RowDrag?.Invoke(this, new RowDragEventArgs());
				}
			}
		}
	}
}
