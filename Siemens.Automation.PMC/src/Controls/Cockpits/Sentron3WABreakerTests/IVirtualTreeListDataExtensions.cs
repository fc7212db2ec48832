/*
 * Walks a virtual tree node and all of its descendants depth-first, node before children, yielding
 * each one that is a T. The walk is lazy and runs only as far as the caller enumerates.
 */
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public static class IVirtualTreeListDataExtensions
    {
        public static IEnumerable<T> GetChildRecords<T>(this IVirtualTreeListData node) where T : class
        {
            if (node is T nodeAsT)
            {
                yield return nodeAsT;
            }

            var children = new VirtualTreeGetChildNodesInfo(null);
            node.VirtualTreeGetChildNodes(children);
            // Every child must be an IVirtualTreeListData, or the foreach cast throws.
            foreach(IVirtualTreeListData child in children.Children)
            {
                foreach(T result in child.GetChildRecords<T>())
                {
                    yield return result;
                }
            }
        }
    }
}
