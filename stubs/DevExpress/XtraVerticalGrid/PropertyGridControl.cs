// Stands in for DevExpress.XtraVerticalGrid (PropertyGridControl, rows, events) of the DevExpress WinForms suite: the
// selected object's properties become category rows with editor rows, shown in a plain PropertyGrid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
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
        private readonly PropertyGrid m_Grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        private readonly Dictionary<RowProperties, string> m_Errors = new Dictionary<RowProperties, string>();
        private object m_Selected;

        public PropertyGridControl()
        {
            RowsIterator = new RowsIterator(this);
            Controls.Add(m_Grid);
            m_Grid.PropertyValueChanged += (s, e) =>
            {
                var row = GetRowByFieldName(e.ChangedItem.PropertyDescriptor?.Name);
                CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(row, 0, e.ChangedItem.Value));
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(row, 0, e.ChangedItem.Value));
            };
            m_Grid.SelectedGridItemChanged += (s, e) => { FocusedRow = GetRowByFieldName(e.NewSelection?.PropertyDescriptor?.Name); FocusedRowChanged?.Invoke(this, EventArgs.Empty); };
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
        public BaseRow FocusedRow { get; set; }
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => null;

        public object SelectedObject
        {
            get => m_Selected;
            set
            {
                m_Selected = value;
                BuildRows();
                m_Grid.SelectedObject = value == null ? null : new DisplayTexts(this, value);
                m_Grid.Enabled = OptionsBehavior.Editable;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
        public void ExpandAllRows() { foreach (var r in Rows) r.Expanded = true; m_Grid.ExpandAllGridItems(); }
        public override void Refresh() { m_Grid.Refresh(); base.Refresh(); }
        public void FocusFirst() { FocusedRow = Rows.FirstOrDefault(); }
        public bool PostEditor() => true;
        public void SetRowError(RowProperties props, string errorText) => SetRowError(props, errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default);
        public void SetRowError(RowProperties props, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType type) { if (string.IsNullOrEmpty(errorText)) m_Errors.Remove(props); else m_Errors[props] = errorText; }
        public void ClearRowErrors() => m_Errors.Clear();
        public BaseRow GetRowByFieldName(string fieldName) => All(Rows).FirstOrDefault(r => r.Properties.FieldName == fieldName);
        public string GetCellDisplayText(BaseRow row, int recordIndex) => GetDisplayText(row, recordIndex, GetCellValue(row, recordIndex));
        private string GetDisplayText(BaseRow row, int recordIndex, object value)
        {
            var e = new GetCustomRowCellEditEventArgs(row, recordIndex, row.Properties.RowEdit);
            CustomRecordCellEdit?.Invoke(this, e);
            return e.RepositoryItem?.GetDisplayText(value) ?? Convert.ToString(value);
        }
        public object GetCellValue(BaseRow row, int recordIndex) => row?.Properties.FieldName == null || m_Selected == null ? null : TypeDescriptor.GetProperties(m_Selected)[row.Properties.FieldName]?.GetValue(m_Selected);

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
                var row = new PGridEditorRow { Name = "row" + p.Name, Grid = this, ParentRow = cat, Index = cat.ChildRows.Count };
                row.Properties.FieldName = p.Name;
                row.Properties.Caption = p.DisplayName;
                row.Properties.ReadOnly = p.IsReadOnly;
                row.Properties.Value = p.GetValue(m_Selected);
                cat.ChildRows.Add(row);
            }
        }

        private class DefaultEditorList : List<DefaultEditor> { }

        /// <summary>The selected object's properties as the plain grid shows them: each value drawn as the row's editor gives its text.</summary>
        private class DisplayTexts : CustomTypeDescriptor
        {
            private readonly PropertyGridControl m_Owner;
            private readonly object m_Selected;
            public DisplayTexts(PropertyGridControl owner, object selected) : base(TypeDescriptor.GetProvider(selected).GetTypeDescriptor(selected)) { m_Owner = owner; m_Selected = selected; }
            public override PropertyDescriptorCollection GetProperties() => GetProperties(null);
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => new PropertyDescriptorCollection(TypeDescriptor.GetProperties(m_Selected, attributes).Cast<PropertyDescriptor>().Select(p => new DisplayText(m_Owner, m_Selected, p)).ToArray());
            public override object GetPropertyOwner(PropertyDescriptor pd) => this;
        }

        private class DisplayText : PropertyDescriptor
        {
            private readonly object m_Selected;
            private readonly PropertyDescriptor m_Inner;
            public DisplayText(PropertyGridControl owner, object selected, PropertyDescriptor inner) : base(inner) { m_Selected = selected; m_Inner = inner; Converter = new DisplayTextConverter(owner, inner.Name, inner.Converter); }
            public override TypeConverter Converter { get; }
            public override Type ComponentType => m_Inner.ComponentType;
            public override bool IsReadOnly => m_Inner.IsReadOnly;
            public override Type PropertyType => m_Inner.PropertyType;
            public override bool CanResetValue(object component) => m_Inner.CanResetValue(m_Selected);
            public override object GetValue(object component) => m_Inner.GetValue(m_Selected);
            public override void ResetValue(object component) => m_Inner.ResetValue(m_Selected);
            public override void SetValue(object component, object value) => m_Inner.SetValue(m_Selected, value);
            public override bool ShouldSerializeValue(object component) => m_Inner.ShouldSerializeValue(m_Selected);
        }

        private class DisplayTextConverter : TypeConverter
        {
            private readonly PropertyGridControl m_Owner;
            private readonly string m_FieldName;
            private readonly TypeConverter m_Inner;
            public DisplayTextConverter(PropertyGridControl owner, string fieldName, TypeConverter inner) { m_Owner = owner; m_FieldName = fieldName; m_Inner = inner; }
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) => destinationType == typeof(string) ? m_Owner.GetDisplayText(m_Owner.GetRowByFieldName(m_FieldName), 0, value) : m_Inner.ConvertTo(context, culture, value, destinationType);
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => m_Inner.CanConvertFrom(context, sourceType);
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) => m_Inner.ConvertFrom(context, culture, value);
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => m_Inner.GetStandardValuesSupported(context);
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) => m_Inner.GetStandardValues(context);
        }
    }
}
