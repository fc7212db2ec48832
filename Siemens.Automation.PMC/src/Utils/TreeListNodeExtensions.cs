using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Helpers on the nodes of the tree lists that show the program's items.
    /// </summary>
    public static class TreeListNodeExtensions
    {
        /// <summary>
        /// The item a node shows: its bound data record, else its Tag, when that is a T.
        /// </summary>
        public static T GetItem<T>(this TreeListNode node) where T : class
        {
            if (node == null)
            {
                return null;
            }
            return (node.TreeList != null ? node.TreeList.GetDataRecordByNode(node) as T : null) ?? node.Tag as T;
        }

        /// <summary>
        /// Expands every ancestor, so the node becomes visible.
        /// </summary>
        public static void ExpandParentNode(this TreeListNode node)
        {
            for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                parent.Expanded = true;
            }
        }

        /// <summary>
        /// All descendants of the node, depth first.
        /// </summary>
        public static IEnumerable<TreeListNode> GetAllChildNodes(this TreeListNode node)
        {
            foreach (TreeListNode child in node.Nodes)
            {
                yield return child;
                foreach (TreeListNode grandChild in child.GetAllChildNodes())
                {
                    yield return grandChild;
                }
            }
        }
    }
}
