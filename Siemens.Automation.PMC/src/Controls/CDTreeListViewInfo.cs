/*
 * Lays out tree rows so that nodes with children sit one level further left than the default
 * layout. After the base pass, the row indent is rebuilt. Parent nodes use their raw level and
 * leaves use GetViewLevel. The check box and then the select image are placed side by side to the
 * right of the indent.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using System.Drawing;

namespace Siemens.Automation.PMC.Controls
{
    public class CDTreeListViewInfo : TreeListViewInfo
    {
        public CDTreeListViewInfo(CloudDataTreeList tree)
            : base(tree)
        {
        }


        protected override Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            Point dataLocation = base.GetDataBoundsLocation(node, top);
            if (node.HasChildren)
            {
                // Example: with LevelWidth 18, a parent whose default data X is 54 now starts at
                // 36.
                dataLocation.X -= this.RC.LevelWidth;
            }
            return dataLocation;
        }

        protected override void CalcRowIndentInfo(RowInfo ri)
        {
            base.CalcRowIndentInfo(ri);

            ri.IndentInfo.Bounds = new Rectangle(
                ri.Bounds.Left - ri.IndicatorInfo.Bounds.Width - (!IsFixedIndent ? TreeList.LeftCoord : 0),
                ri.Bounds.Top,
                (ri.Node.HasChildren ? ri.Level * RC.LevelWidth : GetViewLevel(ri.Level) * RC.LevelWidth),
                ri.Bounds.Height);

            int xCoord = ri.IndentInfo.Bounds.Right;
            // Glyphs span the full row height when expand buttons are centered, otherwise a square
            // one level wide.
            int childrenHeight = TreeList.OptionsView.ExpandButtonCentered ? ri.Bounds.Height : RC.LevelWidth;

            if (!RC.CheckBoxSize.IsEmpty)
            {
                ri.CheckBounds = new Rectangle(xCoord, ri.IndentInfo.Bounds.Top, RC.CheckBoxSize.Width, childrenHeight);
                xCoord += RC.CheckBoxSize.Width;
            }

            ri.SelectImageBounds = new Rectangle(xCoord, ri.IndentInfo.Bounds.Top, RC.SelectImageSize.Width, childrenHeight);
            CalcSelectImage(ri);

            // Runs last so the indent items use the bounds set above.
            CalcRowIndentItems(ri);
        }
    }
}
