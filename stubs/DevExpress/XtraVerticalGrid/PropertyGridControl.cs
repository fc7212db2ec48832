// Stands in for DevExpress.XtraVerticalGrid (PropertyGridControl, rows, events) of the DevExpress WinForms suite: the
// selected object's properties become category rows with editor rows, drawn one below the other and scrolled; a
// row's value is edited in place with the editor CustomRecordCellEdit gives it, validated by ValidatingEditor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        internal RowProperties(BaseRow row) { Row = row; }
        public BaseRow Row { get; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        public RepositoryItem RowEdit { get; set; }
        public object Value { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public string ToolTip { get; set; }
    }

    public class VGridRows : List<BaseRow> { public BaseRow this[string name] => this.FirstOrDefault(r => r.Name == name); }

    public class BaseRow
    {
        public BaseRow() { Properties = new RowProperties(this); }
        public string Name { get; set; }
        public RowProperties Properties { get; }
        public VGridRows ChildRows { get; } = new VGridRows();
        public BaseRow ParentRow { get; internal set; }
        public PropertyGridControl Grid { get; internal set; }
        public int Index { get; internal set; }
        public bool Visible { get; set; } = true;
        public bool Expanded { get; set; } = true;
        public int Height { get; set; } = -1;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object Tag { get; set; }
    }

    public class CategoryRow : BaseRow { public CategoryRow(string caption) { Properties.Caption = caption; } }
    public class EditorRow : BaseRow { }
    public class PGridEditorRow : EditorRow { }

    public abstract class RowOperation
    {
        public abstract void Execute(BaseRow row);
        public virtual bool NeedsVisitChildren(BaseRow row) => true;
        public virtual bool CanContinueIteration(BaseRow row) => true;
    }

    public class DefaultEditor
    {
        public DefaultEditor(Type editingType, RepositoryItem edit) { EditingType = editingType; Edit = edit; }
        public Type EditingType { get; set; }
        public RepositoryItem Edit { get; set; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class RowEventArgs : EventArgs { public RowEventArgs(BaseRow row) { Row = row; } public BaseRow Row { get; } }
    public class CellValueChangedEventArgs : RowEventArgs { public CellValueChangedEventArgs(BaseRow row, int recordIndex, object value) : base(row) { RecordIndex = recordIndex; Value = value; } public int RecordIndex { get; } public object Value { get; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class GetCustomRowCellEditEventArgs : RowEventArgs { public GetCustomRowCellEditEventArgs(BaseRow row, int recordIndex, RepositoryItem item) : base(row) { RecordIndex = recordIndex; RepositoryItem = item; } public int RecordIndex { get; } public RepositoryItem RepositoryItem { get; set; } }
    public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);
    public class CustomDrawRowValueCellEventArgs : RowEventArgs
    {
        public CustomDrawRowValueCellEventArgs(BaseRow row, Graphics g, Rectangle bounds, object value) : base(row) { Graphics = g; Bounds = bounds; CellValue = value; Cache = new DevExpress.Utils.Drawing.GraphicsCache(g); }
        public Graphics Graphics { get; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public object CellValue { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Handled { get; set; }
        public int RecordIndex => 0;
    }
    public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);
}

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized }

    public class PGridOptionsBehavior { public bool Editable { get; set; } = true; public PropertySort PropertySort { get; set; } = PropertySort.Categorized; public bool ResizeRowHeaders { get; set; } = true; }
    public class VGridAppearanceCollection { public AppearanceObject DisabledRow { get; } = new AppearanceObject(); public AppearanceObject Category { get; } = new AppearanceObject(); }

    public class RowsIterator
    {
        private readonly PropertyGridControl m_Grid;
        internal RowsIterator(PropertyGridControl grid) { m_Grid = grid; }
        public void DoOperation(RowOperation operation) => Walk(operation, m_Grid.Rows);
        private static bool Walk(RowOperation operation, VGridRows rows)
        {
            foreach (var row in rows.ToList())
            {
                if (!operation.CanContinueIteration(row)) return false;
                operation.Execute(row);
                if (operation.NeedsVisitChildren(row) && !Walk(operation, row.ChildRows)) return false;
            }
            return true;
        }
    }

    public class VGridViewInfo { public int GetVisibleRowHeight(BaseRow row) => row.Height > 0 ? row.Height : 18; }

    public class PropertyGridControl : Control, ISupportInitialize
    {
        // DevExpress's text for a value its editor refuses
        private const string InvalidValueText = "Invalid value";
        private readonly RowsView m_View;
        private readonly ToolTip m_ErrorTip = new ToolTip();
        private readonly Dictionary<RowProperties, string> m_Errors = new Dictionary<RowProperties, string>();
        private object m_Selected;
        private BaseRow m_FocusedRow;
        private BaseEdit m_Editor;
        private BaseRow m_EditedRow;

        public PropertyGridControl()
        {
            RowsIterator = new RowsIterator(this);
            m_View = new RowsView(this) { Dock = DockStyle.Fill };
            Controls.Add(m_View);
        }

        public event GetCustomRowCellEditEventHandler CustomRecordCellEdit;
        public event CustomDrawRowValueCellEventHandler CustomDrawRowValueCell;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event EventHandler FocusedRowChanged;

        public VGridRows Rows { get; } = new VGridRows();
        public RowsIterator RowsIterator { get; }
        public PGridOptionsBehavior OptionsBehavior { get; } = new PGridOptionsBehavior();
        public VGridAppearanceCollection Appearance { get; } = new VGridAppearanceCollection();
        public List<DefaultEditor> DefaultEditors { get; } = new DefaultEditorList();
        public VGridViewInfo ViewInfo { get; } = new VGridViewInfo();
        /// <summary>The in-place editor of the focused row while it is open, else null.</summary>
        public BaseEdit ActiveEditor => m_Editor;

        public BaseRow FocusedRow
        {
            get => m_FocusedRow;
            set
            {
                if (m_FocusedRow == value) return;
                // moving the focus posts the open editor; a refused value keeps the focus on its row
                if (!CloseEditor()) return;
                m_FocusedRow = value;
                m_View.ScrollTo(value);
                m_View.Invalidate();
                FocusedRowChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object SelectedObject
        {
            get => m_Selected;
            set
            {
                HideEditor();
                m_Selected = value;
                m_FocusedRow = null;
                BuildRows();
                m_View.UpdateRows();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
        public void ExpandAllRows() { foreach (var r in Rows) r.Expanded = true; m_View.UpdateRows(); }
        public override void Refresh() { if (!OptionsBehavior.Editable) HideEditor(); m_View.UpdateRows(); base.Refresh(); }
        public void FocusFirst() { FocusedRow = m_View.VisibleRows.FirstOrDefault(); }
        /// <summary>Validates the open editor's value and gives it to its row; false when the value is refused (the editor stays open).</summary>
        public bool PostEditor()
        {
            if (m_Editor == null) return true;
            var editor = m_Editor;
            var row = m_EditedRow;
            // a text the editor's mask refuses fails as a refused value does
            var valid = editor.DoValidate();
            if (valid && Equals(editor.EditValue, GetCellValue(row, 0))) return true;
            var e = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(editor.EditValue) { Valid = valid };
            var cancel = new CancelEventArgs();
            if (valid) ValidatingEditor?.Invoke(this, e);
            if (valid) (editor.Properties as RepositoryItemTextEdit)?.RaiseValidating(editor, cancel);
            if (!e.Valid || cancel.Cancel)
            {
                var text = !string.IsNullOrEmpty(e.ErrorText) ? e.ErrorText : !string.IsNullOrEmpty(editor.ErrorText) ? editor.ErrorText : InvalidValueText;
                SetRowError(row.Properties, text);
                m_ErrorTip.Show(text, editor, 0, editor.Height, 5000);
                editor.Focus();
                return false;
            }
            SetRowError(row.Properties, null);
            m_ErrorTip.Hide(editor);
            SetCellValue(row, e.Value);
            return true;
        }
        /// <summary>Posts the open editor and closes it; false when its value is refused.</summary>
        public bool CloseEditor()
        {
            if (!PostEditor()) return false;
            HideEditor();
            return true;
        }
        public void HideEditor()
        {
            var editor = m_Editor;
            if (editor == null) return;
            m_Editor = null;
            m_EditedRow = null;
            m_ErrorTip.Hide(editor);
            editor.Visible = false;
            // the editor may be in its own event (a list's choice): it goes once that has returned
            if (m_View.IsHandleCreated) m_View.BeginInvoke((Action)(() => { m_View.Controls.Remove(editor); editor.Dispose(); }));
            else { m_View.Controls.Remove(editor); editor.Dispose(); }
            m_View.Invalidate();
        }
        /// <summary>Opens the focused row's editor: the one CustomRecordCellEdit gives, else the row's or the default one for its type.</summary>
        public void ShowEditor()
        {
            var row = m_FocusedRow;
            if (m_Editor != null || !CanEdit(row)) return;
            var item = GetRowEdit(row) ?? new RepositoryItemTextEdit();
            var editor = CreateEditor(item);
            editor.UseProperties(item);
            editor.EditValue = GetCellValue(row, 0);
            editor.IsModified = false;
            m_Editor = editor;
            m_EditedRow = row;
            // a value the editor takes (a list's choice) is told as it changes, with the editor active
            editor.EditValueChanged += (s, e) => { if (m_Editor == editor) CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(row, 0, editor.EditValue)); };
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { e.Handled = true; if (CloseEditor()) m_View.Focus(); }
                else if (e.KeyCode == Keys.Escape) { e.Handled = true; HideEditor(); m_View.Focus(); }
            };
            editor.Bounds = m_View.ValueBounds(row);
            m_View.Controls.Add(editor);
            editor.Focus();
        }
        public void SetRowError(RowProperties props, string errorText) => SetRowError(props, errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default);
        public void SetRowError(RowProperties props, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType type) { if (string.IsNullOrEmpty(errorText)) m_Errors.Remove(props); else m_Errors[props] = errorText; m_View.Invalidate(); }
        public string GetRowError(RowProperties props) => props != null && m_Errors.TryGetValue(props, out var text) ? text : null;
        public void ClearRowErrors() { m_Errors.Clear(); m_View.Invalidate(); }
        public BaseRow GetRowByFieldName(string fieldName) => All(Rows).FirstOrDefault(r => r.Properties.FieldName == fieldName);
        public string GetCellDisplayText(BaseRow row, int recordIndex) => GetDisplayText(row, recordIndex, GetCellValue(row, recordIndex));
        private string GetDisplayText(BaseRow row, int recordIndex, object value) => GetRowEdit(row)?.GetDisplayText(value) ?? Convert.ToString(value);
        private RepositoryItem GetRowEdit(BaseRow row)
        {
            var type = Descriptor(row)?.PropertyType;
            var e = new GetCustomRowCellEditEventArgs(row, 0, row.Properties.RowEdit ?? DefaultEditors.FirstOrDefault(d => d.EditingType == type)?.Edit);
            CustomRecordCellEdit?.Invoke(this, e);
            return e.RepositoryItem;
        }
        public object GetCellValue(BaseRow row, int recordIndex) => Descriptor(row)?.GetValue(m_Selected);
        private PropertyDescriptor Descriptor(BaseRow row) => row?.Properties.FieldName == null || m_Selected == null ? null : TypeDescriptor.GetProperties(m_Selected)[row.Properties.FieldName];

        /// <summary>The row's property takes the value (in the property's type, as the grid converts it), then CellValueChanged.</summary>
        private void SetCellValue(BaseRow row, object value)
        {
            var descriptor = Descriptor(row);
            var type = descriptor.PropertyType;
            if (value is IConvertible && type != value.GetType() && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
                value = Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
            descriptor.SetValue(m_Selected, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(row, 0, value));
            m_View.Invalidate();
        }

        private bool CanEdit(BaseRow row) => OptionsBehavior.Editable && row is EditorRow && !row.Properties.ReadOnly && Descriptor(row)?.IsReadOnly == false;

        /// <summary>The editor of the repository item's kind (e.g. a RepositoryItemImageComboBox gives an ImageComboBoxEdit).</summary>
        private static BaseEdit CreateEditor(RepositoryItem item)
        {
            var name = "DevExpress.XtraEditors." + item.EditorTypeName;
            var type = typeof(BaseEdit).Assembly.GetType(name) ?? typeof(BaseEdit).Assembly.GetType(name + "Edit");
            return type != null && typeof(BaseEdit).IsAssignableFrom(type) ? (BaseEdit)Activator.CreateInstance(type) : new TextEdit();
        }

        private static IEnumerable<BaseRow> All(IEnumerable<BaseRow> rows) => rows.SelectMany(r => new[] { r }.Concat(All(r.ChildRows)));

        private void BuildRows()
        {
            Rows.Clear();
            if (m_Selected == null) return;
            var categories = new Dictionary<string, CategoryRow>();
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(m_Selected))
            {
                if (!p.IsBrowsable) continue;
                var category = p.Category ?? "Misc";
                if (!categories.TryGetValue(category, out var cat))
                {
                    cat = new CategoryRow(category) { Name = "category" + category, Grid = this, Index = Rows.Count };
                    categories[category] = cat;
                    Rows.Add(cat);
                }
                // the row is named after its field, '/' (not allowed in a name) as '_'
                var row = new PGridEditorRow { Name = "row" + p.Name.Replace("/", "_"), Grid = this, ParentRow = cat, Index = cat.ChildRows.Count };
                row.Properties.FieldName = p.Name;
                row.Properties.Caption = p.DisplayName;
                row.Properties.ReadOnly = p.IsReadOnly;
                row.Properties.Value = p.GetValue(m_Selected);
                cat.ChildRows.Add(row);
            }
        }

        private class DefaultEditorList : List<DefaultEditor> { }

        /// <summary>
        /// The rows drawn one below the other (caption left, value right as the row's editor gives its text), scrolled
        /// whether or not the grid is editable; a click on an editable value opens its editor there.
        /// </summary>
        private class RowsView : Control
        {
            private readonly PropertyGridControl m_Owner;
            private readonly System.Windows.Forms.VScrollBar m_Bar = new System.Windows.Forms.VScrollBar { Dock = DockStyle.Right, SmallChange = 19, Enabled = false };
            public RowsView(PropertyGridControl owner)
            {
                m_Owner = owner;
                Controls.Add(m_Bar);
                m_Bar.ValueChanged += (s, e) => Scrolled();
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
                BackColor = SystemColors.Window;
            }

            public List<BaseRow> VisibleRows { get; private set; } = new List<BaseRow>();
            private int Pitch(BaseRow row) => m_Owner.ViewInfo.GetVisibleRowHeight(row) + 1;
            private int RowsWidth => ClientSize.Width - m_Bar.Width;
            private int CaptionWidth => RowsWidth * 2 / 5;
            private int Offset => m_Bar.Value;

            public void UpdateRows()
            {
                VisibleRows = All(m_Owner.Rows, true).ToList();
                UpdateBar();
                Invalidate();
            }
            private static IEnumerable<BaseRow> All(IEnumerable<BaseRow> rows, bool shown) => rows.Where(r => r.Visible).SelectMany(r => new[] { r }.Concat(r.Expanded ? All(r.ChildRows, shown) : Enumerable.Empty<BaseRow>()));

            // the bar scrolls by rows' heights up to the last row's end
            private void UpdateBar()
            {
                int height = VisibleRows.Sum(Pitch);
                m_Bar.Maximum = Math.Max(0, height - 1);
                m_Bar.LargeChange = Math.Max(1, ClientSize.Height);
                m_Bar.Enabled = height > ClientSize.Height;
                ScrollTo(m_Bar.Value);
            }
            private int MaxOffset => Math.Max(0, VisibleRows.Sum(Pitch) - ClientSize.Height);
            private void ScrollTo(int offset) { offset = Math.Max(0, Math.Min(MaxOffset, offset)); if (m_Bar.Value != offset) m_Bar.Value = offset; else Scrolled(); }
            private void Scrolled()
            {
                if (m_Owner.m_Editor != null && m_Owner.m_EditedRow != null) m_Owner.m_Editor.Bounds = ValueBounds(m_Owner.m_EditedRow);
                Invalidate();
            }
            private int Top(BaseRow row) => VisibleRows.TakeWhile(r => r != row).Sum(Pitch) - Offset;
            public Rectangle ValueBounds(BaseRow row) => new Rectangle(CaptionWidth + 1, Top(row), RowsWidth - CaptionWidth - 1, Pitch(row) - 1);
            public void ScrollTo(BaseRow row)
            {
                if (row == null || !VisibleRows.Contains(row)) return;
                int top = Top(row) + Offset;
                if (top < Offset) ScrollTo(top);
                else if (top + Pitch(row) > Offset + ClientSize.Height) ScrollTo(top + Pitch(row) - ClientSize.Height);
            }
            private BaseRow RowAt(int y)
            {
                int top = -Offset;
                foreach (var row in VisibleRows) { if (y >= top && y < top + Pitch(row)) return row; top += Pitch(row); }
                return null;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics;
                int top = -Offset;
                foreach (var row in VisibleRows)
                {
                    int height = Pitch(row) - 1;
                    if (top + height >= 0 && top <= ClientSize.Height) DrawRow(g, row, new Rectangle(0, top, RowsWidth, height));
                    top += height + 1;
                }
                base.OnPaint(e);
            }

            private void DrawRow(Graphics g, BaseRow row, Rectangle bounds)
            {
                var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
                if (row is CategoryRow)
                {
                    g.FillRectangle(SystemBrushes.Control, bounds);
                    var glyph = new Rectangle(bounds.X + 3, bounds.Y + (bounds.Height - 9) / 2, 9, 9);
                    g.DrawRectangle(SystemPens.ControlDarkDark, glyph);
                    g.DrawLine(SystemPens.ControlText, glyph.X + 2, glyph.Y + 4, glyph.Right - 2, glyph.Y + 4);
                    if (!row.Expanded) g.DrawLine(SystemPens.ControlText, glyph.X + 4, glyph.Y + 2, glyph.X + 4, glyph.Bottom - 2);
                    using (var bold = new Font(Font, FontStyle.Bold))
                        g.DrawString(row.Properties.Caption, bold, SystemBrushes.ControlText, new Rectangle(bounds.X + 16, bounds.Y, bounds.Width - 16, bounds.Height), format);
                    return;
                }
                var caption = new Rectangle(bounds.X, bounds.Y, CaptionWidth, bounds.Height);
                var value = new Rectangle(caption.Right + 1, bounds.Y, bounds.Width - caption.Width - 1, bounds.Height);
                bool focused = row == m_Owner.FocusedRow;
                bool readOnly = row.Properties.ReadOnly;
                g.FillRectangle(focused ? SystemBrushes.Highlight : SystemBrushes.Control, new Rectangle(caption.X, caption.Y, 14, caption.Height));
                g.FillRectangle(focused ? SystemBrushes.Highlight : SystemBrushes.Window, new Rectangle(caption.X + 14, caption.Y, caption.Width - 14, caption.Height));
                var font = row.Appearance.Font ?? Font;
                g.DrawString(row.Properties.Caption, font, focused ? SystemBrushes.HighlightText : readOnly ? SystemBrushes.GrayText : SystemBrushes.ControlText, new Rectangle(caption.X + 16, caption.Y, caption.Width - 16, caption.Height), format);
                var cellValue = m_Owner.GetCellValue(row, 0);
                var args = new CustomDrawRowValueCellEventArgs(row, g, value, cellValue);
                m_Owner.CustomDrawRowValueCell?.Invoke(m_Owner, args);
                if (!args.Appearance.BackColor.IsEmpty) using (var back = new SolidBrush(args.Appearance.BackColor)) g.FillRectangle(back, value);
                if (!args.Handled)
                    g.DrawString(m_Owner.GetDisplayText(row, 0, cellValue), font, readOnly ? SystemBrushes.GrayText : SystemBrushes.WindowText, new Rectangle(value.X + 2, value.Y, value.Width - 20, value.Height), format);
                // a row with an error shows the error sign at its value's end (its text as the tooltip of a refused editor)
                if (m_Owner.GetRowError(row.Properties) != null)
                {
                    var sign = new Rectangle(value.Right - 16, value.Y + (value.Height - 13) / 2, 13, 13);
                    g.FillEllipse(Brushes.Red, sign);
                    g.DrawString("!", SystemFonts.DefaultFont, Brushes.White, sign, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                }
                g.DrawLine(SystemPens.ControlLight, bounds.X, bounds.Bottom, bounds.Right, bounds.Bottom);
                g.DrawLine(SystemPens.ControlLight, caption.Right, bounds.Y, caption.Right, bounds.Bottom);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Focus();
                var row = RowAt(e.Y);
                if (row == null || e.Button != MouseButtons.Left) return;
                if (row is CategoryRow) { if (m_Owner.CloseEditor()) { row.Expanded = !row.Expanded; UpdateRows(); } return; }
                m_Owner.FocusedRow = row;
                if (m_Owner.FocusedRow == row && e.X > CaptionWidth) m_Owner.ShowEditor();
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                ScrollTo(Offset - Math.Sign(e.Delta) * 3 * m_Bar.SmallChange);
            }

            protected override bool IsInputKey(Keys keyData) => keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                int index = VisibleRows.IndexOf(m_Owner.FocusedRow);
                if (e.KeyCode == Keys.Down && index + 1 < VisibleRows.Count) m_Owner.FocusedRow = VisibleRows[index + 1];
                else if (e.KeyCode == Keys.Up && index > 0) m_Owner.FocusedRow = VisibleRows[index - 1];
                else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2) m_Owner.ShowEditor();
            }

            protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateBar(); }
        }
    }
}
