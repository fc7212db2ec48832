// Stands in for the DevExpress.XtraTreeList event arguments, delegates, options and enums (DevExpress WinForms suite).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }
    public enum FilterMode { Default, Standard, Smart, Extended }
    public enum FindMode { Default, Always }
    public enum ShowButtonModeEnum { Default, ShowAlways }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum TreeListState { Regular, Editing }

    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class FilterNodeEventArgs : NodeEventArgs { public FilterNodeEventArgs(TreeListNode node) : base(node) { } public bool Handled { get; set; } }
    public delegate void FilterNodeEventHandler(object sender, FilterNodeEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs { public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; } }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class BeforeCollapseEventArgs : NodeEventArgs { public BeforeCollapseEventArgs(TreeListNode node) : base(node) { } public bool CanCollapse { get; set; } = true; }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public class BeforeDragNodeEventArgs : NodeEventArgs { public BeforeDragNodeEventArgs(TreeListNode node) : base(node) { } public bool CanDrag { get; set; } = true; }
    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs { public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; } public TreeListColumn Column { get; } public object Value { get; set; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CheckNodeEventArgs : NodeEventArgs { public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node) { PrevState = prevState; State = state; } public CheckState PrevState { get; } public CheckState State { get; set; } public bool CanCheck { get; set; } = true; }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public class GetCustomNodeCellEditEventArgs : NodeEventArgs { public GetCustomNodeCellEditEventArgs(TreeListColumn column, TreeListNode node) : base(node) { Column = column; } public TreeListColumn Column { get; } public RepositoryItem RepositoryItem { get; set; } }
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs { public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; } public TreeListColumn Column { get; } public AppearanceObject Appearance { get; } }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public class GetSelectImageEventArgs : NodeEventArgs { public GetSelectImageEventArgs(TreeListNode node, bool focused) : base(node) { FocusedNode = focused; } public int NodeImageIndex { get; set; } = -1; public bool FocusedNode { get; } }
    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
    public class GetPreviewTextEventArgs : NodeEventArgs { public GetPreviewTextEventArgs(TreeListNode node) : base(node) { } public string PreviewText { get; set; } }
    public delegate void GetPreviewTextEventHandler(object sender, GetPreviewTextEventArgs e);
    public class NodeChangedEventArgs : NodeEventArgs { public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node) { ChangeType = changeType; } public NodeChangeTypeEnum ChangeType { get; } }
    public enum NodeChangeTypeEnum { Add, Remove, Expanded, Collapsed, CheckedState, Tag, ImageIndex }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public class CompareNodeValuesEventArgs : EventArgs { public TreeListNode Node1 { get; } public TreeListNode Node2 { get; } public TreeListColumn Column { get; } public int Result { get; set; } }
    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);
    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs { public CalcNodeDragImageIndexEventArgs(TreeListNode node, Point pt, DragEventArgs dragArgs) : base(node) { PtClient = pt; DragArgs = dragArgs; } public int ImageIndex { get; set; } = -1; public Point PtClient { get; } public DragEventArgs DragArgs { get; } }
    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);

    public class CustomDrawEventArgs : NodeEventArgs
    {
        public CustomDrawEventArgs(TreeListNode node, Graphics graphics, Rectangle bounds) : base(node) { Graphics = graphics; Bounds = bounds; Cache = new DevExpress.Utils.Drawing.GraphicsCache(graphics); }
        public Graphics Graphics { get; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Handled { get; set; }
    }
    public class CustomDrawNodeImagesEventArgs : CustomDrawEventArgs { public CustomDrawNodeImagesEventArgs(TreeListNode node, Graphics g, Rectangle bounds) : base(node, g, bounds) { } public Point SelectImageLocation => Bounds.Location; public int SelectImageIndex { get; set; } = -1; public Rectangle SelectRect => Bounds; }
    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);
    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs { public CustomDrawNodeCheckBoxEventArgs(TreeListNode node, Graphics g, Rectangle bounds) : base(node, g, bounds) { } public DevExpress.Utils.Drawing.ObjectInfoArgs ObjectArgs { get; } = new DevExpress.Utils.Drawing.ObjectInfoArgs(); }
    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);
    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs { public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, Graphics g, Rectangle bounds) : base(node, g, bounds) { Column = column; } public TreeListColumn Column { get; } public string CellText { get; set; } public object CellValue => Node?.GetValue(Column); public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo EditViewInfo { get; } = new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(); }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class VirtualTreeGetChildNodesInfo { public VirtualTreeGetChildNodesInfo(object node) { Node = node; } public object Node { get; } public IList Children { get; set; } }
    public class VirtualTreeGetCellValueInfo { public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; } public object Node { get; } public TreeListColumn Column { get; } public object CellData { get; set; } }
    public class VirtualTreeSetCellValueInfo { public VirtualTreeSetCellValueInfo(object node, TreeListColumn column, object oldData, object newData) { Node = node; Column = column; OldCellData = oldData; NewCellData = newData; } public object Node { get; } public TreeListColumn Column { get; } public object OldCellData { get; } public object NewCellData { get; } public bool Cancel { get; set; } }

    public class TreeListOptionsView { public bool ExpandButtonCentered { get; set; } = true; public bool AutoWidth { get; set; } = true; public bool ShowHorzLines { get; set; } = true; public bool ShowVertLines { get; set; } = true; public bool ShowIndicator { get; set; } = true; public bool ShowColumns { get; set; } = true; public bool ShowButtons { get; set; } = true; public bool ShowRoot { get; set; } = true; public bool ShowCheckBoxes { get; set; } public DrawFocusRectStyle FocusRectStyle { get; set; } public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        // the tree shows or hides its preview rows and its auto-filter row when these change
        internal event EventHandler Changed;
        private bool m_ShowPreview, m_ShowAutoFilterRow;
        public bool ShowPreview { get => m_ShowPreview; set { m_ShowPreview = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool ShowAutoFilterRow { get => m_ShowAutoFilterRow; set { if (m_ShowAutoFilterRow == value) return; m_ShowAutoFilterRow = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }
    public class TreeListOptionsBehavior { public bool CanCloneNodesOnDrop { get; set; } public bool ShowEditorOnMouseUp { get; set; } public bool AllowIncrementalSearch { get; set; } public bool ExpandNodesOnIncrementalSearch { get; set; } public bool ImmediateEditor { get; set; } = true; public bool ResizeNodes { get; set; } = true; public bool Editable { get; set; } = true; public bool EnableFiltering { get; set; } public bool AllowExpandOnDblClick { get; set; } = true; public bool AllowIndeterminateCheckState { get; set; } public bool AllowRecursiveNodeChecking { get; set; } public bool AutoPopulateColumns { get; set; } = true; public bool DragNodes { get; set; } public bool KeepSelectedOnClick { get; set; } = true; public bool CopyToClipboardWithColumnHeaders { get; set; } = true; }
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } public bool InvertSelection { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; }
    public class TreeListOptionsFilter { public bool ShowAllValuesInCheckedFilterPopup { get; set; } public bool AllowFilterEditor { get; set; } = true; public FilterMode FilterMode { get; set; } public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; }
    public class TreeListOptionsFind { public bool AllowFindPanel { get; set; } public FindMode FindMode { get; set; } public bool ShowClearButton { get; set; } = true; public bool ShowFindButton { get; set; } = true; }
    public class TreeListOptionsCustomization { public bool AllowColumnMoving { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; }
    public class TreeListOptionsPrint { public bool PrintReportFooter { get; set; } = true; public bool UsePrintStyles { get; set; } }
    public class TreeListOptionsLayout { public bool AddNewColumns { get; set; } = true; }
    public class TreeListOptionsNavigation { public bool MoveOnEdit { get; set; } = true; }
    public class TreeListAppearanceCollection { public AppearanceObject FocusedCell { get; } = new AppearanceObject(); public AppearanceObject Row { get; } = new AppearanceObject(); public AppearanceObject Empty { get; } = new AppearanceObject(); }
}
