// Stands in for DevExpress.XtraGrid.GridControl (DevExpress WinForms suite): holds the data source and views and shows
// the main view's rows (those its column filters hold true for) and visible columns in a DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class ControlNavigator : Control
    {
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public DevExpress.XtraEditors.NavigatorButtonsTextLocation TextLocation { get; set; }
        public string ToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }
        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
    }

    public class NavigatorButton { public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; }

    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
    }

    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue + 1;
        private readonly DataGridView m_Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AutoGenerateColumns = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private object m_DataSource;
        private BaseView m_MainView;
        private int m_Init;
        private bool m_Filling;
        private object m_Edited;

        public GridControl()
        {
            Controls.Add(m_Grid);
            m_Grid.VirtualMode = true;
            m_Grid.CellValueNeeded += (s, e) =>
            {
                if (!(m_MainView is ColumnView v) || e.ColumnIndex >= v.VisibleColumns.Count) return;
                var column = v.VisibleColumns[e.ColumnIndex];
                // a check editor's cell shows ticked while the value is the editor's ValueChecked
                if (m_Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) e.Value = CellEdit(v, e.RowIndex, column) is RepositoryItemCheckEdit check && Equals(v.GetRowCellValue(e.RowIndex, column), check.ValueChecked);
                else if (m_Grid.Columns[e.ColumnIndex] is DataGridViewImageColumn) e.Value = v.GetRowCellValue(e.RowIndex, column) as Image;
                else e.Value = v.GetRowCellDisplayText(e.RowIndex, column);
            };
            // a click on a check editor's cell switches its value (its editor tells of the change), unless the cell's editor is read-only
            m_Grid.CellClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(m_Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) || !(m_MainView is ColumnView v)) return;
                var column = v.VisibleColumns[e.ColumnIndex];
                if (!(CellEdit(v, e.RowIndex, column) is RepositoryItemCheckEdit check) || check.ReadOnly || !v.CanEdit(column) || !v.RaiseShowingEditor(column)) return;
                var value = Equals(v.GetRowCellValue(e.RowIndex, column), check.ValueChecked) ? check.ValueUnchecked : check.ValueChecked;
                check.RaiseEditValueChanged(check);
                var args = v.RaiseValidatingEditor(value);
                if (args.Valid) v.SetRowCellValue(e.RowIndex, column, args.Value);
                v.RaiseHiddenEditor();
                m_Grid.InvalidateRow(e.RowIndex);
            };
            m_Grid.CellFormatting += (s, e) =>
            {
                if (!(m_MainView is GridView v) || e.RowIndex < 0 || e.ColumnIndex >= v.VisibleColumns.Count) return;
                var appearance = new AppearanceObject();
                v.RaiseCellStyle(e.RowIndex, v.VisibleColumns[e.ColumnIndex], appearance);
                if (!appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = appearance.ForeColor;
                if (!appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
            };
            m_Grid.SelectionChanged += (s, e) =>
            {
                if (m_Filling || !(m_MainView is ColumnView v)) return;
                v.RaiseSelection(m_Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                v.FocusedRowHandle = m_Grid.CurrentRow?.Index ?? InvalidRowHandle;
            };
            m_Grid.CellDoubleClick += (s, e) => (m_MainView as GridView)?.RaiseDoubleClick();
            // a cell of an editable field is edited in place: ShowingEditor, ValidatingEditor with the typed value, the row takes it, HiddenEditor
            m_Grid.CellBeginEdit += (s, e) => e.Cancel = !(m_MainView is ColumnView v) || !v.RaiseShowingEditor(v.VisibleColumns[e.ColumnIndex]);
            m_Grid.CellValidating += (s, e) =>
            {
                if (!m_Grid.IsCurrentCellInEditMode || !(m_MainView is ColumnView v)) return;
                var column = v.VisibleColumns[e.ColumnIndex];
                var type = TypeDescriptor.GetProperties(v.GetRow(e.RowIndex))[column.FieldName].PropertyType;
                object value;
                try { value = Convert.ChangeType(e.FormattedValue, Nullable.GetUnderlyingType(type) ?? type); }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException) { m_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = ex.Message; e.Cancel = true; return; }
                var args = v.RaiseValidatingEditor(value);
                m_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = args.Valid ? "" : args.ErrorText;
                e.Cancel = !args.Valid;
                m_Edited = args.Value;
            };
            m_Grid.CellValuePushed += (s, e) => { if (m_MainView is ColumnView v) v.SetRowCellValue(e.RowIndex, v.VisibleColumns[e.ColumnIndex], m_Edited); };
            m_Grid.CellEndEdit += (s, e) => { (m_MainView as ColumnView)?.RaiseHiddenEditor(); m_Grid.InvalidateRow(e.RowIndex); };
            m_Grid.MouseDown += (s, e) => { OnMouseDown(e); (m_MainView as GridView)?.RaiseMouse("down", e); };
            m_Grid.MouseUp += (s, e) => { OnMouseUp(e); if (e.Button == MouseButtons.Right) (m_MainView as GridView)?.RaisePopupMenu(e.Location); };
            m_Grid.MouseClick += (s, e) => OnMouseClick(e);
            m_Grid.MouseMove += (s, e) => { OnMouseMove(e); (m_MainView as GridView)?.RaiseMouse("move", e); };
            m_Grid.GotFocus += (s, e) => (m_MainView as GridView)?.RaiseFocus(true);
            m_Grid.LostFocus += (s, e) => (m_MainView as GridView)?.RaiseFocus(false);
            m_Grid.KeyDown += (s, e) => OnKeyDown(e);
            m_Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            m_Grid.Click += (s, e) => OnClick(e);
            m_Grid.DragEnter += (s, e) => OnDragEnter(e);
            m_Grid.DragOver += (s, e) => OnDragOver(e);
            m_Grid.DragDrop += (s, e) => OnDragDrop(e);
            m_Grid.DragLeave += (s, e) => OnDragLeave(e);
            m_Grid.MouseLeave += (s, e) => OnMouseLeave(e);
        }

        public override bool AllowDrop { get => base.AllowDrop; set { base.AllowDrop = value; m_Grid.AllowDrop = value; } }
        public List<BaseView> ViewCollection { get; } = new ViewList();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public ToolTipController ToolTipController { get; set; }
        public object MenuManager { get; set; }
        public DefaultBoolean AllowRestoreSelectionAndFocusedRow { get; set; }
        public bool ShowOnlyPredefinedDetails { get; set; }
        public BaseView DefaultView => m_MainView;
        public BaseView FocusedView { get => m_MainView; set { } }

        public BaseView MainView
        {
            get => m_MainView;
            set { m_MainView = value; if (value != null) { value.GridControl = this; if (!ViewCollection.Contains(value)) ViewCollection.Add(value); } Fill(); }
        }

        public object DataSource
        {
            get => m_DataSource;
            set { m_DataSource = value; if (m_DataSource is IBindingList b) b.ListChanged += (s, e) => Fill(); Fill(); }
        }

        public void BeginInit() => m_Init++;
        public void EndInit() { if (--m_Init <= 0) { m_Init = 0; Fill(); } }
        public void BeginUpdate() => m_Init++;
        public void EndUpdate() => EndInit();
        public void RefreshDataSource() => Fill();
        public void ForceInitialize() => Fill();
        public BaseView GetViewAt(Point pt) => m_MainView;
        public void Print() { }

        /// <summary>The list property of the data source's item that holds the rows (none: the source's items are the rows).</summary>
        public string DataMember { get; set; }

        internal IList GetList()
        {
            var source = m_DataSource is BindingSource bs ? bs.List : m_DataSource as IList ?? (m_DataSource as IListSource)?.GetList() ?? (m_DataSource as IEnumerable)?.Cast<object>().ToList();
            if (!string.IsNullOrEmpty(DataMember) && source != null && source.Count > 0)
            {
                source = TypeDescriptor.GetProperties(source[0])[DataMember]?.GetValue(source[0]) as IList;
                if (source is IBindingList b && b != m_MemberList) { m_MemberList = b; b.ListChanged += (s, e) => Fill(); }
            }
            return Filter(source ?? new object[0]);
        }

        private IList m_Filtered;

        /// <summary>The rows the main view's column filters hold true for (all rows while no column has one).</summary>
        private IList Filter(IList source)
        {
            var filters = (m_MainView as ColumnView)?.Columns.Select(c => c.FilterInfo.FilterString).Where(f => !string.IsNullOrEmpty(f)).ToList();
            if (filters == null || filters.Count == 0 || source.Count == 0) return source;
            if (m_Filtered != null) return m_Filtered;
            var itemType = source.GetType().GetProperty("Item", new[] { typeof(int) })?.PropertyType;
            var criteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Join(" And ", filters));
            // the rows kept are listed by the source's item type, whose properties the view reads
            m_Filtered = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType ?? typeof(object)));
            foreach (var row in source.Cast<object>().Where(row => (bool)new DevExpress.Data.Filtering.ExpressionEvaluator(itemType != null && itemType != typeof(object) ? TypeDescriptor.GetProperties(itemType) : TypeDescriptor.GetProperties(row), criteria, false).Evaluate(row)))
                m_Filtered.Add(row);
            return m_Filtered;
        }

        private IBindingList m_MemberList;

        internal void ShowView(BaseView view) { if (view == m_MainView) Fill(); }

        internal void FocusRow(BaseView view, int rowHandle)
        {
            if (view != m_MainView || m_Filling || rowHandle < 0 || rowHandle >= m_Grid.RowCount) return;
            m_Filling = true;
            // the focused row shows selected, also where the grid's current cell already lay in it
            try { if (m_Grid.CurrentCell?.RowIndex != rowHandle) m_Grid.CurrentCell = m_Grid.Rows[rowHandle].Cells.Count > 0 ? m_Grid.Rows[rowHandle].Cells[0] : null; if (!m_Grid.MultiSelect) m_Grid.Rows[rowHandle].Selected = true; } catch (InvalidOperationException) { }
            m_Filling = false;
        }

        internal GridHitInfo HitTest(BaseView view, Point pt)
        {
            var hit = m_Grid.HitTest(pt.X, pt.Y);
            var columns = (view as ColumnView)?.VisibleColumns;
            return new GridHitInfo
            {
                HitPoint = pt,
                RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : InvalidRowHandle,
                Column = columns != null && hit.ColumnIndex >= 0 && hit.ColumnIndex < columns.Count ? columns[hit.ColumnIndex] : null
            };
        }

        private static RepositoryItem CellEdit(ColumnView view, int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column) => (view as GridView)?.GetCellEdit(rowHandle, column) ?? column.ColumnEdit;

        private void Fill()
        {
            m_Filtered = null;
            if (m_Init > 0 || !(m_MainView is ColumnView view)) return;
            // an open editor stays open while its rows' values change
            if (m_Grid.IsCurrentCellInEditMode && m_Grid.RowCount == view.RowCount) { m_Grid.Invalidate(); return; }
            m_Filling = true;
            try
            {
                if (view.Columns.Count == 0 && view.OptionsBehavior.AutoPopulateColumns) view.PopulateColumns();
                var columns = view.VisibleColumns;
                if (m_Grid.Columns.Count != columns.Count || m_Grid.Columns.Cast<DataGridViewColumn>().Where((c, i) => c.HeaderText != columns[i].GetTextCaption() || c is DataGridViewCheckBoxColumn != columns[i].ColumnEdit is RepositoryItemCheckEdit || c is DataGridViewImageColumn != columns[i].ColumnEdit is RepositoryItemPictureEdit).Any())
                {
                    m_Grid.Columns.Clear();
                    // a column edited by a check editor shows check boxes, one by a picture editor its images
                    foreach (var c in columns) m_Grid.Columns.Add(c.ColumnEdit is RepositoryItemCheckEdit ? new DataGridViewCheckBoxColumn { HeaderText = c.GetTextCaption(), Name = c.Name ?? c.FieldName }
                        : c.ColumnEdit is RepositoryItemPictureEdit ? new DataGridViewImageColumn { HeaderText = c.GetTextCaption(), Name = c.Name ?? c.FieldName, DefaultCellStyle = { NullValue = null } }
                        : (DataGridViewColumn)new DataGridViewTextBoxColumn { HeaderText = c.GetTextCaption(), Name = c.Name ?? c.FieldName });
                }
                m_Grid.ReadOnly = false;
                // check boxes switch by the click handler above, not by the grid's own editing
                for (int i = 0; i < columns.Count; i++) m_Grid.Columns[i].ReadOnly = m_Grid.Columns[i] is DataGridViewCheckBoxColumn || !view.CanEdit(columns[i]);
                m_Grid.ColumnHeadersVisible = view.OptionsView.ShowColumnHeaders;
                m_Grid.MultiSelect = view.OptionsSelection.MultiSelect;
                m_Grid.RowCount = 0;
                m_Grid.RowCount = columns.Count == 0 ? 0 : view.RowCount;
                // the rows shown selected are the view's (the grid selects its first row of its own)
                m_Grid.ClearSelection();
                foreach (var row in view.GetSelectedRows().Where(r => r >= 0 && r < m_Grid.RowCount)) m_Grid.Rows[row].Selected = true;
                m_Grid.Invalidate();
            }
            finally { m_Filling = false; }
        }

        private class ViewList : List<BaseView> { }
    }
}
