/*
 * Reads the sort text from a tree-list node, using the name of the project item attached to that
 * node.
 */
using DevExpress.XtraTreeList.Nodes;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Ipc
{
    public class NodeTextExtracter
    {
        public virtual string GetText(object o)
        {
            IProjectItemHandle item = ((TreeListNode)o).GetItem<IProjectItemHandle>();
            if (item == null)
            {
                // A node without an attached item sorts under the empty string.
                return "";
            }

            return item.Name;
        }
    }
}
