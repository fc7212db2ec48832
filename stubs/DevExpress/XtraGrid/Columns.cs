// Stands in for DevExpress.XtraGrid columns, enums and event arguments (DevExpress WinForms suite).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum FormatConditionEnum { None, Equal }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn { public bool AllowEdit { get; set; } = true; public bool AllowFocus { get; set; } = true; public DefaultBoolean AllowGroup { get; set; } public bool AllowShowHide { get; set; } = true; public bool ReadOnly { get; set; } public bool ShowInCustomizationForm { get; set; } = true; }
    public class OptionsColumnFilter { public bool AllowAutoFilter { get; set; } = true; public bool AllowFilter { get; set; } = true; }
    public class ColumnFilterInfo { public ColumnFilterInfo() { } public ColumnFilterInfo(string filterString) { FilterString = filterString; } public string FilterString { get; set; } = ""; }

    public class GridColumn : Component
    {
        private bool m_Visible;
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get; set; }
        public int Width { get; set; } = 75;
        public int VisibleIndex { get; set; } = -1;
        public bool Visible { get => m_Visible; set { m_View?.Changed(); m_Visible = value; } }
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        private ColumnFilterInfo m_FilterInfo = new ColumnFilterInfo();
        // a changed filter narrows the view's rows to those it holds true for, and the view tells of it
        public ColumnFilterInfo FilterInfo { get => m_FilterInfo; set { var old = m_FilterInfo.FilterString; m_FilterInfo = value ?? new ColumnFilterInfo(); if (old != m_FilterInfo.FilterString) m_View?.FilterChanged(); } }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public string FieldNameSortGroup { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public int GroupIndex { get; set; } = -1;
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public int AbsoluteIndex { get; internal set; }
        private ColumnView m_View;
        public ColumnView View { get => m_View; internal set => m_View = value; }
        public void ClearFilter() => FilterInfo = new ColumnFilterInfo();
        public string GetTextCaption() => Caption ?? FieldName;
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        private readonly ColumnView m_View;
        internal GridColumnCollection(ColumnView view) { m_View = view; }
        public new void Add(GridColumn column) { column.View = m_View; column.AbsoluteIndex = Count; base.Add(column); m_View.Changed(); }
        public new void AddRange(IEnumerable<GridColumn> columns) { foreach (var c in columns) Add(c); }
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName, Visible = true, VisibleIndex = Count }; Add(c); return c; }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName || c.Name == fieldName);
    }

    public class LayoutViewColumn : GridColumn
    {
        public DevExpress.XtraGrid.Views.Layout.LayoutViewField LayoutViewField { get; set; }
    }
}
