using System;

namespace Siemens.Automation.PMC.Business.Notification {
    /// <summary>
    /// Items and Position have public setters, unlike Item, so handlers can change them; Position
    /// is stored, not computed from the collection.
    /// </summary>
    public class DeleteItemEventArgs : EventArgs {
        /// <summary>
        /// Collection containing the item
        /// </summary>
        public ItemCollection Items { get; set; }

        /// <summary>
        /// Item which is deleted
        /// </summary>
        public Item Item { get; private set; }

        /// <summary>
        /// Deleted item index in the collection
        /// </summary>
        public int Position { get; set; }

        public DeleteItemEventArgs(ItemCollection items, Item item, int position) {
            Items = items;
            Item = item;
            Position = position;
        }
    }
}
