/*
 * Event data for a newly created item, exposing the item and its current position.
 */
using System;

namespace Siemens.Automation.PMC.Business.Notification {
    public class CreateItemEventArgs : EventArgs {
        /// <summary>
        /// Item which is created
        /// </summary>
        public Item Item { get; private set; }

        /// <summary>
        /// Looked up on each read, so it follows later moves of the item.
        /// </summary>
        public int Position {
            get {
                return Item.GetContainer().IndexOf(Item);
            }
        }

        public CreateItemEventArgs(Item item) {
            Item = item;
        }
    }
}
