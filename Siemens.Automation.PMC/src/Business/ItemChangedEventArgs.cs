/*
 * Event arguments that carry the Item a change refers to; the item can be replaced after
 * construction.
 */
using System;

namespace Siemens.Automation.PMC.Business
{
    public class ItemChangedEventArgs : EventArgs
    {
        public Item Item
        {
            get
            {
                return this.m_Item;
            }
            set
            {
                this.m_Item = value;
            }
        }

        public ItemChangedEventArgs(Item item)
        {
            this.m_Item = item;
        }

        private Item m_Item;
    }
}
