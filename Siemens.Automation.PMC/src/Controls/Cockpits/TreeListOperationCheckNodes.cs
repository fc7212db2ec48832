/*
 * A tree-list operation run for each visited node that checks every node the predicate accepts and
 * expands its parents so it becomes visible.
 */
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Siemens.Automation.PMC.Utils;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    internal class TreeListOperationCheckNodes : TreeListOperation
    {
        private readonly Func<TreeListNode, Boolean> m_Predicate;

        public TreeListOperationCheckNodes( Func<TreeListNode, Boolean> predicate )
        {
            m_Predicate = predicate;
        }

        public override void Execute( TreeListNode node )
        {
            if( m_Predicate.Invoke( node ) )
            {
                // Parents are expanded before checking, so the checked node is not hidden inside a
                // collapsed branch.
                node.ExpandParentNode();
                node.TreeList.SetNodeCheckState( node, CheckState.Checked );
            }
        }
    }
}
