using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using System.Drawing;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Represents the View information of the Measured values tree
    /// </summary>
    public class MVTreeListViewInfo : TreeListViewInfo
    {
        /// <summary>
        /// Creates a new instance of MVTreeListViewInfo
        /// </summary>
        /// <param name="tree">Tree for which View info should be created</param>
        public MVTreeListViewInfo(MeasuredValuesTree tree) : base(tree)
        {
        }

        /// <summary>
        /// Gets the Data bound location
        /// </summary>
        /// <param name="node">Node</param>
        /// <param name="top">Value</param>
        /// <returns>Returns Point</returns>
        protected override Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            Point dataLocation = base.GetDataBoundsLocation(node, top);
            if (node.HasChildren)
            {
                // Parent rows start one level width further left, matching the wider indent that
                // CalcRowIndentInfo gives parent rows.
                dataLocation.X -= this.RC.LevelWidth;
            }
            return dataLocation;
        }

        /// <summary>
        /// Calculates the row indent information
        /// </summary>
        /// <param name="ri">RowInfo</param>
        protected override void CalcRowIndentInfo(RowInfo ri)
        {
            // The base call runs first so IndicatorInfo and level data exist before the bounds are
            // replaced.
            base.CalcRowIndentInfo(ri);

            // Parent rows get the full Level times LevelWidth, leaf rows the view level; with
            // LevelWidth 18 and Level 2, a parent indent is 36.
            ri.IndentInfo.Bounds = new Rectangle(
                ri.Bounds.Left - ri.IndicatorInfo.Bounds.Width - (!IsFixedIndent ? TreeList.LeftCoord : 0),
                ri.Bounds.Top,
                (ri.Node.HasChildren ? ri.Level * RC.LevelWidth : GetViewLevel(ri.Level) * RC.LevelWidth),
                ri.Bounds.Height);

            int xCoord = ri.IndentInfo.Bounds.Right;
            // Check box and select image share this height: the full row when expand buttons are
            // centred, else one level width.
            int childrenHeight = TreeList.OptionsView.ExpandButtonCentered ? ri.Bounds.Height : RC.LevelWidth;

            if (!RC.CheckBoxSize.IsEmpty)
            {
                // The select image is placed right after the check box, or at the indent edge when
                // no check box is shown.
                ri.CheckBounds = new Rectangle(xCoord, ri.IndentInfo.Bounds.Top, RC.CheckBoxSize.Width, childrenHeight);
                xCoord += RC.CheckBoxSize.Width;
            }

            ri.SelectImageBounds = new Rectangle(xCoord, ri.IndentInfo.Bounds.Top, RC.SelectImageSize.Width, childrenHeight);
            CalcSelectImage(ri);

            // Must run last, because it reads the indent, check and image bounds set above.
            CalcRowIndentItems(ri);
        }
    }
}
