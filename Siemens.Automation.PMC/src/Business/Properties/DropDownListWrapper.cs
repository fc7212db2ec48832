/*
 * Presents a DropDownCollection as IDropDownList by reading its Items on each call, so changes to
 * the collection show through.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Properties
{
    internal class DropDownListWrapper : IDropDownList
    {
        private readonly DropDownCollection m_DropDownCollection;

        internal DropDownListWrapper(DropDownCollection dropDownCollection)
        {
            m_DropDownCollection = dropDownCollection;
        }

        IEnumerator<IDropDownListItem> IEnumerable<IDropDownListItem>.GetEnumerator()
        {
            // OfType skips any item that is null or does not implement IDropDownListItem.
            return m_DropDownCollection.Items.OfType<IDropDownListItem>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_DropDownCollection.Items.OfType<IDropDownListItem>().GetEnumerator();
        }

        /// <summary>
        /// Counts every raw item, including any that enumeration would skip.
        /// </summary>
        int IDropDownList.Count => m_DropDownCollection.Items.Count;

        /// <summary>
        /// The cast throws InvalidCastException if the item at that index does not implement
        /// IDropDownListItem.
        /// </summary>
        IDropDownListItem IDropDownList.this[int index] => (IDropDownListItem)m_DropDownCollection.Items[index];

        IDropDownListItem IDropDownList.FindItemByValueMember(string value)
        {
            return m_DropDownCollection.FindItemByValueMember(value);
        }
    }
}
