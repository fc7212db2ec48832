using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    ///     Helper class to calculate the height of a VerticalGrid.
    /// </summary>
    internal class CalcRowHeight : RowOperation
    {
        private readonly int m_HorzLineHeight;
        private readonly int m_FirstEntries;
        private int m_SumHeightFirstEntries;
        private int m_SumHeight;
        private int m_RowCount;

        public int SumHeightFirstEntries => m_SumHeightFirstEntries;
        public int SumHeight => m_SumHeight;
        public int RowCount => m_RowCount;

        internal CalcRowHeight(int horzLineHeight, int firstEntries)
        {
            m_HorzLineHeight = horzLineHeight;
            m_FirstEntries = firstEntries;
        }

        /// <summary>
        ///     Returns the height of the first X entries and the height of all entries of a vertical grid.
        /// </summary>
        /// <param name="propertyGridControlDeviceParameter">Grid to analyze.</param>
        /// <param name="firstEntries">The number of entries that are considered as first entries.</param>
        /// <returns>CalcRowHeight instance that contains the result</returns>
        internal static CalcRowHeight Do(PropertyGridControl propertyGridControlDeviceParameter, int firstEntries)
        {
            CalcRowHeight rowHeight = new CalcRowHeight(1, firstEntries);
            // With a null grid nothing is iterated and all results stay 0.
            propertyGridControlDeviceParameter?.RowsIterator.DoOperation(rowHeight);
            return rowHeight;
        }

        public override void Execute(BaseRow row)
        {
            //Do not take invisible rows into account.
            if (!row.Visible)
            {
                return;
            }

            // Only the first firstEntries visible rows, counted in iteration order, go into the
            // leading sum; with firstEntries 0 or less it stays 0.
            if (m_RowCount < m_FirstEntries)
            {
                m_SumHeightFirstEntries += row.Grid.ViewInfo.GetVisibleRowHeight(row) + m_HorzLineHeight;
            }

            // Every visible row adds its height plus one separator line, so three visible rows of
            // height 20 give 3 * (20 + 1) = 63.
            m_SumHeight += row.Grid.ViewInfo.GetVisibleRowHeight(row) + m_HorzLineHeight;

            // Counted only after both sums, so the comparison above sees how many rows came before
            // this one.
            m_RowCount++;
        }

        public override bool NeedsVisitChildren(BaseRow row)
        {
            // Children of collapsed rows are not shown, so they are not visited.
            return row.Expanded;
        }
    }
}
