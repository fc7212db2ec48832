/*
 * Reports a tree list row's accessible value as the edit status of the project item on that row,
 * instead of the default cell text.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Accessibility;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    internal class BaseTreeListAccessibleDataRow : TreeListAccessibleDataRow
    {
        public BaseTreeListAccessibleDataRow(TreeList owner, int rowIndex)
            : base(owner, rowIndex)
        {
        }

        public override string GetValue()
        {
            // RowIndex is used as a visible index, so only visible nodes are counted when finding
            // the row's node.
            return this.TreeList.GetNodeByVisibleIndex(this.RowIndex).GetItem<IProjectItemHandle>().EditStatus.ToString();
        }
    }
}
