/*
 * Event data holding the item whose name changed; it stores neither the old nor the new name.
 */
using System;

namespace Siemens.Automation.PMC.Business.Notification {
    public class ItemNameChangedEventArgs : EventArgs {
        /// <summary>
        /// Item whose name changed
        /// </summary>
        public Item Item { get; private set; }

        public ItemNameChangedEventArgs(Item item) {
            Item = item;
        }
    }
}
