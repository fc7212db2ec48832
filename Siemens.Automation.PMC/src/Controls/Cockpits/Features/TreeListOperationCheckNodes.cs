/*
 * A tree list operation that checks every node matching a predicate. The tree list calls Execute
 * for each visited node; a matching node has ExpandParentNode called on it and is set to Checked.
 * Nodes that do not match keep their current check state.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Siemens.Automation.PMC.Utils;
using TreeList = DevExpress.XtraTreeList.TreeList;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    internal class TreeListOperationCheckNodes : TreeListOperation
    {
        private readonly Func<TreeListNode, bool> _mPredicate;
        public TreeListOperationCheckNodes(Func<TreeListNode, bool> predicate)
        {
            _mPredicate = predicate;
        }

        public override void Execute(TreeListNode node)
        {
            if (_mPredicate(node))
            {
                node.ExpandParentNode();
                node.TreeList.SetNodeCheckState(node, CheckState.Checked);
            }
        }
    }
}
