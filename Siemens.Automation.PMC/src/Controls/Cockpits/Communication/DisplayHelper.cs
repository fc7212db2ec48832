/*
 * Shared helpers for communication settings views that size and hide layout items, fill option
 * pickers and run value changes as commands. AdjustPropertyGrid and UpdateImageComboBox each hide
 * their layout element when there is nothing worth showing. SetItemValue routes an edit through
 * the command processor while layout updates are suspended.
 */
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    static class DisplayHelper
    {
        internal static void AdjustPropertyGrid(DevExpress.XtraLayout.LayoutControlItem layoutControlPropertyGrid, DevExpress.XtraLayout.LayoutControlGroup parentLayoutGroup)
        {
            var calcRowHeight = CalcRowHeight.Do(layoutControlPropertyGrid.Control as DevExpress.XtraVerticalGrid.PropertyGridControl, 6);

            // With no rows the whole parent group is hidden and the item sizes are left unchanged.
            parentLayoutGroup.Visibility = calcRowHeight.RowCount > 0
                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            if (calcRowHeight.RowCount > 0)
            {
                // The item may shrink to the height CalcRowHeight sums for its first entries and
                // grow to the height of all rows, each plus the vertical padding and one pixel. It
                // then starts at its minimum size.
                layoutControlPropertyGrid.MinSize = new System.Drawing.Size(layoutControlPropertyGrid.MinSize.Width, calcRowHeight.SumHeightFirstEntries + layoutControlPropertyGrid.Padding.Height + 1);
                layoutControlPropertyGrid.MaxSize = new System.Drawing.Size(0, calcRowHeight.SumHeight + layoutControlPropertyGrid.Padding.Height + 1);
                layoutControlPropertyGrid.Size = layoutControlPropertyGrid.MinSize;
            }
        }

        internal static void UpdateImageComboBox<T>(DevExpress.XtraLayout.LayoutControlItem layoutControlItem, System.Collections.Generic.IEnumerable<System.Tuple<string, T>> getValues, object value)
        {
            var cb = (DevExpress.XtraEditors.ImageComboBoxEdit)layoutControlItem.Control;
            if (cb == null) return;
            cb.Properties.Items.Clear();

            var items = getValues.ToArray();
            // With zero or one choice there is nothing to pick, so the item is hidden. The list
            // has already been cleared above in either case.
            if (items.Length > 1)
            {
                layoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                cb.Properties.Items.AddRange(items.Select(x => new DevExpress.XtraEditors.Controls.ImageComboBoxItem(x.Item1, x.Item2)).ToArray());
                var x1 = cb.Properties.Items.ToArray();
                // Selects the item whose value equals value, or else the first item. Example:
                // values ("A",1) and ("B",2) with value 3 select "A".
                cb.SelectedItem = x1.FirstOrDefault(x => x.Value.Equals(value)) ?? x1.FirstOrDefault();
            }
            else
            {
                layoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        internal static void SetItemValue(object sender, Siemens.Automation.PMC.Business.Notification.INotificationHandlerProject notificationHandlerProject, System.Action action, DevExpress.XtraLayout.LayoutControl layoutControl = null)
        {
            var cb = sender as DevExpress.XtraEditors.ComboBoxEdit;
            // A combo box with no selection (SelectedIndex -1) makes no change. A sender of any
            // other type always proceeds.
            if (cb != null && cb.SelectedIndex == -1) return;

            if (layoutControl != null) { layoutControl.BeginUpdate(); }
            // The action runs inside a CommandFunction handed to CommandProcessor.Instance,
            // labelled with CommandSetItemValue_Text and always reporting Success. The finally
            // block resumes and refreshes the layout even if the command throws.
            try { Business.Commands.CommandProcessor.Instance.Do(new Business.Commands.CommandFunction(notificationHandlerProject, () => Business.Commands.Resources.CommandSetItemValue_Text, () => { action(); return Business.Commands.CommandResult.Success; })); }
            finally
            {
                if (layoutControl != null)
                {
                    layoutControl.EndUpdate();
                    layoutControl.Refresh();
                }
            }
        }
    }
}
