/*
 * Pairs display names with the objects they stand for and finds an entry by its shown text. Stored
 * names have braces removed, lookups compare after Macro.RemoveSubSuperscriptTags, and a miss
 * returns the shared Empty element rather than null.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using System.Linq;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Utils
{
    internal class LocalizedList
    {
        private readonly List<LocalizedListElement> m_DataList = new List<LocalizedListElement>();

        internal LocalizedList(IEnumerable<LocalizedListElement> elements)
        {
            m_DataList.AddRange(elements);
        }

        internal LocalizedListElement FindByLocalizedName(string localizedName)
        {
            // If names repeat, the first entry in insertion order wins.
            return m_DataList.FirstOrDefault(x => Macro.RemoveSubSuperscriptTags(x.LocalizedName) == localizedName) ?? LocalizedListElement.Empty;
        }
    }

    internal class LocalizedListElement
    {
        /// <summary>
        /// Shared sentinel so callers test IsEmpty instead of null.
        /// </summary>
        internal static readonly LocalizedListElement Empty = new LocalizedListElement();

        internal bool IsEmpty { get; private set; }
        internal string LocalizedName { get; private set; }
        internal object LinkedItem { get; private set; }

        public LocalizedListElement(string displayName, object linkedItem)
        {
            IsEmpty = false;
            // Braces are stripped, e.g. "{Phase} L1" is stored as "Phase L1".
            LocalizedName = displayName.Replace("{", "").Replace("}", "");
            LinkedItem = linkedItem;
        }

        private LocalizedListElement()
        {
            IsEmpty = true;
            LocalizedName = "";
            LinkedItem = "";
        }

        internal T GetLinkedItem<T>() where T : Item
        {
            // Gives null when the linked object is not a T; the Empty element links an empty
            // string, so it gives null for every Item type.
            if (LinkedItem is T variable)
            {
                return variable;
            }
            return null;
        }
    }
}
