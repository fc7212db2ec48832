// Stands in for DevExpress.XtraLayout's InsertType and the item-placing calls of LayoutControlGroup/BaseLayoutItem that
// take it: the item is put into the base item's group, right after the base item (or before it for Left/Top).
namespace DevExpress.XtraLayout.Utils
{
    public enum InsertType { Left, Right, Top, Bottom }
}

namespace DevExpress.XtraLayout
{
    using DevExpress.XtraLayout.Utils;

    public static class LayoutItemInsertExtensions
    {
        public static BaseLayoutItem AddItem(this LayoutControlGroup group, BaseLayoutItem newItem, BaseLayoutItem baseItem, InsertType insertType)
        {
            int index = group.Items.IndexOf(baseItem);
            group.Items.Add(newItem);
            if (index >= 0)
            {
                group.Items.Remove(newItem);
                group.Items.Insert(insertType == InsertType.Left || insertType == InsertType.Top ? index : index + 1, newItem);
            }
            return newItem;
        }

        public static void Move(this BaseLayoutItem item, BaseLayoutItem baseItem, InsertType insertType)
        {
            item.Parent?.Items.Remove(item);
            (baseItem.Parent ?? item.Parent)?.AddItem(item, baseItem, insertType);
        }
    }
}
