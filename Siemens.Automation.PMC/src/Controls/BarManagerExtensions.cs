/*
 * Looks up categories and items registered in a DevExpress BarManager, either by category name, by
 * category Guid, or by category name plus item name. Each lookup returns the first match, or null
 * when no entry matches.
 */
using System;
using System.Linq;
using DevExpress.XtraBars;

namespace Siemens.Automation.PMC.Controls
{
    public static class BarManagerExtensions
    {
        public static BarManagerCategory GetBarCategory(this BarManager barManager, string category)
        {
            return barManager.Categories
                .OfType<BarManagerCategory>()
                .FirstOrDefault(x => x.Name == category);
        }

        public static BarManagerCategory GetBarCategory(this BarManager barManager, Guid guid)
        {
            // Cast, unlike OfType in the name overload, throws if any entry in Categories is not a
            // BarManagerCategory.
            return barManager.Categories
                .Cast<BarManagerCategory>()
                .FirstOrDefault(x => x.Guid == guid);
        }

        public static BarItem GetBarItem(this BarManager barManager, string category, string name)
        {
            BarManagerCategory cat = barManager.Categories[category];
            int itemCount = cat.GetItemCount();
            // Scans items by index and returns the first one whose Name matches, or null after
            // every item has been checked.
            for (int i = 0; i < itemCount; i++)
            {
                BarItem barItem = cat.GetItem(i);
                if (barItem.Name == name)
                {
                    return barItem;
                }
            }
            return null;
        }
    }
}
