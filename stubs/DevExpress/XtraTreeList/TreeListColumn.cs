// Stands in for DevExpress.XtraTreeList.Columns (TreeListColumn and its collection) of the DevExpress WinForms suite.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumnFilter { public bool AllowFilter { get; set; } = true; }
    public class TreeListOptionsColumn { public bool AllowEdit { get; set; } = true; public bool AllowFocus { get; set; } = true; public bool AllowMove { get; set; } = true; public bool AllowMoveToCustomizationForm { get; set; } = true; public bool AllowSize { get; set; } = true; public bool AllowSort { get; set; } = true; public bool ReadOnly { get; set; } public bool ShowInCustomizationForm { get; set; } = true; }

    public class TreeListColumn : Component
    {
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public int AbsoluteIndex { get; internal set; }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public SortOrder SortOrder { get; set; }
        public TreeList TreeList { get; internal set; }
        public object Tag { get; set; }
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
        private readonly TreeList m_TreeList;
        internal TreeListColumnCollection(TreeList treeList) { m_TreeList = treeList; }
        public new void Add(TreeListColumn column) { column.TreeList = m_TreeList; column.AbsoluteIndex = Count; base.Add(column); }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public new void AddRange(IEnumerable<TreeListColumn> columns) { foreach (var c in columns) Add(c); }
        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName || c.Name == fieldName);
    }
}
