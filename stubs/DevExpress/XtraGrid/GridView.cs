// Stands in for DevExpress.XtraGrid ColumnView/GridView/LayoutView and GridControl (DevExpress WinForms suite):
// rows come from the data source, are shown in a DataGridView, and focus/selection/cell events are raised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnView : BaseView
    {
        private int m_Focused = GridControl.InvalidRowHandle;
        private readonly List<int> m_Selected = new List<int>();
        public ColumnView() { Columns = new GridColumnCollection(this); }
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        public event EventHandler ColumnFilterChanged;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public GridColumnCollection Columns { get; }
        public List<GridColumnSortInfo> SortInfo { get; } = new SortInfoCollection();
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsView OptionsView { get; } = new ColumnViewOptionsView();
        public ColumnViewOptionsCustomization OptionsCustomization { get; } = new ColumnViewOptionsCustomization();
        public ColumnViewOptionsMenu OptionsMenu { get; } = new ColumnViewOptionsMenu();
        public ColumnViewOptionsLayout OptionsLayout { get; } = new ColumnViewOptionsLayout();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        public ViewAppearances Appearance { get; } = new ViewAppearances();
        public object Images { get; set; }
        public GridColumn FocusedColumn { get; set; }
        public List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        internal IList Rows => GridControl?.GetList() ?? new object[0];
        public int RowCount => Rows.Count;
        public int DataRowCount => Rows.Count;
        public int FocusedRowHandle
        {
            get => m_Focused;
            set
            {
                if (m_Focused == value) return;
                var old = m_Focused;
                m_Focused = value;
                if (!OptionsSelection.MultiSelect) { m_Selected.Clear(); if (IsValidRowHandle(value)) m_Selected.Add(value); }
                GridControl?.FocusRow(this, value);
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, value));
                SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(DevExpress.Data.CollectionChangeAction.Refresh, value));
            }
        }
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;
        public override object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? Rows[rowHandle] : null;
        public object GetFocusedRow() => GetRow(m_Focused);
        public int GetRowHandle(int dataSourceIndex) => dataSourceIndex;
        public int GetVisibleRowHandle(int visibleIndex) => visibleIndex;
        public int[] GetSelectedRows() => m_Selected.ToArray();
        public bool IsRowSelected(int rowHandle) => m_Selected.Contains(rowHandle);
        public void SelectRow(int rowHandle) { if (!m_Selected.Contains(rowHandle)) m_Selected.Add(rowHandle); }
        public void SelectAll() { m_Selected.Clear(); m_Selected.AddRange(Enumerable.Range(0, RowCount)); }
        public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, Columns[fieldName]);
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return null;
            if (column.UnboundType != DevExpress.Data.UnboundColumnType.Bound)
            {
                var e = new CustomColumnDataEventArgs(column, rowHandle, row, true);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            // the properties of the list's item type first (an interface's, whose members a row may implement explicitly), then the row's own;
            // a dotted field name reads a nested property ("EntryModel.Period.Timestamp")
            var itemType = Rows.GetType().GetProperty("Item", new[] { typeof(int) })?.PropertyType;
            object value = row;
            foreach (var name in column.FieldName.Split('.'))
            {
                if (value == null) return null;
                var property = value == row && itemType != null && itemType != typeof(object) ? TypeDescriptor.GetProperties(itemType)[name] : null;
                value = (property ?? TypeDescriptor.GetProperties(value)[name])?.GetValue(value);
            }
            return value;
        }
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns[fieldName]);
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var value = GetRowCellValue(rowHandle, column);
            return column?.ColumnEdit?.GetDisplayText(value) ?? column?.DisplayFormat.GetDisplayText(value) ?? Convert.ToString(value);
        }
        public void PopulateColumns() { var row = GetRow(0); if (row == null) return; foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(row)) if (Columns[p.Name] == null) Columns.AddField(p.Name); }
        public bool PostEditor() => true;
        public object EditingValue { get; set; }
        // a cell's editor: a field the user may change opens it, the typed value is validated, then stored in the row
        internal bool CanEdit(GridColumn column) => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly && column.ColumnEdit?.ReadOnly != true && column.UnboundType == DevExpress.Data.UnboundColumnType.Bound && Rows.Count > 0 && TypeDescriptor.GetProperties(Rows[0])[column.FieldName]?.IsReadOnly == false;
        internal bool RaiseShowingEditor(GridColumn column) { FocusedColumn = column; var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); return !e.Cancel; }
        internal DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs RaiseValidatingEditor(object value) { EditingValue = value; var e = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(value); ValidatingEditor?.Invoke(this, e); return e; }
        internal void RaiseHiddenEditor() => HiddenEditor?.Invoke(this, EventArgs.Empty);
        internal void FilterChanged() { Changed(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var property = GetRow(rowHandle) == null ? null : TypeDescriptor.GetProperties(GetRow(rowHandle))[column.FieldName];
            property?.SetValue(GetRow(rowHandle), value == null || property.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
        }
        public void ShowFindPanel() { }
        public void HideFindPanel() { }
        public bool FindPanelVisible { get; set; }
        internal void RaiseSelection(IEnumerable<int> rows) { m_Selected.Clear(); m_Selected.AddRange(rows); SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(DevExpress.Data.CollectionChangeAction.Refresh, m_Focused)); }
        private class SortInfoCollection : List<GridColumnSortInfo> { }
    }

    public class CellValueChangedEventArgs : EventArgs { public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; } public int RowHandle { get; } public GridColumn Column { get; } public object Value { get; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }
    public enum GroupFooterShowMode { Hidden }
    public enum GridMenuType { User, Column, Group, Summary, Row }

    public class RowCellStyleEventArgs : EventArgs { public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; Appearance = appearance; } public int RowHandle { get; } public GridColumn Column { get; } public AppearanceObject Appearance { get; } }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs { public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; } public int RowHandle { get; } public AppearanceObject Appearance { get; } }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs { public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem) { RowHandle = rowHandle; Column = column; RepositoryItem = repositoryItem; } public int RowHandle { get; } public GridColumn Column { get; } public RepositoryItem RepositoryItem { get; set; } }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs { public PopupMenuShowingEventArgs(GridMenuType menuType, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo) { MenuType = menuType; HitInfo = hitInfo; } public GridMenuType MenuType { get; } public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo HitInfo { get; } public Point Point => HitInfo?.HitPoint ?? Point.Empty; }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class GridView : ColumnView
    {
        public GridView() { }
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        internal void RaiseMouse(string kind, MouseEventArgs e) { if (kind == "move") MouseMove?.Invoke(this, e); else if (kind == "down") MouseDown?.Invoke(this, e); else MouseUp?.Invoke(this, e); }
        internal void RaiseFocus(bool got) { if (got) GotFocus?.Invoke(this, EventArgs.Empty); else LostFocus?.Invoke(this, EventArgs.Empty); }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int GroupCount { get; set; }
        public List<GridColumn> GroupedColumns { get; } = new List<GridColumn>();
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void CollapseAllDetails() { }
        public void ExpandMasterRow(int rowHandle) { }
        public void ExpandMasterRow(int rowHandle, int relationIndex) { }
        public int GetRelationIndex(int rowHandle, string relationName) => -1;
        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo CalcHitInfo(Point pt) => GridControl?.HitTest(this, pt) ?? new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo();
        public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        internal void RaiseCellStyle(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowStyle?.Invoke(this, new RowStyleEventArgs(rowHandle, appearance));
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(rowHandle, column, appearance));
        }
        internal void RaiseDoubleClick() => DoubleClick?.Invoke(this, EventArgs.Empty);
        /// <summary>A cell's editor: the column's, or the one CustomRowCellEdit gives the cell.</summary>
        internal RepositoryItem GetCellEdit(int rowHandle, GridColumn column) { var e = new CustomRowCellEditEventArgs(rowHandle, column, column.ColumnEdit); CustomRowCellEdit?.Invoke(this, e); return e.RepositoryItem; }
        internal void RaisePopupMenu(Point pt) => PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(GridMenuType.Row, CalcHitInfo(pt)));
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public Point HitPoint { get; internal set; }
        public bool InRowCell => RowHandle >= 0 && Column != null;
    }
}
