using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    ///     Wrapper class for working on a drop down list object.
    ///     One benefit from the wrapper is to be able to add new items. This
    ///     is necessary for configuration-entries because if not configured
    ///     values are not taken over when clicking on the save button.
    /// </summary>
    public class DropDownListInstance : IDropDownList
    {
        private readonly List<IDropDownListItem> m_DropDownListItems = new List<IDropDownListItem>(24);

        private DropDownListInstance(IProperty property, DropDownCollection dropDownCollection)
            : this(property, dropDownCollection.Items.Cast<DropDownListItem>())
        {
        }

        /// <summary>
        /// Items that are filtered out still count when deciding whether the current value is
        /// known, so a value whose item is hidden gets no "unknown" entry.
        /// </summary>
        private DropDownListInstance(IProperty property, IEnumerable<DropDownListItem> dropDownListItems, IEnumerable<string> valueMembersToIgnore = null)
        {
            var isKnownValueMember = false;
            var valueMember = property.Value.ToString();

            foreach (var dropDownListItem in dropDownListItems)
            {
                //Maybe it would be cheaper to get the index and not at this point. But it isn't the most common case, so it is only a marginal effect.
                isKnownValueMember = isKnownValueMember || valueMember == dropDownListItem.ValueMember;
                if (!dropDownListItem.IsFiltered(property, property.DropDownListName))
                {
                    m_DropDownListItems.Add(new DropDownListItemInstance(dropDownListItem));
                }
            }

            if (!isKnownValueMember)
            {
                // A value listed in valueMembersToIgnore is never shown as unknown, even when no
                // item matches it.
                if (valueMembersToIgnore == null || !valueMembersToIgnore.Contains(valueMember))
                {
                    // Inserted at index 0 so the unknown current value heads the list and stays
                    // selectable, which keeps it from being lost on save.
                    m_DropDownListItems.Insert(0, new DropDownListItemInstanceUnknownValue(valueMember));
                }
            }
        }

        /// <summary>
        /// Only items whose ValueMember is in valueMembers are listed; known-ness is still judged
        /// against the whole collection.
        /// </summary>
        private DropDownListInstance(IProperty property, DropDownCollection dropDownCollection, IEnumerable<string> valueMembers)
        {
            var isKnownValueMember = false;
            var valueMember = property.Value.ToString();
            var valueMembersSet = valueMembers.ToHashSet();

            foreach (DropDownListItem dropDownListItem in dropDownCollection.Items)
            {
                //Maybe it would be cheaper to get the index and not at this point. But it isn't the most common case, so it is only a marginal effect.
                isKnownValueMember = isKnownValueMember || valueMember == dropDownListItem.ValueMember;
                if (valueMembersSet.Contains(dropDownListItem.ValueMember))
                {
                    m_DropDownListItems.Add(new DropDownListItemInstance(dropDownListItem));
                }
            }

            if (!isKnownValueMember)
            {
                m_DropDownListItems.Insert(0, new DropDownListItemInstanceUnknownValue(valueMember));
            }
        }

        /// <summary>
        /// Returns null when the property has no drop-down collection.
        /// </summary>
        public static IDropDownList Create(IProperty property)
        {
            if (property.DropDownCollection != null)
            {
                return new DropDownListInstance(property, property.DropDownCollection);
            }
            return null;
        }

        public static IDropDownList Create(IProperty property, IEnumerable<string> valueMembers)
        {
            if (property.DropDownCollection != null)
            {
                return new DropDownListInstance(property, property.DropDownCollection, valueMembers);
            }
            return null;
        }

        /// <summary>
        /// Unlike the other overloads this one never returns null, and property.Value must be
        /// non-null.
        /// </summary>
        public static IDropDownList Create(IProperty property, IEnumerable<DropDownListItem> dropDownListItems, IEnumerable<string> valueMembersToIgnore)
        {
            return new DropDownListInstance(property, dropDownListItems, valueMembersToIgnore);
        }

        IEnumerator<IDropDownListItem> IEnumerable<IDropDownListItem>.GetEnumerator()
        {
            return m_DropDownListItems.GetEnumerator();
        }

        int IDropDownList.Count => m_DropDownListItems.Count;

        IDropDownListItem IDropDownList.this[int index] => m_DropDownListItems[index];

        IDropDownListItem IDropDownList.FindItemByValueMember(string value)
        {
            // A linear search; with duplicate value members the first match wins.
            return this.FirstOrDefault(x => x.ValueMember == value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<IDropDownListItem>)this).GetEnumerator();
        }
    }
}
