// Stands in for DevExpress.XtraTreeList.ViewInfo (row and cell layout the tree list exposes) of the DevExpress WinForms suite.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class ObjectBoundsInfo { public Rectangle Bounds { get; set; } }

    public class ResourceCache
    {
        public int LevelWidth { get; set; } = 18;
        public Size CheckBoxSize { get; set; } = new Size(16, 16);
        public Size SelectImageSize { get; set; } = new Size(16, 16);
    }

    public class CellInfo
    {
        public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; set; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo EditorViewInfo { get; set; } = new DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo();
    }

    public class RowInfo
    {
        public List<CellInfo> Cells { get; } = new List<CellInfo> { new CellInfo() };
        public ObjectBoundsInfo IndentInfo { get; } = new ObjectBoundsInfo();
        public ObjectBoundsInfo IndicatorInfo { get; } = new ObjectBoundsInfo();
        public Rectangle SelectImageBounds { get; set; }
        public Rectangle CheckBounds { get; set; }
        public TreeListNode Node { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle DataBounds { get; set; }
        public int Level { get; set; }
        public int VisibleIndex { get; set; }
    }

    public class RowsInfoCollection : List<RowInfo>
    {
        public RowInfo this[TreeListNode node] => Find(r => r.Node == node);
        public List<RowInfo> Rows => this;
    }

    public class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; }
        private readonly RowsInfoCollection m_RowsInfo = new RowsInfoCollection();
        public RowsInfoCollection RowsInfo { get { TreeList.CalcRowsInfo(m_RowsInfo); return m_RowsInfo; } }
        public RowInfo AutoFilterRowInfo { get; set; }
        public ResourceCache RC { get; } = new ResourceCache();
        protected bool IsFixedIndent => false;
        protected int GetViewLevel(int level) => level;
        protected virtual void CalcSelectImage(RowInfo ri) { }
        protected virtual void CalcRowIndentItems(RowInfo ri) { }
        protected virtual Point GetDataBoundsLocation(TreeListNode node, int top) => new Point(0, top);
        protected virtual void CalcRowIndentInfo(RowInfo ri) { }
    }
}
