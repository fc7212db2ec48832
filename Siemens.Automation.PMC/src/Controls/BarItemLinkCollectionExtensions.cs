/*
 * Flattens a DevExpress bar link collection depth-first, descending into sub-menus, so that a link
 * can be found by its item's name or by its item's string tag. Both finders take the first match
 * from the sequence GetLinks produces, or null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls
{
    public static class BarItemLinkCollectionExtensions
    {
        public static BarItemLink FindItemLinkByName(this BarItemLinkCollection collection, string name)
        {
            return collection.GetLinks()
                .FirstOrDefault(x => x.Item.Name == name);
        }

        public static BarItemLink FindItemLinkByTag(this BarItemLinkCollection collection, string tag)
        {
            return collection.GetLinks()
                .FirstOrDefault(x =>
                                {
                                    var s = x.Item.Tag as string;
                                    // Items whose tag is null, not a string or empty never match,
                                    // so an empty tag argument finds nothing.
                                    return s.IsNotNullOrEmpty() && s == tag;
                                });
        }

        public static IEnumerable<BarItemLink> GetLinks(this BarItemLinkCollection collection)
        {
            foreach (BarItemLink barItemLink in collection)
            {
                // Each link is yielded before the contents of its sub-menu, so a parent precedes
                // its children in the order FirstOrDefault sees.
                yield return barItemLink;
                var barSubItem = barItemLink.Item as BarSubItem;
                if (barSubItem != null)
                {
                    foreach (BarItemLink link in barSubItem.ItemLinks.GetLinks())
                    {
                        yield return link;
                    }
                }
            }
        }
    }
}
