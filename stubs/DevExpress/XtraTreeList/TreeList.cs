// Stands in for DevExpress.XtraTreeList.TreeList (DevExpress WinForms suite): a tree of nodes, filled from a data
// source (key/parent fields or virtual data) or by code, shown by a plain TreeView and raising focus/expand/check events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { NewItemRow, AutoFilterRow, None, Cell, Button, SelectImage, StateImage, Column, Row, RowIndicator, Empty, NodeCheckBox }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
        public Point MousePoint { get; internal set; }
        public Rectangle Bounds { get; internal set; }
    }

    public class TreeListSelection : List<TreeListNode>
    {
        public new void Add(TreeListNode node) { if (!Contains(node)) base.Add(node); }
        public void Set(TreeListNode node) { Clear(); if (node != null) Add(node); }
        public void SelectAll() { }
    }

    public class TreeList : Control, ISupportInitialize, DevExpress.Accessibility.IAccessibleGrid
    {
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        private readonly TreeView m_View = new PressFocusedTreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly Dictionary<TreeListNode, object> m_Records = new Dictionary<TreeListNode, object>();
        private object m_DataSource;
        private TreeListNode m_Focused;
        private TreeNode m_Pressed;
        private bool m_Clearing;
        private int m_NextId;
        private int m_UpdateCount;
        private TreeListViewInfo m_ViewInfo;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            NodesIterator = new TreeListNodesIterator(this);
            Controls.Add(m_View);
            // Mono's TreeView selects another row as the rows are cleared for a rebuild: not the user's focus, the focused node stays
            m_View.AfterSelect += (s, e) => { if (!m_Clearing) FocusedNode = e.Node?.Tag as TreeListNode; };
            m_View.AfterExpand += (s, e) => { if (e.Node.Tag is TreeListNode n && !n.Expanded) n.Expanded = true; };
            m_View.AfterCollapse += (s, e) => { if (!m_Clearing && e.Node.Tag is TreeListNode n && n.Expanded) n.Expanded = false; };
            m_View.AfterCheck += (s, e) => { if (e.Action != TreeViewAction.Unknown && e.Node.Tag is TreeListNode n) CheckByUser(n, e.Node.Checked ? CheckState.Checked : CheckState.Unchecked); };
            m_View.AfterLabelEdit += (s, e) =>
            {
                e.CancelEdit = true;
                m_View.LabelEdit = false;
                if (e.Label != null && e.Node.Tag is TreeListNode edited)
                {
                    // the cell's editor (the column's, or the one given for the node) validates the text, then the tree list; a valid changed text is posted to the cell
                    var column = FocusedColumn ?? Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).DefaultIfEmpty(Columns.FirstOrDefault()).First();
                    var edit = new GetCustomNodeCellEditEventArgs(column, edited) { RepositoryItem = column?.ColumnEdit };
                    CustomNodeCellEditForEditing?.Invoke(this, edit);
                    var cancel = new CancelEventArgs();
                    (edit.RepositoryItem as RepositoryItemTextEdit)?.RaiseValidating(new DevExpress.XtraEditors.TextEdit { EditValue = e.Label }, cancel);
                    var args = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(e.Label) { Valid = !cancel.Cancel };
                    if (args.Valid) ValidatingEditor?.Invoke(this, args);
                    if (!args.Valid && !string.IsNullOrEmpty(args.ErrorText)) MessageBox.Show(this, args.ErrorText);
                    if (args.Valid && !Equals(Convert.ToString(GetNodeValue(edited, column)), Convert.ToString(args.Value))) SetNodeValue(edited, column, args.Value);
                }
                HiddenEditor?.Invoke(this, EventArgs.Empty);
                BeginInvoke(new Action(() => { if (e.Node.Tag is TreeListNode n) RefreshNode(n); }));
            };
            m_View.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled && e.KeyCode == Keys.F2) ShowEditorByUser(); };
            m_View.KeyPress += (s, e) => { OnKeyPress(e); if (!e.Handled) IncrementalSearch(e); };
            m_View.MouseDown += (s, e) => OnMouseDown(e);
            // Mono's TreeView names the node under the mouse when a drag starts; the real control drags the pressed node
            m_View.MouseDown += (s, e) => m_Pressed = m_View.GetNodeAt(e.Location);
            m_View.MouseUp += (s, e) =>
            {
                OnMouseUp(e);
                // a click on the text of the node that was focused before the press opens its editor (ImmediateEditor aside)
                var clicked = m_View.GetNodeAt(e.Location);
                if (e.Button == MouseButtons.Left && clicked != null && clicked == m_Pressed && clicked == ((PressFocusedTreeView)m_View).SelectedAtPress && clicked.Bounds.Contains(e.Location)) ShowEditorByUser();
            };
            m_View.MouseClick += (s, e) => OnMouseClick(e);
            m_View.MouseDoubleClick += (s, e) => { OnMouseDoubleClick(e); OnDoubleClick(e); if (m_View.GetNodeAt(e.Location) is TreeNode t && t.Tag == m_Focused && t.Bounds.Contains(e.Location)) ShowEditorByUser(); };
            m_View.MouseMove += (s, e) => OnMouseMove(e);
            m_View.Click += (s, e) => OnClick(e);
            m_View.ItemDrag += (s, e) =>
            {
                if (!OptionsBehavior.DragNodes || !((m_Pressed ?? e.Item) is TreeNode t) || !(t.Tag is TreeListNode n)) return;
                // the real control focuses a pressed node on the press, Mono's TreeView only on the release that a drag never gives
                if (!Selection.Contains(n)) FocusedNode = n;
                var args = new BeforeDragNodeEventArgs(n);
                BeforeDragNode?.Invoke(this, args);
                if (args.CanDrag) DoDragDrop(n, DragDropEffects.All);
            };
            m_View.DragEnter += (s, e) => OnDragEnter(e);
            m_View.DragOver += (s, e) =>
            {
                OnDragOver(e);
                var node = GetNodeAt(PointToClient(new Point(e.X, e.Y)));
                if (node != null) CalcNodeDragImageIndex?.Invoke(this, new CalcNodeDragImageIndexEventArgs(node, PointToClient(new Point(e.X, e.Y)), e));
            };
            m_View.DragDrop += (s, e) => OnDragDrop(e);
            m_View.DragLeave += (s, e) => OnDragLeave(e);
            m_View.MouseEnter += (s, e) => OnMouseEnter(e);
            m_View.MouseLeave += (s, e) => OnMouseLeave(e);
            // the first rows laid out and each scroll (bar, wheel, keys, a node made visible) redraw the rows: a new top row is told
            m_View.Paint += (s, e) => CheckTopVisibleNode();
            // the auto-filter row above the rows holds its editor while shown
            Controls.Add(m_FilterRow);
            OptionsView.Changed += (s, e) => OnOptionsViewChanged();
            // a collapse by the user (double-click, minus, Left) is refused as the code's BeforeCollapse says
            m_View.BeforeCollapse += (s, e) => { if (!m_Clearing && e.Node.Tag is TreeListNode n && n.Expanded && !RaiseBeforeCollapse(n)) e.Cancel = true; };
            m_View.DrawNode += (s, e) => DrawRow(e);
        }

        // Mono's TreeView, focused before a modal dialog, takes no focus from a click after it: a press focuses it before the
        // tree handles the press, so an editor the press opens elsewhere (a tick making a cloud group) keeps the focus
        private sealed class PressFocusedTreeView : TreeView
        {
            protected override void OnMouseDown(MouseEventArgs e) { SelectedAtPress = SelectedNode; if (!ContainsFocus) Focus(); base.OnMouseDown(e); }
            // F2 opens the focused cell's editor before the form's shortcuts see the key (the main window's Rename is F2)
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => keyData == Keys.F2 && Parent is TreeList tree && tree.ShowEditorByF2() || base.ProcessCmdKey(ref msg, keyData);
            // the row focused before the press: a click on it opens its editor
            internal TreeNode SelectedAtPress { get; private set; }
        }

        // The real tree list takes the keyboard focus itself (030's library focuses it on each press): it passes it to its rows, or to its open editor.
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); var target = (Control)m_Editor ?? m_View; if (!target.ContainsFocus) target.Focus(); }

        private void CheckTopVisibleNode()
        {
            int top = m_View.TopNode?.Tag is TreeListNode n ? VisibleNodes().ToList().IndexOf(n) : -1;
            if (top == m_TopVisibleIndex) return;
            m_TopVisibleIndex = top;
            TopVisibleNodeIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        private int m_TopVisibleIndex = -1;

        /// <summary>The rows shown: from the top row down to the bottom of the view.</summary>
        internal void CalcRowsInfo(RowsInfoCollection rows)
        {
            rows.Clear();
            var visible = VisibleNodes().ToList();
            for (var view = m_View.TopNode; view != null && view.Bounds.Top < m_View.ClientSize.Height; view = view.NextVisibleNode)
            {
                if (!(view.Tag is TreeListNode node)) continue;
                var bounds = new Rectangle(0, m_View.Top + view.Bounds.Top, m_View.ClientSize.Width, view.Bounds.Height);
                rows.Add(new RowInfo { Node = node, Bounds = bounds, DataBounds = new Rectangle(m_View.Left + view.Bounds.Left, bounds.Top, view.Bounds.Width, bounds.Height), Level = node.Level, VisibleIndex = visible.IndexOf(node) });
            }
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeEventHandler AfterFocusNode;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEditForEditing;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event GetSelectImageEventHandler GetSelectImage;
        public event GetPreviewTextEventHandler GetPreviewText;
        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;
        public event CompareNodeValuesEventHandler CompareNodeValues;
        public event NodeChangedEventHandler NodeChanged;
        public event BeforeDragNodeEventHandler BeforeDragNode;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event EventHandler SelectionChanged;
        public event EventHandler TopVisibleNodeIndexChanged;
        public event EventHandler LayoutUpdated;
        public event FilterNodeEventHandler FilterNode;
        public event KeyEventHandler EditorKeyDown;

        public TreeListNodes Nodes { get; }
        public override bool AllowDrop { get => base.AllowDrop; set { base.AllowDrop = value; m_View.AllowDrop = value; } }
        // as the real control, a tree that drags its nodes takes drops too
        protected override void OnCreateControl() { m_View.AllowDrop |= OptionsBehavior.DragNodes; base.OnCreateControl(); }
        internal TreeListNode AutoFilter => m_AutoFilter ?? (m_AutoFilter = new TreeListNode(-1, this, null));
        private TreeListNode m_AutoFilter;
        public TreeListColumnCollection Columns { get; }
        public TreeListNodesIterator NodesIterator { get; }
        public TreeListSelection Selection { get; } = new TreeListSelection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public List<object> FormatConditions { get; } = new List<object>();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListOptionsNavigation OptionsNavigation { get; } = new TreeListOptionsNavigation();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public string KeyFieldName { get; set; } = "ID";
        public string DataMember { get; set; }
        public string ActiveFilterString { get; set; } = "";
        public void ClearColumnsFilter() { ActiveFilterString = ""; Invalidate(); }
        public int AllNodesCount => GetAllNodes().Count;
        public TreeListNode GetNodeAt(int x, int y) => GetNodeAt(new Point(x, y));
        public TreeListNode GetNodeAt(Point pt) => m_View.GetNodeAt(m_View.PointToClient(PointToScreen(pt)))?.Tag as TreeListNode;
        public string ParentFieldName { get; set; } = "ParentID";
        public string ImageIndexFieldName { get; set; } = "ImageIndex";
        public object SelectImageList { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => m_Editor;
        public object EditingValue { get; set; }
        public TreeListColumn FocusedColumn { get; set; }
        public TreeListState State => TreeListState.Regular;
        public int LeftCoord { get; set; }
        public bool HasFocus => ContainsFocus;
        public TreeListViewInfo ViewInfo => m_ViewInfo ?? (m_ViewInfo = CreateViewInfo());
        public TreeListPainter Painter { get; } = new TreeListPainter();
        protected virtual TreeListViewInfo CreateViewInfo() => new TreeListViewInfo(this);

        public object DataSource
        {
            get => m_DataSource;
            set
            {
                // A bound list (a BindingSource) that resets or changes rebuilds the nodes, as the bound control does.
                if (m_DataSource is IBindingList oldList) oldList.ListChanged -= OnDataSourceListChanged;
                m_DataSource = value;
                if (m_DataSource is IBindingList newList) newList.ListChanged += OnDataSourceListChanged;
                RefreshDataSource();
            }
        }

        // A record's changed value (not its key or parent) redraws its row alone, as the real control does: the nodes and the rows shown stay.
        private void OnDataSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null && e.PropertyDescriptor.Name != KeyFieldName && e.PropertyDescriptor.Name != ParentFieldName && sender is IList list && e.NewIndex >= 0 && e.NewIndex < list.Count) OnRecordPropertyChanged(list[e.NewIndex], null);
            else RefreshDataSource();
        }

        public TreeListNode FocusedNode
        {
            get => m_Focused;
            set
            {
                if (m_Focused == value) return;
                var old = m_Focused;
                m_Focused = value;
                // A plain click selects the one node; with Ctrl held it is added to the selection. The auto-filter row is no selected row.
                if (value == m_AutoFilter && value != null) { }
                else if (!OptionsSelection.MultiSelect || value == null || (ModifierKeys & Keys.Control) == 0) Selection.Set(value); else Selection.Add(value);
                var view = FindView(value);
                if (view != null && m_View.SelectedNode != view) { m_View.SelectedNode = view; CheckTopVisibleNode(); }
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
                AfterFocusNode?.Invoke(this, new NodeEventArgs(value));
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SetFocusedNode(TreeListNode node) => FocusedNode = node;
        public void BeginInit() => m_UpdateCount++;
        public void EndInit() { if (--m_UpdateCount <= 0) { m_UpdateCount = 0; Rebuild(); } }
        public void BeginUpdate() => m_UpdateCount++;
        public void EndUpdate() { if (--m_UpdateCount <= 0) { m_UpdateCount = 0; Rebuild(); } }
        public void ForceInitialize() => Rebuild();
        public void LayoutChanged() => Rebuild();
        public void RefreshNode(TreeListNode node) { var v = FindView(node); if (v != null) UpdateView(v, node); }
        public void InvalidateNode(TreeListNode node) => RefreshNode(node);
        public void InvalidateNodes() => Rebuild();
        public void ExpandAll() { foreach (var n in GetAllNodes()) n.Expanded = true; }
        public void CollapseAll() { foreach (var n in GetAllNodes()) n.Expanded = false; }
        public void ClearNodes() { Nodes.Clear(); m_Records.Clear(); Rebuild(); }
        public void MakeNodeVisible(TreeListNode node) => FindView(node)?.EnsureVisible();
        // The focused node's text is edited in place; the entered text is validated and the node shows the value it holds after.
        public void ShowEditor()
        {
            var view = m_Focused == null ? null : FindView(m_Focused);
            var e = new CancelEventArgs();
            if (m_Focused != null && m_Focused == m_AutoFilter) { ShowFilterEditor(); return; }
            if (view == null || !OptionsBehavior.Editable) return;
            ShowingEditor?.Invoke(this, e);
            if (e.Cancel) return;
            // a look-up cell (CustomNodeCellEdit's editor) is edited by its list over the row
            var column = EditColumn();
            if (GetCellEdit(m_Focused, column, true) is RepositoryItemLookUpEditBase lookUp)
            {
                var editor = new LookUpCellEdit(lookUp);
                editor.EditValue = GetNodeValue(m_Focused, column);
                WireEditor(editor);
                OpenEditor(editor, m_Focused, column);
                editor.SetBounds(view.Bounds.Left, view.Bounds.Top, Math.Max(120, m_View.ClientSize.Width - view.Bounds.Left), Math.Max(view.Bounds.Height, 21));
                m_View.Controls.Add(editor);
                editor.Focus();
            }
            else
            {
                // the label edit takes the cell's text alone
                if (Columns.Count(c => c.Visible) > 1) view.Text = GetCellText(m_Focused, column, 0);
                m_View.LabelEdit = true;
                view.BeginEdit();
            }
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        // Opened by the user (a click on the focused row, a double-click, F2) on a cell its column lets edit.
        private void ShowEditorByUser()
        {
            var column = EditColumn();
            if (m_Focused == null || m_Focused == m_AutoFilter || column == null || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly || m_View.LabelEdit || m_Editor != null) return;
            ShowEditor();
        }

        private bool ShowEditorByF2()
        {
            if (!OptionsBehavior.Editable) return false;
            ShowEditorByUser();
            return m_View.LabelEdit || m_Editor != null;
        }

        private TreeListColumn EditColumn() => FocusedColumn ?? Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).DefaultIfEmpty(Columns.FirstOrDefault()).First();

        // The editor of a cell: the column's, or the one CustomNodeCellEdit (and, to edit, CustomNodeCellEditForEditing) gives.
        private RepositoryItem GetCellEdit(TreeListNode node, TreeListColumn column, bool editing)
        {
            var e = new GetCustomNodeCellEditEventArgs(column, node) { RepositoryItem = column?.ColumnEdit };
            CustomNodeCellEdit?.Invoke(this, e);
            if (editing) CustomNodeCellEditForEditing?.Invoke(this, e);
            return e.RepositoryItem;
        }

        private DevExpress.XtraEditors.BaseEdit m_Editor;
        private TreeListNode m_EditorNode;
        private TreeListColumn m_EditorColumn;

        private void OpenEditor(DevExpress.XtraEditors.BaseEdit editor, TreeListNode node, TreeListColumn column)
        {
            m_Editor = editor;
            m_EditorNode = node;
            m_EditorColumn = column;
        }

        // An editor's keys go to EditorKeyDown first; Enter posts and closes it, Escape closes it.
        private void WireEditor(DevExpress.XtraEditors.BaseEdit editor)
        {
            editor.KeyDown += (s, e) =>
            {
                EditorKeyDown?.Invoke(this, e);
                if (e.Handled || m_Editor != editor) return;
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) { CloseEditor(e.KeyCode == Keys.Enter); e.Handled = true; }
            };
            // a click elsewhere ends the edit and posts the value
            editor.Leave += (s, e) => BeginInvoke(new Action(() => { if (m_Editor == editor && !editor.ContainsFocus) CloseEditor(true); }));
        }

        private void CloseEditor(bool post)
        {
            var editor = m_Editor;
            if (editor == null) return;
            if (post) PostEditor();
            m_Editor = null;
            bool focused = editor.ContainsFocus;
            if (editor.Parent != m_FilterRow) { editor.Parent?.Controls.Remove(editor); BeginInvoke(new Action(editor.Dispose)); }
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            if (focused) m_View.Focus();
        }

        // The open editor's value is written to its cell (after ValidatingEditor), as the real control posts it.
        public void PostEditor()
        {
            if (m_Editor == null || m_EditorNode == null || m_EditorNode == m_AutoFilter) return;
            var args = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(m_Editor.EditValue) { Valid = true };
            ValidatingEditor?.Invoke(this, args);
            if (args.Valid && !Equals(GetNodeValue(m_EditorNode, m_EditorColumn), args.Value)) SetNodeValue(m_EditorNode, m_EditorColumn, args.Value);
        }

        // The look-up a cell's repository item gives: its data source's rows by their display member; a choice sets the value member.
        private sealed class LookUpCellEdit : DevExpress.XtraEditors.ListEditBase, DevExpress.Utils.Win.IPopupControl
        {
            private readonly RepositoryItemLookUpEditBase m_Item;
            private readonly DevExpress.XtraEditors.Popup.PopupLookUpEditForm m_Popup = new DevExpress.XtraEditors.Popup.PopupLookUpEditForm();
            public LookUpCellEdit(RepositoryItemLookUpEditBase item) { m_Item = item; ((ComboBox)Inner).DisplayMember = item.DisplayMember; }
            protected override RepositoryItem CreateRepositoryItem() => m_Item;
            public Form PopupWindow { get { m_Popup.CurrentValue = EditValue; return m_Popup; } }
            protected override void Dispose(bool disposing) { if (disposing) m_Popup.Dispose(); base.Dispose(disposing); }
        }

        // The auto-filter row's text editor (the one CustomNodeCellEdit gives for the auto-filter node), holding that repository item.
        private sealed class FilterButtonEdit : DevExpress.XtraEditors.ButtonEdit
        {
            private readonly RepositoryItemButtonEdit m_Item;
            public FilterButtonEdit(RepositoryItemButtonEdit item) { m_Item = item; }
            protected override RepositoryItem CreateRepositoryItem() => m_Item ?? new RepositoryItemButtonEdit();
        }

        private readonly Panel m_FilterRow = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
        private FilterButtonEdit m_FilterEdit;
        private TreeListNode m_FocusedBeforeFilter;

        // The auto-filter row's editor takes the focus; its text filters the rows on the column as it is typed.
        private void ShowFilterEditor()
        {
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            if (e.Cancel) return;
            var column = EditColumn();
            if (m_FilterEdit == null)
            {
                var editor = m_FilterEdit = new FilterButtonEdit(GetCellEdit(m_AutoFilter, column, true) as RepositoryItemButtonEdit) { Dock = DockStyle.Fill };
                WireEditor(editor);
                editor.EditValueChanged += (s, a) => ApplyAutoFilter(editor);
                // the typed text is the editor's value at once (the real editor's value follows each key)
                editor.KeyPress += (s, a) => BeginInvoke(new Action(() => { if (!editor.IsDisposed) editor.DoValidate(); }));
                editor.KeyDown += (s, a) =>
                {
                    if (a.KeyCode == Keys.Delete) BeginInvoke(new Action(() => { if (!editor.IsDisposed) editor.DoValidate(); }));
                    if (m_Editor != editor || a.Handled || (a.KeyCode != Keys.Down && a.KeyCode != Keys.Up)) return;
                    // Down leaves the row for the first row shown, keeping the filter
                    FocusedNode = m_View.Nodes.Count > 0 ? m_View.Nodes[0].Tag as TreeListNode : null;
                    CloseEditor(false);
                    m_View.Focus();
                    a.Handled = true;
                };
                editor.Enter += (s, a) => { if (m_Editor != editor) { m_Editor = editor; m_EditorNode = m_AutoFilter; FocusedNode = m_AutoFilter; } };
                m_FilterRow.Controls.Add(editor);
            }
            if (m_Editor != m_FilterEdit) OpenEditor(m_FilterEdit, m_AutoFilter, column);
            m_FilterRow.Visible = true;
            m_FilterEdit.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        private void ApplyAutoFilter(DevExpress.XtraEditors.BaseEdit editor)
        {
            var text = Convert.ToString(editor.EditValue);
            var column = m_EditorColumn ?? EditColumn();
            ActiveFilterString = string.IsNullOrEmpty(text) || column == null ? "" : "Contains([" + column.FieldName + "], '" + text.Replace("'", "''") + "')";
            if (ActiveFilterString == "") foreach (var n in GetAllNodes()) n.Visible = true;
            Rebuild();
        }

        private void OnOptionsViewChanged()
        {
            UpdatePreview();
            if (OptionsView.ShowAutoFilterRow)
            {
                if (m_Focused != m_AutoFilter || m_Focused == null) m_FocusedBeforeFilter = m_Focused;
                return;
            }
            if (!m_FilterRow.Visible) return;
            // the hidden row's editor goes; the rows show as its text left them and the row focused before it is focused again
            bool focused = m_FilterRow.ContainsFocus;
            var editor = m_FilterEdit;
            m_FilterEdit = null;
            ApplyAutoFilter(editor);
            if (m_Editor == editor) { m_Editor = null; HiddenEditor?.Invoke(this, EventArgs.Empty); }
            if (m_Focused == m_AutoFilter && m_AutoFilter != null) FocusedNode = m_FocusedBeforeFilter != null && FindView(m_FocusedBeforeFilter) != null ? m_FocusedBeforeFilter : m_View.Nodes.Count > 0 ? m_View.Nodes[0].Tag as TreeListNode : null;
            if (focused) m_View.Focus();
            m_FilterRow.Visible = false;
            m_FilterRow.Controls.Remove(editor);
            BeginInvoke(new Action(editor.Dispose));
        }

        // Incremental search: the keys typed one after another find the first row whose cell starts with them.
        private string m_Search = "";
        private DateTime m_SearchTime;
        private void IncrementalSearch(KeyPressEventArgs e)
        {
            if (!OptionsBehavior.AllowIncrementalSearch || char.IsControl(e.KeyChar)) return;
            m_Search = (DateTime.Now - m_SearchTime).TotalSeconds < 1 ? m_Search + e.KeyChar : e.KeyChar.ToString();
            m_SearchTime = DateTime.Now;
            var column = EditColumn();
            var found = (OptionsBehavior.ExpandNodesOnIncrementalSearch ? GetAllNodes() : VisibleNodes().ToList()).FirstOrDefault(n => GetCellText(n, column, 0).StartsWith(m_Search, StringComparison.CurrentCultureIgnoreCase));
            if (found != null)
            {
                for (var p = found.ParentNode; p != null; p = p.ParentNode) p.Expanded = true;
                FocusedNode = found;
                MakeNodeVisible(found);
            }
            e.Handled = true;
        }

        // Preview rows: each row's preview text (GetPreviewText) is drawn below it while any row has one.
        private int m_RowHeight;
        private string GetRowPreviewText(TreeListNode node)
        {
            var e = new GetPreviewTextEventArgs(node) { PreviewText = "" };
            GetPreviewText?.Invoke(this, e);
            return e.PreviewText;
        }

        private void UpdatePreview()
        {
            if (m_RowHeight == 0) m_RowHeight = m_View.ItemHeight;
            bool preview = OptionsView.ShowPreview && GetAllNodes().Any(n => !string.IsNullOrEmpty(GetRowPreviewText(n)));
            m_View.DrawMode = preview ? TreeViewDrawMode.OwnerDrawText : TreeViewDrawMode.Normal;
            m_View.ItemHeight = preview ? 2 * m_RowHeight : m_RowHeight;
            m_View.Invalidate();
        }

        private void DrawRow(DrawTreeNodeEventArgs e)
        {
            if (!(e.Node.Tag is TreeListNode node) || e.Bounds.IsEmpty) { e.DrawDefault = true; return; }
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            var text = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, m_RowHeight);
            if (selected) e.Graphics.FillRectangle(SystemBrushes.Highlight, text);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, m_View.Font, text, selected ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
            TextRenderer.DrawText(e.Graphics, GetRowPreviewText(node), m_View.Font, new Rectangle(text.X, text.Bottom, m_View.ClientSize.Width - text.X, m_RowHeight), SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
        }

        // Refresh asks again for the preview texts (030 toggles the addresses and refreshes the tree).
        public override void Refresh() { UpdatePreview(); base.Refresh(); }

        internal bool RaiseBeforeCollapse(TreeListNode node)
        {
            var e = new BeforeCollapseEventArgs(node);
            BeforeCollapse?.Invoke(this, e);
            return e.CanCollapse;
        }
        public void CopyToClipboard() { if (m_Focused != null) Clipboard.SetText(GetText(m_Focused)); }
        /// <summary>The search box above the nodes; null until first shown.</summary>
        protected DevExpress.XtraEditors.FindControl FindPanel { get; private set; }
        public void ShowFindPanel()
        {
            if (FindPanel == null) { FindPanel = new DevExpress.XtraEditors.FindControl { Dock = DockStyle.Top, Height = 24 }; Controls.Add(FindPanel); }
            FindPanel.Visible = true;
        }
        public void Print() { }

        public List<TreeListNode> GetAllNodes() { var list = new List<TreeListNode>(); Collect(Nodes, list); return list; }
        public List<TreeListNode> GetAllCheckedNodes() => GetAllNodes().Where(n => n.Checked).ToList();
        private static void Collect(TreeListNodes nodes, List<TreeListNode> list) { foreach (var n in nodes) { list.Add(n); Collect(n.Nodes, list); } }
        public TreeListNode FindNodeByID(int id) => GetAllNodes().FirstOrDefault(n => n.Id == id);
        public TreeListNode FindNodeByKeyID(object key) => GetAllNodes().FirstOrDefault(n => Equals(GetNodeValue(n, KeyFieldName), key));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => GetAllNodes().FirstOrDefault(n => Equals(GetNodeValue(n, fieldName), value));
        public TreeListNode GetNodeByVisibleIndex(int index) => VisibleNodes().ElementAtOrDefault(index);
        DevExpress.Accessibility.IAccessibleGridRow DevExpress.Accessibility.IAccessibleGrid.GetRow(int index) => new DevExpress.XtraTreeList.Accessibility.TreeListAccessibleDataRow(this, index);
        private IEnumerable<TreeListNode> VisibleNodes() { var list = new List<TreeListNode>(); Visible(Nodes, list); return list; }
        private static void Visible(TreeListNodes nodes, List<TreeListNode> list) { foreach (var n in nodes) { list.Add(n); if (n.Expanded) Visible(n.Nodes, list); } }
        public object GetDataRecordByNode(TreeListNode node) => node != null && m_Records.TryGetValue(node, out var r) ? r : null;
        public TreeListNode GetNodeByDataRecord(object record) => m_Records.FirstOrDefault(p => ReferenceEquals(p.Value, record)).Key;

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId), null);
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(m_NextId++, this, parentNode) { Tag = tag };
            if (nodeData is object[] values) for (int i = 0; i < values.Length && i < Columns.Count; i++) node.Values[Columns[i].FieldName] = values[i];
            else if (nodeData != null) m_Records[node] = nodeData;
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.Add));
            if (m_UpdateCount == 0) Rebuild();
            return node;
        }

        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            node.Owner.RemoveNode(node);
            m_Records.Remove(node);
            Selection.Remove(node);
            if (m_Focused == node || m_Focused != null && m_Focused.HasAsParent(node)) FocusedNode = null;
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, NodeChangeTypeEnum.Remove));
            if (m_UpdateCount == 0) Rebuild();
        }

        public void SetNodeCheckState(TreeListNode node, CheckState state) => SetNodeCheckState(node, state, false);
        // Set from code, as the real control: no BeforeCheckNode/AfterCheckNode, which tell of a user's check.
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
        {
            node.CheckState = state;
            if (recursive || OptionsBehavior.AllowRecursiveNodeChecking) foreach (var child in node.Nodes) child.CheckState = state;
        }

        private void CheckByUser(TreeListNode node, CheckState state)
        {
            var e = new CheckNodeEventArgs(node, node.CheckState, state);
            BeforeCheckNode?.Invoke(this, e);
            if (!e.CanCheck) { RefreshNode(node); return; }
            SetNodeCheckState(node, e.State, true);
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }

        public object GetNodeValue(TreeListNode node, object column)
        {
            var col = column as TreeListColumn ?? (column is int i && i < Columns.Count ? Columns[i] : Columns[Convert.ToString(column)]);
            var field = col?.FieldName ?? Convert.ToString(column);
            if (m_DataSource is IVirtualTreeListData && m_Records.TryGetValue(node, out var vrec) && col != null)
            {
                var info = new VirtualTreeGetCellValueInfo(vrec, col);
                ((IVirtualTreeListData)vrec).VirtualTreeGetCellValue(info);
                return info.CellData;
            }
            if (m_Records.TryGetValue(node, out var record) && record != null)
            {
                if (record is IVirtualTreeListData v && col != null) { var info = new VirtualTreeGetCellValueInfo(record, col); v.VirtualTreeGetCellValue(info); return info.CellData; }
                var prop = TypeDescriptor.GetProperties(record)[field];
                if (prop != null) return prop.GetValue(record);
            }
            return node.Values.TryGetValue(field, out var value) ? value : null;
        }

        public void SetNodeValue(TreeListNode node, object column, object value)
        {
            var col = column as TreeListColumn ?? Columns[Convert.ToString(column)];
            var field = col?.FieldName ?? Convert.ToString(column);
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(col, node, value));
            if (m_Records.TryGetValue(node, out var record) && record is IVirtualTreeListData v && col != null)
                v.VirtualTreeSetCellValue(new VirtualTreeSetCellValueInfo(record, col, GetNodeValue(node, col), value));
            else if (record != null && TypeDescriptor.GetProperties(record)[field] is PropertyDescriptor prop && !prop.IsReadOnly) prop.SetValue(record, value);
            else node.Values[field] = value;
            RefreshNode(node);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(col, node, value));
        }

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var view = m_View.GetNodeAt(pt);
            return new TreeListHitInfo { Node = view?.Tag as TreeListNode, MousePoint = pt, HitInfoType = view == null ? HitInfoType.Empty : HitInfoType.Cell, Column = Columns.FirstOrDefault(c => c.Visible) };
        }

        public void RefreshDataSource()
        {
            if (m_DataSource == null) { Rebuild(); return; }
            var focusedRecord = GetDataRecordByNode(m_Focused);
            // The nodes of records that were open stay open after the reload.
            var expanded = GetAllNodes().Where(n => n.Expanded).Select(GetDataRecordByNode).Where(r => r != null).ToList();
            var selected = Selection.Select(GetDataRecordByNode).ToList();
            foreach (var n in Nodes.ToList()) Nodes.RemoveNode(n);
            m_Records.Clear();
            if (m_DataSource is IVirtualTreeListData virtualRoot) LoadVirtual(virtualRoot, null);
            // a bound node's id is its record's index in the list
            else { m_NextId = 0; LoadList(); }
            // The focused and selected records stay so, with no focus event (the real control keeps their nodes); a focused record that is gone loses the focus.
            var refocused = focusedRecord == null ? null : GetNodeByDataRecord(focusedRecord);
            if (refocused != null) m_Focused = refocused;
            Selection.Clear();
            Selection.AddRange(GetAllNodes().Where(n => selected.Contains(GetDataRecordByNode(n))));
            Rebuild();
            foreach (var n in GetAllNodes().Where(n => expanded.Contains(GetDataRecordByNode(n)))) n.Expanded = true;
            if (focusedRecord != null && refocused == null) FocusedNode = null;
        }

        // A bound record that tells of a changed property (a renamed item) shows its new values.
        private void OnRecordPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var node = GetNodeByDataRecord(sender);
            if (node == null) return;
            if (InvokeRequired) BeginInvoke(new Action(() => RefreshNode(node))); else RefreshNode(node);
        }

        private void LoadVirtual(object record, TreeListNode parent)
        {
            var info = new VirtualTreeGetChildNodesInfo(record);
            (record as IVirtualTreeListData)?.VirtualTreeGetChildNodes(info);
            if (info.Children == null) return;
            foreach (var child in info.Children)
            {
                var node = new TreeListNode(m_NextId++, this, parent);
                m_Records[node] = child;
                (parent?.Nodes ?? Nodes).AddNode(node);
                LoadVirtual(child, node);
            }
        }

        private void LoadList()
        {
            var list = m_DataSource as IList ?? (m_DataSource as IListSource)?.GetList();
            if (list == null) return;
            var byKey = new Dictionary<object, TreeListNode>();
            var pending = new List<KeyValuePair<TreeListNode, object>>();
            foreach (var record in list)
            {
                var props = TypeDescriptor.GetProperties(record);
                var key = props[KeyFieldName]?.GetValue(record);
                var parentKey = props[ParentFieldName]?.GetValue(record);
                var node = new TreeListNode(m_NextId++, this, null);
                m_Records[node] = record;
                if (record is INotifyPropertyChanged changing) { changing.PropertyChanged -= OnRecordPropertyChanged; changing.PropertyChanged += OnRecordPropertyChanged; }
                if (key != null && !byKey.ContainsKey(key)) byKey[key] = node;
                pending.Add(new KeyValuePair<TreeListNode, object>(node, parentKey));
            }
            foreach (var p in pending)
            {
                if (p.Value != null && byKey.TryGetValue(p.Value, out var parent) && parent != p.Key) { p.Key.ParentNode = parent; parent.Nodes.AddNode(p.Key); }
                else Nodes.AddNode(p.Key);
            }
        }

        internal void OnNodeExpandedChanged(TreeListNode node)
        {
            var view = FindView(node);
            // Redrawn whole once after: Mono's TreeView scrolls the rows below an expanded node by an X round trip that never returns when another thread reads the display's events.
            m_View.BeginUpdate();
            if (view != null) { if (node.Expanded && !view.IsExpanded) view.Expand(); else if (!node.Expanded && view.IsExpanded) view.Collapse(); }
            m_View.EndUpdate();
            if (node.Expanded) RaiseAfterExpand(node); else RaiseAfterCollapse(node);
        }

        protected virtual void RaiseAfterExpand(TreeListNode node) => AfterExpand?.Invoke(this, new NodeEventArgs(node));
        protected virtual void RaiseAfterCollapse(TreeListNode node) => AfterCollapse?.Invoke(this, new NodeEventArgs(node));

        // Each visible column's cell in their order, tab-separated (the first column's when none is visible).
        private string GetText(TreeListNode node)
        {
            return string.Join("\t", Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).DefaultIfEmpty(Columns.FirstOrDefault()).Select((column, i) => GetCellText(node, column, i)));
        }

        // A cell's text as its editor (the column's or CustomNodeCellEdit's) shows its value (a look-up its display member).
        private string GetCellText(TreeListNode node, TreeListColumn column, int index)
        {
            var value = column != null ? GetNodeValue(node, column) : GetDataRecordByNode(node);
            var edit = column == null ? null : GetCellEdit(node, column, false);
            return edit != null ? edit.GetDisplayText(value) : Convert.ToString(value ?? (index == 0 ? node.Tag : null));
        }

        private void UpdateView(TreeNode view, TreeListNode node)
        {
            view.Text = GetText(node);
            view.Checked = node.Checked;
            var e = new GetSelectImageEventArgs(node, node == m_Focused) { NodeImageIndex = node.SelectImageIndex >= 0 ? node.SelectImageIndex : node.ImageIndex };
            GetSelectImage?.Invoke(this, e);
            if (e.NodeImageIndex >= 0) { view.ImageIndex = e.NodeImageIndex; view.SelectedImageIndex = e.NodeImageIndex; }
        }

        private TreeNode FindView(TreeListNode node)
        {
            if (node == null) return null;
            var owner = node.ParentNode == null ? m_View.Nodes : FindView(node.ParentNode)?.Nodes;
            return owner?.Cast<TreeNode>().FirstOrDefault(t => t.Tag == node);
        }

        private void Rebuild()
        {
            if (m_UpdateCount > 0) return;
            m_View.CheckBoxes = OptionsView.ShowCheckBoxes;
            m_View.ShowLines = OptionsView.ShowHorzLines;
            m_View.ShowRootLines = OptionsView.ShowRoot;
            m_View.ShowPlusMinus = OptionsView.ShowButtons;
            m_View.ImageList = SelectImageList as ImageList ?? (SelectImageList is DevExpress.Utils.ImageCollection ic ? (ImageList)ic : null);
            m_View.BeginUpdate();
            // Mono's TreeView collapses the selected node and each one selected after it as the rows are cleared: the nodes stay expanded
            m_Clearing = true;
            m_View.Nodes.Clear();
            m_Clearing = false;
            Fill(Nodes, m_View.Nodes);
            m_View.EndUpdate();
            var focused = FindView(m_Focused);
            if (focused != null) m_View.SelectedNode = focused;
            if (OptionsView.ShowPreview) UpdatePreview();
            LayoutUpdated?.Invoke(this, EventArgs.Empty);
        }

        private void Fill(TreeListNodes nodes, TreeNodeCollection target)
        {
            foreach (var node in nodes)
            {
                if (!string.IsNullOrEmpty(ActiveFilterString)) FilterNode?.Invoke(this, new FilterNodeEventArgs(node));
                if (!node.Visible) continue;
                var view = new TreeNode { Tag = node };
                UpdateView(view, node);
                target.Add(view);
                Fill(node.Nodes, view.Nodes);
                if (node.Expanded) view.Expand();
            }
        }
    }

    /// <summary>Draws tree list cells the plain way when a custom-draw handler asks for the default.</summary>
    public class TreeListPainter
    {
        public TreeListPaintHelper DefaultPaintHelper { get; } = new TreeListPaintHelper();
    }

    public class TreeListPaintHelper
    {
        public void DrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            var bounds = e.EditViewInfo.Bounds.IsEmpty ? e.Bounds : e.EditViewInfo.Bounds;
            TextRenderer.DrawText(e.Graphics, e.CellText ?? Convert.ToString(e.CellValue), e.Appearance.Font ?? Control.DefaultFont, bounds, e.Appearance.ForeColor.IsEmpty ? SystemColors.ControlText : e.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            e.Handled = true;
        }
    }
}
