// Stands in for DevExpress.XtraTreeList nodes, columns and node operations (DevExpress WinForms suite).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private bool m_Expanded;
        private CheckState m_CheckState;
        internal TreeListNode(int id, TreeList treeList, TreeListNode parent) { Id = id; TreeList = treeList; ParentNode = parent; Nodes = new TreeListNodes(treeList, this); }
        public int Id { get; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public TreeListNodes Owner => ParentNode?.Nodes ?? TreeList.Nodes;
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public bool HasChildren => Nodes.Count > 0;
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool Focused { get => TreeList.FocusedNode == this; set { if (value) TreeList.FocusedNode = this; } }
        public bool Selected { get => TreeList.Selection.Contains(this); set { if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); } }
        public bool Expanded
        {
            get => m_Expanded;
            set { if (m_Expanded == value || !value && !TreeList.RaiseBeforeCollapse(this)) return; m_Expanded = value; TreeList.OnNodeExpandedChanged(this); }
        }
        public CheckState CheckState { get => m_CheckState; set { m_CheckState = value; TreeList.RefreshNode(this); } }
        public bool Checked { get => m_CheckState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public object this[object column] { get => GetValue(column); set => SetValue(column, value); }
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
        public object GetValue(object column) => TreeList.GetNodeValue(this, column);
        public void SetValue(object column, object value) => TreeList.SetNodeValue(this, column, value);
        public string GetDisplayText(object column) => Convert.ToString(GetValue(column));
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        public void ExpandAll() { Expanded = true; foreach (TreeListNode n in Nodes) n.ExpandAll(); }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        private readonly List<TreeListNode> m_List = new List<TreeListNode>();
        private readonly TreeList m_TreeList;
        internal TreeListNodes(TreeList treeList, TreeListNode parent) { m_TreeList = treeList; ParentNode = parent; }
        public TreeListNode ParentNode { get; }
        public int Count => m_List.Count;
        public TreeListNode this[int index] => m_List[index];
        public TreeListNode FirstNode => m_List.FirstOrDefault();
        public TreeListNode AutoFilterNode => m_TreeList.AutoFilter;
        public TreeListNode Add(object nodeData) => m_TreeList.AppendNode(nodeData, ParentNode);
        internal void AddNode(TreeListNode node) { m_List.Add(node); }
        internal void RemoveNode(TreeListNode node) => m_List.Remove(node);
        public void Clear() { foreach (var n in m_List.ToList()) m_TreeList.DeleteNode(n); }
        public IEnumerator<TreeListNode> GetEnumerator() => m_List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_List.GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public delegate void TreeListOperationDelegate(TreeListNode node);

    internal class TreeListOperationByDelegate : TreeListOperation
    {
        private readonly TreeListOperationDelegate m_Action;
        public TreeListOperationByDelegate(TreeListOperationDelegate action) { m_Action = action; }
        public override void Execute(TreeListNode node) => m_Action(node);
    }

    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsVisitChildren(TreeListNode node) => true;
        public virtual bool CanContinueIteration(TreeListNode node) => true;
        public virtual bool NeedsFullIteration => true;
        public virtual void FinalizeOperation() { }
    }

    public class TreeListOperationVisibleNodesStructure : TreeListOperation
    {
        private readonly TreeListNodes m_Nodes;
        public TreeListOperationVisibleNodesStructure(TreeListNodes nodes) { m_Nodes = nodes; }
        public List<TreeListNode> PrintNodes { get; } = new List<TreeListNode>();
        public override void Execute(TreeListNode node) { if (node.Visible) PrintNodes.Add(node); }
        public override bool NeedsVisitChildren(TreeListNode node) => node.Visible && node.Expanded;
    }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Nodes.Operations;

    public class TreeListNodesIterator
    {
        private readonly TreeList m_TreeList;
        internal TreeListNodesIterator(TreeList treeList) { m_TreeList = treeList; }
        public void DoOperation(TreeListOperation operation) => DoOperation(operation, m_TreeList.Nodes);
        public void DoOperation(TreeListOperationDelegate operation) => DoOperation(new TreeListOperationByDelegate(operation), m_TreeList.Nodes);
        public void DoOperation(TreeListOperation operation, TreeListNodes nodes) { Walk(operation, nodes); operation.FinalizeOperation(); }
        private static bool Walk(TreeListOperation operation, TreeListNodes nodes)
        {
            foreach (var node in nodes.ToList())
            {
                if (!operation.CanContinueIteration(node)) return false;
                operation.Execute(node);
                if (operation.NeedsVisitChildren(node) && !Walk(operation, node.Nodes)) return false;
            }
            return true;
        }
    }
}
